using UnityEngine;

/// <summary>
/// Now and then offers the booster shop at a discount for a video.
/// </summary>
public class SaleOffUI : MonoBehaviour
{
    public GameObject panel;
    public float showChance = 0.3f;
    public float discount = 0.5f;

    public void RandomShowPanel()
    {
        if (Random.value < showChance)
        {
            panel.SetActive(true);
        }
    }

    public void callsuccesssaleoffwithvideo()
    {
        panel.SetActive(false);
        ShopAllUI.instance.ShowShopAll();
        ShopAllUI.instance.boosterUI.ShowShop(discount);
    }
}
