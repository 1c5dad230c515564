/*
 * Runs the hero shop screen. ShowHero loads a hero's data from GameData, highlights its button and
 * model, fills in prices and applies any configured discount. ShowUnlock then switches between the
 * buy panel and the upgrade panel depending on whether the hero is owned. A hero can be bought
 * with coins, an in-app purchase or a count of rewarded videos, and each success path ends in
 * Unlock, which records ownership, makes the hero the used one and redraws. selectingHero is the
 * shared state that every buy, upgrade and use action works on.
 */
using UnityEngine;

public class ShopHeroesUI : MonoBehaviour
{
	/// <summary>
	/// Set by ShowHero; the actions below read it, so ShowHero must run before them.
	/// </summary>
	private HeroData selectingHero;
    //0=santa,1=spider,2=hulk,3=ironman,4=zombie,5=captain america,6=wolverine,7=hawk eye
    public static int CurSelect = 0;
    public UILabel lbName;

    public Transform groupSpine;
    public GameObject groupBuy;
    public GameObject groupUpgrade;

    public UILabel lbPriceCoin;
    public UILabel lbPriceInapp;
    public UILabel lbPriceVideo;
	public UILabel lbOldPrice;
	public UILabel lbPercent;

    public UILabel lbUse;
    public UILabel lbUpHealth;
    public UILabel lbUpDamage;

    public GameObject buttonInapp;
    public GameObject buttonVideo;
	public GameObject buttonRestore;

 
	public BoxCollider usingBox;


	public BoxCollider uphealthbox;
	public BoxCollider updamagebox;



	public Transform[] groupHeroButton;

	public UILabel lbUpgrade1;
	public UILabel lbUpgrade2;
	public UILabel lbMax1;
	public UILabel lbMax2;
	public UILabel lbOr;
	public UILabel lbTryFree;
	public UILabel lbHealthTitle;
	public UILabel lbDamageTitle;

	public UISprite sprUse;

	public GameObject healthUpObject;
	public GameObject damageUpObject;

    public UISprite sprBlackHealth;
    public UISprite sprBlueHealth;
    public UISprite sprHealthBar;

    public UISprite sprBlackDamage;
    public UISprite sprBlueDamage;
    public UISprite sprDamageBar;

	void Start()
	{
		ChangeLanguage ();
		InitShow ();
	}

	public void InitShow()
	{
		// A value of -1 means no hero has been chosen yet, and hero 0 is shown instead.
		if (GameConfig.instance.UsingHero != -1) 
		{
			ShowHero(GameConfig.instance.UsingHero);
		}
		else 
		{
			ShowSanta();

		}
		if (GameConfig.instance.UsingHero == selectingHero.id) 
		{
			lbUse.text = GameData.instance.usingLanguage [
				"usingHero"].Value;
		}
		else 
		{
			lbUse.text = GameData.instance.usingLanguage [
				"useHero"].Value;
		}
	}
	public void ChangeLanguage()
	{
		lbUpgrade1.text = GameData.instance.usingLanguage [
			"upgrade"].Value;
		lbUpgrade2.text = GameData.instance.usingLanguage [
			"upgrade"].Value;
		lbMax1.text = GameData.instance.usingLanguage [
			"maxthis"].Value;
		lbMax2.text = GameData.instance.usingLanguage [
			"maxthis"].Value;
		lbOr.text = GameData.instance.usingLanguage [
			"orthis"].Value;
		lbTryFree.text = GameData.instance.usingLanguage [
			"tryfree"].Value;
		lbHealthTitle.text = GameData.instance.usingLanguage [
			"healthlabel"].Value;
		lbDamageTitle.text = GameData.instance.usingLanguage [
			"damagelabel"].Value;
		// The use label is skipped until a hero has been shown, because it depends on the selected
		// hero.
		if (selectingHero != null) 
		{
			if (GameConfig.instance.UsingHero == selectingHero.id)
			{
				lbUse.text = GameData.instance.usingLanguage [
					"usingHero"].Value;
			} 
			else {
				lbUse.text = GameData.instance.usingLanguage [
					"useHero"].Value;
			}
		}

	}
    //0=santa,1=spider,2=hulk,3=ironman,4=zombie,5=captain america,6=wolverine,7=hawk eye

