/*
 * Drives one coin pack card. Its amount, price and bonus come from ShopCoinUI.RebindData, and
 * SetItem redraws the labels. A per-pack first-time flag is read from the id-th ':'-separated slot
 * of GameData.doubleIAPFirstTime. Select starts a rewarded video through ButtonAD, and each
 * OnVedioCallBack counts one view under the pack's key, paying out the amount once FullTimes views
 * are reached. callsucessbuycoins hands the pack to ShopCoinUI.BuyCoin.
 */
using UnityEngine;

public class ShopCoinItem : MonoBehaviour
{

    public int id;
    public int amount;
    public int addAmount;
    public float price;
    /// <summary>
    /// Number of counted video views needed before the pack pays out.
    /// </summary>
    public int FullTimes;

    public UILabel lbAmount;
    public UILabel lbPrice;
    public UILabel lbAddAmount;

	public ShopCoinUI scUI;

	public GameObject firstTimeIcon;

	public GameObject mostpopular;
	public GameObject bestseller;
  	private bool firstTime
	{
		get
		{
			// True only when the id-th slot parses to 1; a missing slot throws, so the saved
			// string needs at least id+1 entries.
			return (int.Parse (GameData.instance.doubleIAPFirstTime.Split (':') [id]) == 1);
		}
	}

	void Start()
	{
		SetItem();

		mostpopular.transform.GetChild (0).GetComponent<UILabel>().text=GameData.instance.usingLanguage[
			"mostpopular"].Value;
		bestseller.transform.GetChild (0).GetComponent<UILabel>().text=GameData.instance.usingLanguage[
			"bestseller"].Value;
    }
	public void SetItem()
	{
		lbPrice.text= "[b]"+price+"$";
		// Shows progress as views counted over views required, for example "2 / 3".
		lbPrice.text = GameObject.FindObjectOfType<ButtonAD>().GetValue(GetCurKey()) + " / " + FullTimes;

		firstTimeIcon.SetActive (firstTime);
		firstTimeIcon.SetActive(false);
		if (firstTime)
		{
			lbAmount.text="[b]"+amount;
			lbAddAmount.text="+"+amount+" "+GameData.instance.usingLanguage[
				"freevalue"].Value;
			SetOffBoth();
		}
		else
		{
			lbAmount.text="[b]"+amount+"";
			if(addAmount!=0)
			{
				lbAddAmount.gameObject.SetActive(true);
				lbAddAmount.text="+"+addAmount+" "+GameData.instance.usingLanguage[
					"freevalue"].Value;
			}
			else
			{
				lbAddAmount.gameObject.SetActive(false);
			}
		}
		lbAddAmount.gameObject.SetActive(false);

	}

	/// <summary>
	/// Applies config values from ShopCoinUI, the pack's amount included.
	/// </summary>
	public void RebindData(int coin,float price,int addAmount)
	{
		this.amount=coin;
		this.price=price;
		this.addAmount=addAmount;
		SetItem();

		if(!firstTime)
		{
			lbAddAmount.text="+"+amount+" "+GameData.instance.usingLanguage[
				"freevalue"].Value;
			if(id==GameConfig.instance.BestSellerID)
			{
				SetBestSeller();
			}
			else if(id==GameConfig.instance.MostPopularID)
			{
				SetMostPopular();
			}
		}
        

    }
    

	public void Select()
	{
        // The click type is offset from Coin_1 by id, so pack 2 sends Coin_1 + 2.
        GameObject.FindObjectOfType<ButtonAD>().OnClick((int)ClickType.Coin_1 + id);
    }

    public void OnVedioCallBack()
    {
        ButtonAD bAd = GameObject.FindObjectOfType<ButtonAD>();
        bAd.AddValue(GetCurKey(), 1);
        // With FullTimes 3, the third callback lifts the count to 3, pays amount coins and resets
        // the count to 0.
        if(bAd.GetValue(GetCurKey()) >= FullTimes)
        {
            GameData.instance.Coin += amount;

            GameMusicPlayer.instance.PlayCoinSound();
            bAd.SetValue(GetCurKey(), 0);
        }

        // Redraws so the progress label shows the new count.
        SetItem();
    }


    public void callsucessbuycoins()
    {
        // firstTime is passed as the flag that BuyCoin uses to double the amount.
        scUI.BuyCoin(this, amount, price, firstTime);
    }
	public void UpdateFirstTime()
	{
		firstTimeIcon.SetActive (false);
		// Clears this pack's first-time slot so later purchases use the normal bonus.
		scUI.UpdateSavedPrefData (this);
		lbAmount.text="[b]"+amount+"";
		if(id==GameConfig.instance.BestSellerID)
		{
			SetBestSeller();
		}
		else if(id==GameConfig.instance.MostPopularID)
		{
			SetMostPopular();
		}

		if(addAmount!=0)
		{
			lbAddAmount.gameObject.SetActive (true);
			lbAddAmount.text="+"+addAmount+" "+GameData.instance.usingLanguage[
				"freevalue"].Value;
		}
		else
		{
			lbAddAmount.gameObject.SetActive (false);
		}
	}
	public void SetBestSeller()
	{
		if(firstTime)
		{
			SetOffBoth();
		}
		else
		{
			mostpopular.SetActive (false);
			bestseller.SetActive (false);
		}

	}

	public void SetMostPopular()
	{
		if(firstTime)
		{
			SetOffBoth();
		}
		else
		{
			mostpopular.SetActive (false);
			bestseller.SetActive (false);
		}
	}
    private void SetOffBoth()
    {
		mostpopular.SetActive (false);
		bestseller.SetActive (false);
    }
    /// <summary>
    /// Maps ids 0 to 4 to the Coin_1 to Coin_5 names used as ButtonAD counter keys; any other id
    /// yields an empty key.
    /// </summary>
    private string GetCurKey()
    {
        if (id == 0)
            return ClickType.Coin_1.ToString();
        if (id == 1)
            return ClickType.Coin_2.ToString();
        if (id == 2)
            return ClickType.Coin_3.ToString();
        if (id == 3)
            return ClickType.Coin_4.ToString();
        if (id == 4)
            return ClickType.Coin_5.ToString();
        return string.Empty;
    }
}
