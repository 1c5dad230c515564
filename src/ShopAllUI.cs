using UnityEngine;

/// <summary>
/// Joins the three shops and the sale-off of a scene. The instance is the scene's own copy, looked
/// up again once a scene load has destroyed the one it kept.
/// </summary>
public class ShopAllUI : MonoBehaviour
{
    private static ShopAllUI mInstance;

    public ShopCoinUI coinUI;
    public ShopBoosterUI boosterUI;
    public ShopHeroesUI heroesUI;
    public SaleOffUI saleOffUI;

    public static ShopAllUI instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<ShopAllUI>();
            }
            return mInstance;
        }
    }

    void Start()
    {
        coinUI.PreStart();
    }

    public void SetLanguage()
    {
        foreach (ShopCoinItem item in coinUI.items)
        {
            item.SetItem();
        }
    }

    public void ShowShopAll()
    {
        boosterUI.PreStart();
    }

    public void DirectShowShopHero()
    {
        heroesUI.gameObject.SetActive(true);
        heroesUI.InitShow();
    }
}