    private void ShowSanta()
    {
        ShowHero(0);
    }
    private void ShowSpiderman()
    {
        ShowHero(1);
    }
    private void ShowHulk()
    {
        ShowHero(2);
    }
    private void ShowIronman()
    {
        ShowHero(3);
    }
    private void ShowZombie()
    {
        ShowHero(4);
    }
    private void ShowCapt()
    {
        ShowHero(5);
    }
    private void ShowWol()
    {
        ShowHero(6);
    }
    private void ShowHawkEye()
    {
        ShowHero(7);
    }

    #region Main content UI
    public void ShowHero(int id)
    {
        CurSelect = id;
		// Resets every button to the plain icon at normal scale, then marks the chosen one and
		// enlarges it by 1.15; groupHeroButton must have an entry at index id.
		foreach (Transform h in groupHeroButton) 
		{
			h.GetComponent<UISprite> ().spriteName = "icon nv";
			h.transform.localScale = Vector3.one;
			h.GetComponent<UISprite>().MakePixelPerfect();
		}
		groupHeroButton [id].GetComponent<UISprite> ().spriteName = "icon dc chon";
		groupHeroButton [id].GetComponent<UISprite>().MakePixelPerfect();
		groupHeroButton [id].transform.localScale =Vector3.one*1.15f;
        selectingHero = GameData.instance.GetHeroData(id);
        
        lbPriceCoin.text = selectingHero.coinPrice + "";
        // Shows the remaining views floored at 0, so a price of 3 with 5 watched shows 0.
        lbPriceVideo.text = Mathf.Clamp(selectingHero.videoPrice - selectingHero.videoWatched,0, selectingHero.videoPrice) + "";
   
        // Heroes with a video price show only the video button; heroes without one show the in-app
        // and restore buttons instead.
        buttonVideo.SetActive(selectingHero.videoPrice > 0);
        buttonInapp.SetActive(selectingHero.videoPrice <= 0);
        buttonRestore.SetActive(selectingHero.videoPrice <= 0);
        // The child order under groupSpine must match the hero ids, since only the child at index
        // id is shown.
        for (int i = 0; i < groupSpine.childCount; i++)
        {
            if (i == id)
                groupSpine.GetChild(i).gameObject.SetActive(true);
            else
                groupSpine.GetChild(i).gameObject.SetActive(false);
        }
        switch (id)
        {
            case 0:
                lbName.text = GameData.instance.usingLanguage["santa"].Value;
                break;
            case 1:
                lbName.text = GameData.instance.usingLanguage["spiderman"].Value;
                break;
            case 2:
                lbName.text = GameData.instance.usingLanguage["hulk"].Value;
                break;
            case 3:
                lbName.text = GameData.instance.usingLanguage["ironman"].Value;
                break;
            case 4:
                lbName.text = GameData.instance.usingLanguage["zombie"].Value;
                break;
            case 5:
                lbName.text =GameData.instance.usingLanguage["captainamerica"].Value;
                break;
            case 6:
                lbName.text = GameData.instance.usingLanguage["wolverine"].Value;
                break;
            case 7:
                lbName.text = GameData.instance.usingLanguage["hawkeye"].Value;
                break;
        }
        ShowUnlock();


        int discount = 0;

		// DiscountIDs and DiscountValues are parallel ':'-separated lists matched by index. The
		// first id equal to this hero picks its percentage, so DiscountValues needs at least as
		// many entries.
		if (!string.IsNullOrEmpty (GameConfig.DiscountIDs)) {
						string[] ids = GameConfig.DiscountIDs.Split (':');
						for (int i = 0; i < ids.Length; i++) {
								if (selectingHero.id == int.Parse (ids [i])) {
										discount = int.Parse (GameConfig.DiscountValues.Split (':') [i]);
										break;
								}
						}
						if (discount > 0) {
								lbOldPrice.transform.parent.gameObject.SetActive (true);
								float percent = discount / 100f;
								// The price is clamped to 1..10, cut to a whole number and lowered
								// by 0.01, and then the shown percentage is recomputed from the
								// result. For example, base 4.99 at 50% gives 2.495, then 2, then
								// 1.99; 1.99/4.99 is about 0.3988, which truncates to 39, so the
								// label reads -61%.
								selectingHero.realInappPrice = Mathf.Clamp (selectingHero.basePrice * (1f - percent), 1, 10);
								selectingHero.realInappPrice = (int)selectingHero.realInappPrice - 0.01f;
								percent = selectingHero.realInappPrice / selectingHero.basePrice;
								discount = 100 - (int)(percent * 100f);
								lbPriceInapp.text = selectingHero.realInappPrice + "";

								lbOldPrice.text = selectingHero.basePrice + "$";
								lbPercent.text = "[b]" + "-" + discount + "%";
						} else {
								selectingHero.realInappPrice = selectingHero.basePrice;
								lbOldPrice.transform.parent.gameObject.SetActive (false);
						}


				} else {
						selectingHero.realInappPrice = selectingHero.basePrice;
						lbOldPrice.transform.parent.gameObject.SetActive (false);
				}
		// Replaces the label set in the discount branch, so the shown price ends with a dollar
		// sign in every case.
		lbPriceInapp.text=selectingHero.realInappPrice+"$";


    }
    #endregion
    private void BuyWithCoin()
    {
        // Coins are deducted only when CheckEnoughCoin passes.
        if (ShopAllUI.instance.coinUI.coinShow.CheckEnoughCoin(selectingHero.coinPrice))
        {
            GameData.instance.Coin -= selectingHero.coinPrice;
            Unlock();
        }
    }
    private void BuyWithInapp()
    {
        // callsuccessbuywithinapp is registered as the success callback that goes to the purchase
        // handler together with the possibly discounted price.
        UnityEngine.Events.UnityEvent onSuccessEvent = new UnityEngine.Events.UnityEvent();
        onSuccessEvent.AddListener(callsuccessbuywithinapp);
        PurchaseInappHandler.mInstance.PurchaseCharacter(onSuccessEvent, selectingHero.realInappPrice);

	}
    public void callsuccessbuywithinapp()
    {
        Unlock();
    }
    private void BuyWithVideo()
    {
        GameObject.FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T2);
    }


    public void callsucessbuywithvideo()
    {
        // Each call counts one view, and the hero unlocks when views reach videoPrice; a price of
        // 3 unlocks on the third call.
        selectingHero.videoWatched++;
        lbPriceVideo.text = Mathf.Clamp(selectingHero.videoPrice - selectingHero.videoWatched, 0, selectingHero.videoPrice) + "";
        if (selectingHero.videoWatched >= selectingHero.videoPrice)
        {
            Unlock();
        }
    }

	private void RestorePurchaseButton()
	{
	}
    private void Unlock()
    {
        // Ownership is recorded first so that ShowUnlock, through HasHero, switches to the upgrade
        // panel; UseHero makes the new hero the active one.
        GameData.instance.UnlockHero(selectingHero.id);
        UseHero();
        ShowUnlock();
    }

    private void ShowUnlock()
    {
        // The buy and upgrade panels are mutually exclusive, and only owned heroes get their
        // upgrade data drawn.
        bool unlocked = GameData.instance.HasHero(selectingHero.id);
        groupBuy.SetActive(!unlocked);
        groupUpgrade.SetActive(unlocked);
        if (unlocked)
        {
            ShowUpgradeData();
        }

    }

    private void ShowUpgradeData()
    {
        bool unlocked = GameData.instance.HasHero(selectingHero.id);
        if (unlocked)
        {
            selectingHero.healthLevel = GameData.instance.GetHeroLevel(selectingHero.id, true);
            selectingHero.damageLevel = GameData.instance.GetHeroLevel(selectingHero.id, false);

			// Upgrades stay available while base plus level is below the max. With base 2 and max
			// 5, levels 0 to 2 allow an upgrade and level 3 hides the button.
			healthUpObject.SetActive (selectingHero.healthLevel + selectingHero.baseHealth < selectingHero.maxHealth);
			uphealthbox.enabled = selectingHero.healthLevel + selectingHero.baseHealth < selectingHero.maxHealth;
			damageUpObject.SetActive (selectingHero.damageLevel + selectingHero.baseDamage < selectingHero.maxDamage);
			updamagebox.enabled = selectingHero.damageLevel + selectingHero.baseDamage < selectingHero.maxDamage;
			


            // Bars use 24 units per point: a max of 5 gives a 120-wide track, and base 2 plus
            // level 1 fills 72.
            sprBlackHealth.width = selectingHero.maxHealth * 24;
            sprBlueHealth.width = selectingHero.maxHealth * 24;
            sprHealthBar.width = (selectingHero.healthLevel + selectingHero.baseHealth) * 24;


            sprBlackDamage.width = selectingHero.maxDamage * 24;
            sprBlueDamage.width = selectingHero.maxDamage * 24;
            sprDamageBar.width = (selectingHero.damageLevel+selectingHero.baseDamage) * 24;

            lbUpHealth.text = selectingHero.HealthUpgradeCost + "";
            lbUpDamage.text = selectingHero.DamageUpgradeCost + "";

            CheckUse();
        }
    }


    private void UpgradeHealth()
    {
        // The cost is read before UpgradedHero, so the charge uses the current level's cost; the
        // redraw then reloads the levels from GameData.
        if (ShopAllUI.instance.coinUI.coinShow.CheckEnoughCoin(selectingHero.HealthUpgradeCost))
        {
            GameData.instance.Coin -= selectingHero.HealthUpgradeCost;
            GameData.instance.UpgradedHero(selectingHero.id, true);
            ShowUpgradeData();
        }
    }
    private void UpgradeDamage()
    {
        if (ShopAllUI.instance.coinUI.coinShow.CheckEnoughCoin(selectingHero.DamageUpgradeCost))
        {
            GameData.instance.Coin -= selectingHero.DamageUpgradeCost;
            GameData.instance.UpgradedHero(selectingHero.id, false);
            ShowUpgradeData();
        }
    }

    private void UseHero()
    {
        // Stored in GameConfig, which InitShow reads to choose the hero shown when the screen
        // opens.
        GameConfig.instance.UsingHero = selectingHero.id;
        CheckUse();
    }
    private void CheckUse()
    {
        // The active hero gets a dimmed sprite and a disabled collider so it cannot be chosen
        // again; other heroes get the normal button.
        if (GameConfig.instance.UsingHero == selectingHero.id)
        {
            sprUse.spriteName = "btnupgrade2";
			Color c = Color.white;
			c.a = 0.7f;
			sprUse.color = c;
			lbUse.text = GameData.instance.usingLanguage["usingHero"].Value;
			lbUse.color = new Color32(114, 108, 42, 255);

			usingBox.enabled = false;
        }
        else
        {

			sprUse.spriteName = "menubtn";
			sprUse.color = Color.white;
			lbUse.text = GameData.instance.usingLanguage["useHero"].Value;
			lbUse.color = Color.white;
		
			usingBox.enabled = true;
        }
    }

	public void TryForFree()
	{
        GameObject.FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T1);
	}
    public void callsucesstryfree()
    {
        // Sets map 0 and the selected hero for a free trial, then starts TRYFREE mode only if a
        // MenuUI exists in the scene.
        GameConfig.instance.TryFreeMap = 0;
        GameConfig.instance.TryFreeHero = selectingHero.id;
        var menu = GameObject.FindObjectOfType<MenuUI>();
        if (menu != null)
        {
            menu.LoadGame(GAME_MODE.TRYFREE, 0, 0);
        }
    }
    


}
