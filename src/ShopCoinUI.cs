/*
 * Holds the coin shop dialog and its packs. PreStart splits the configured in-app string on ':'
 * and rebinds each pack in order. BuyCoin credits coins for a bought pack and then clears that
 * pack's first-time flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShopCoinUI : MonoBehaviour
{
    public GameObject shopDialog;

    private GameData gData;
	private GameConfig gConfig;

    public CoinShowUI coinShow;
    public GameObject nen;
    public GameObject coinshow;

    public ShopCoinItem[] items;

    public UISprite sprKhung;
    public UISprite sprCong;

    public BoxCollider khungBox;
    //coin-price-addfreeamount

    public void PreStart()
    {
        gData = GameData.instance;
		gConfig = GameConfig.instance;

        
        RebindAllInappItems(gConfig.InappData.Split(':'));
    }

    

    public void ShowShop()
    {
        shopDialog.SetActive(true);
    }
    public void HideShop()
    {
        shopDialog.SetActive(false);
    }

    public void BuyCoin(ShopCoinItem i, int amount, float price, bool x2)
    {
        if (x2)
        {
            // A first purchase doubles the base amount and ignores the bonus: amount 100 with
            // bonus 20 gives 200, while later purchases give 120.
            gData.Coin += (amount * 2);
        }
        else
        {
            gData.Coin += amount + i.addAmount;
        }
        i.UpdateFirstTime();
        GameData.instance.AddDailyMission(DAILY_MISSION.BUY_COINS, 1);
        GameMusicPlayer.instance.PlayCoinSound();

	}

	public void UpdateSavedPrefData(ShopCoinItem i)
	{
		string[] s=GameData.instance.doubleIAPFirstTime.Split (':');
		// For example, "1:1:1" with item id 1 becomes "1:0:1".
		s [i.id] = "0";
		GameData.instance.doubleIAPFirstTime = string.Join ( ":", s);
	}
	public void FadeCoin()
	{
		coinshow.SetActive(false);
	}
	public void UnFadeCoin()
	{
		coinshow.SetActive(true);
	}

	public void SetClick(bool state)
	{
	}
	public void RebindAllInappItems(string[] values)
	{
		for (int i = 0; i < items.Length; i++) 
		{
			// Each entry has the form coin-price[-bonus]. "100-0.99-20" gives 100, 0.99 and 20,
			// and "100-0.99" gives a bonus of 0. values needs an entry for every item, and the
			// invariant culture keeps the dot as the decimal separator.
			int count = values [i].Split ('-').Length;
			
			int coin = int.Parse (values [i].Split ('-') [0]);
			float price = float.Parse (values [i].Split ('-') [1], System.Globalization.CultureInfo.InvariantCulture);

			int addfree;
			if (count < 3)
				addfree = 0;
			else
				addfree = int.Parse (values [i].Split ('-') [2]);
			
			items [i].RebindData (coin, price, addfree);
		}
	}
}
