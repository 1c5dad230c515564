/*
 * A shop entry for one booster. SetItem fills its id, price and labels and stores the owning
 * ShopBoosterUI, which Select and Buy then call, so SetItem must run first.
 */
using UnityEngine;

public class BoosterItem : MonoBehaviour
{
    ShopBoosterUI mUI;
    public int id;
    public int price;
    public UILabel lbX;
    public UILabel lbPrice;
    public GameObject selector;

    public void SetItem(int id, int count, int price, ShopBoosterUI mUI)
    {
        this.id = id;
        this.price = price;
        this.lbPrice.text = "[b]" + price + "";
        this.lbX.text = "x" + count;
        this.mUI = mUI;
    }

    public void UpdateItem(int count)
    {
        this.lbX.text = "x" + count;
    }

    /// <summary>
    /// Maps id 0 to 3 to a description looked up in the current language table; any other id gives
    /// an empty string.
    /// </summary>
    public string boosterDesc
    {
        get{
            switch(id){
                case 0:
                    return GameData.instance.usingLanguage["healdesc"].Value;
                case 1:
                    return GameData.instance.usingLanguage["shielddesc"].Value;
                case 2:
                    return GameData.instance.usingLanguage["buffdesc"].Value;
                case 3:
                    return GameData.instance.usingLanguage["equipdesc"].Value;
            }
            return string.Empty;
        }
    }

    public void Select()
    {
        selector.SetActive(true);
        mUI.SelectBooster(boosterDesc, selector, this);

    }

    /// <summary>
    /// Selects first so the UI is told about this item before the purchase request.
    /// </summary>
    public void Buy()
    {
        Select();
        mUI.BuyBooster(id, price);
    }
}
