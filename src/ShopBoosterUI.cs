/*
 * Runs the booster shop panel. It shows four booster items with their owned counts and discounted
 * prices, tracks which item is selected so its description can be shown, and sells boosters for
 * coins. ShowShop stores the discount that ShowBoostersAmount applies and selects the heal item
 * first, and SelectBooster moves the highlight. BuyBooster spends coins through the shared coin
 * display, raises the matching count in GameData and refreshes that item. During gameplay it also
 * pushes all four counts to the in-game UI.
 */
using UnityEngine;

public class ShopBoosterUI : MonoBehaviour
{
	public BoosterItem healItem;
	public BoosterItem shieldItem;
	public BoosterItem killItem;
	public BoosterItem weaponItem;

	private GameObject selector=null;

	public UILabel lbDesc;
	public UILabel lbBack;
	public GameObject shopBooster;


	private BoosterItem selectingbItem;
	/// <summary>
	/// Multiplier applied to every base booster price, where 1 means full price; only ShowShop sets
	/// it.
	/// </summary>
	private float pricediscount=1;

	public void PreStart()
	{
		SetLanguage();
		// A discount of 1 opens the shop at full price.
		ShowShop(1);
		shopBooster.GetComponent<UIPanel>().alpha=1;
	}
	public void SetLanguage()
	{
		lbBack.text=GameData.instance.usingLanguage[
			"back"].Value;
		if(selectingbItem!=null)
		{
			lbDesc.text="[b]"+selectingbItem.boosterDesc;
		}
	}
	public void ShowBoostersAmount()
	{
		// Prices are scaled and then truncated to int, so a base price of 45 with discount 0.85
		// gives 38.25, which is shown and charged as 38.
		healItem.SetItem(0,GameData.instance.HealBooster,(int)(GameData.instance.GetBoosterPrice(0)*pricediscount),this);
		shieldItem.SetItem(1,GameData.instance.ShieldBooster,(int)(GameData.instance.GetBoosterPrice(1)*pricediscount),this);
		killItem.SetItem(2,GameData.instance.BuffBooster,(int)(GameData.instance.GetBoosterPrice(2)*pricediscount),this);
		weaponItem.SetItem(3,GameData.instance.WeaponBooster,(int)(GameData.instance.GetBoosterPrice(3)*pricediscount),this);

	}
	public void ShowShop(float pricediscount)
	{
		// The parameter shadows the field, so the assignment needs this.
		this.pricediscount=pricediscount;
		shopBooster.SetActive(true);
		ShowBoostersAmount();
		lbDesc.text=string.Empty;
		SelectBooster(healItem.boosterDesc,healItem.selector,healItem);

		// Stops the repeating CountGameTime invoke while the shop is open, and does so only when a
		// gameplay controller exists.
		if(GameplayController.instance!=null)
			GameplayController.instance.CancelInvoke("CountGameTime");
	}

	public void SelectBooster(string desc,GameObject newselector,BoosterItem bitem)
	{
		
		if(selector!=null)
		{
			selector.SetActive(false);
		}
		// Kept so that SetLanguage can redraw the description of the current selection after a
		// language change.
		selectingbItem=bitem;
		selector=newselector;
		newselector.SetActive(true);
		lbDesc.text="[b]"+desc;
	}
	public void BuyBooster(int id,int price)
	{
        if (ShopAllUI.instance.coinUI.coinShow.CheckEnoughCoin(price))
        {
            GameData.instance.Coin -= price; 
            switch (id)
            {
                case 0:
                    GameData.instance.HealBooster++;
                    healItem.UpdateItem(GameData.instance.HealBooster);
                    break;
                case 1:
                    GameData.instance.ShieldBooster++;
                    shieldItem.UpdateItem(GameData.instance.ShieldBooster);
                    break;
                case 2:
                    GameData.instance.BuffBooster++;
                    killItem.UpdateItem(GameData.instance.BuffBooster);
                    break;
                case 3:
                    GameData.instance.WeaponBooster++;
                    weaponItem.UpdateItem(GameData.instance.WeaponBooster);
                    break;
            }
            GameMusicPlayer.instance.PlayBuyBoosterSound();
            if (GameplayController.instance != null)
            {
                GameplayController.instance.ingameUI.SetBoosters(GameData.instance.HealBooster, GameData.instance.ShieldBooster, GameData.instance.BuffBooster, GameData.instance.WeaponBooster);
                
            }
        }
	}
	public void HideShopBooster()
	{
		shopBooster.SetActive(false);
	}
}
