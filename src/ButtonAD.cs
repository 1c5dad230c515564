/*
 * Sends a rewarded-ad button press to the reward handler of the screen that asked for it. OnClick
 * stores the requested reward kind in a static field and sends a show request to SDKManager. When
 * the manager is not in AD mode, OnClick calls CallBack at once; in AD mode no reward is given
 * here. The Value region wraps PlayerPrefs integer counters.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonAD : MonoBehaviour
{
    /// <summary>
    /// Static, so the choice made in OnClick is still there when CallBack runs later, and a second
    /// OnClick before then overwrites it.
    /// </summary>
    public static ClickType m_Type;
    public void OnClick(int value)
    {
        // The int from the UI event is cast straight to ClickType, so button values must match the
        // enum's numeric values.
        m_Type = (ClickType)value;
        SDKManager.GetInstance().AdShowRequest_Unity(3, 3, string.Empty);
        // When the manager found in the scene is not in AD mode, the reward is granted straight
        // away.
        if (FindObjectOfType<SDKManager>().m_SDKType != SDKType.AD)
        {
            CallBack();
        }

    }
    /// <summary>
    /// Each case finds its screen with FindObjectOfType and calls that screen's success method;
    /// Null, T9 and any unlisted value do nothing.
    /// </summary>
    public void CallBack()
    {
        switch (m_Type)
        {
            case ClickType.Null:
                break;
            case ClickType.T1:

                FindObjectOfType<ShopHeroesUI>().callsucesstryfree();
                break;
            case ClickType.T2:

                FindObjectOfType<ShopHeroesUI>().callsucessbuywithvideo();
                break;
            case ClickType.T3:

                FindObjectOfType<LuckySpinUI>().callsuccessspinwithvideo();
                break;
            case ClickType.T4:

                FindObjectOfType<MenuUI>().CollectPrizeX2();
                break;
            case ClickType.T5:

                FindObjectOfType<IngameUIController>().callsuccessbuyheroes();
                break;
            case ClickType.T6:

                FindObjectOfType<HeroHelpUI>().callsuccesshelpheroes();
                break;
            case ClickType.T7:

                FindObjectOfType<SaleOffUI>().callsuccesssaleoffwithvideo();
                break;
            case ClickType.T8:

                FindObjectOfType<WorldItem>().callsuccesstryfree();
                break;
            case ClickType.T9:

                break;
            case ClickType.Coin_1:

                // Coin_1 to Coin_5 use indices 0 to 4 of shopCoinItems, so that array needs at
                // least five entries before Coin_5 can be used.
                FindObjectOfType<ButtonCallBack>().shopCoinItems[0].OnVedioCallBack();
                break;
            case ClickType.Coin_2:
                FindObjectOfType<ButtonCallBack>().shopCoinItems[1].OnVedioCallBack();
                break;
            case ClickType.Coin_3:
                FindObjectOfType<ButtonCallBack>().shopCoinItems[2].OnVedioCallBack();
                break;
            case ClickType.Coin_4:
                FindObjectOfType<ButtonCallBack>().shopCoinItems[3].OnVedioCallBack();
                break;
            case ClickType.Coin_5:
                FindObjectOfType<ButtonCallBack>().shopCoinItems[4].OnVedioCallBack();
                break;
            default:
                break;
        }
    }
    #region Value
    /// <summary>
    /// A missing key is first stored as 0, so later reads find it; unlike the setters, this does
    /// not call Save.
    /// </summary>
    public int GetValue(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 0);
        }
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// A missing key counts as 0, so a stored 2 plus the default 1 gives 3, which is then saved.
    /// </summary>
    public void AddValue(string key, int time = 1)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + time);
        PlayerPrefs.Save();
    }

    public void SetValue(string key, int value = 0)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
    #endregion
}
