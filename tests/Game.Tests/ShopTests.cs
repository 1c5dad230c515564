/*
 * Opens the coin, booster and hero shops in the menu and checks prices, payouts, refusals and the
 * server callbacks that reprice the shops. GameConfig's callbacks take colon-separated entries
 * whose fields are split by dashes, and they rebind the coin items held by ShopAllUI. Coins,
 * unlocks and counters are read back from GameData and PlayerPrefs after each click.
 */
using UnityEngine;

public class ShopTests
{
    static ShopCoinUI CoinUI => ShopAllUI.instance.coinUI;

    [Fact]
    public void CoinVideoPackPaysAfterItsVideos()
    {
        Play.Start("menu");
        // The first video only advances the counter to "1 / 2" and pays nothing. The second pays
        // 3500, and the counter then reads "0 / 2".
        Play.Do("click ShopCoin ShowShop", "click CoinItem0 Select");
        Assert.Equal("1 / 2", Play.Text("CoinItem0", "lbPrice"));
        Assert.Equal(0, Play.Coin);
        Play.Do("click CoinItem0 Select");
        Assert.Equal(3500, Play.Coin);
        Assert.Equal("3500", Play.Text("lbCoin"));
        Assert.Equal("0 / 2", Play.Text("CoinItem0", "lbPrice"));
    }

    [Fact]
    public void CoinPackPaysDoubleOnlyTheFirstTime()
    {
        Play.Start("menu");
        // The first purchase of pack 1 pays double, 2 × 15000, and clears that pack's first-time
        // flag in the stored list. A second purchase pays 15000 plus the 200 bonus.
        Play.Do("click ShopCoin ShowShop", "click CoinItem1 callsucessbuycoins");
        Assert.Equal(30000, Play.Coin);
        Assert.Equal("1:0:1:1:1", GameData.instance.doubleIAPFirstTime);
        Play.Do("click CoinItem1 callsucessbuycoins");
        Assert.Equal(30000 + 15000 + 200, Play.Coin);
        Assert.Equal("+200 free", Play.Text("CoinItem1", "lbAddAmount"));
        Assert.Equal(2, PlayerPrefs.GetInt("BUY_COINS"));
    }

    [Fact]
    public void ServerCallbacksSetDiscountsPacksHeroPricesAndBestSeller()
    {
        Play.Start("menu");
        GameConfig config = GameConfig.instance;
        // The two discount values are assigned to two different hero ids drawn from 1, 3, 5 and 7.
        config.DoneLoadDiscountFromAPI("20:30");
        string[] ids = GameConfig.DiscountIDs.Split(':');
        Assert.Equal(2, ids.Length);
        Assert.NotEqual(ids[0], ids[1]);
        Assert.All(ids, id => Assert.Contains(int.Parse(id), new[] { 1, 3, 5, 7 }));
        // Each pack is amount-price-bonus. The last entry, "4-4", has no third field, so its bonus
        // is 0.
        config.DoneLoadInappCoinFromAPI("5000-0.99-0:1-1-1:2-2-2:3-3-3:4-4");
        Assert.Equal(5000, CoinUI.items[0].amount);
        Assert.Equal(0, CoinUI.items[4].addAmount);
        Assert.Equal("5000-0.99-0:1-1-1:2-2-2:3-3-3:4-4", config.InappData);
        config.DoneLoadHeroFromAPI("3-1.49:5-2.49");
        Assert.Equal(1.49f, GameData.instance.GetHeroData(3).basePrice);
        config.DoneLoadBestSeller(2);
        Assert.Equal(2, config.BestSellerID);
        Assert.False(CoinUI.items[2].bestseller.activeSelf);
    }

    [Fact]
    public void DiscountRollsOnceADayAndHeroPricesParse()
    {
        Play.Start("menu");
        GameConfig.instance.DoneLoadDiscountFromAPI("20");
        // A second discount load on the same day is ignored, so the values stay "20" and the day
        // stays today.
        GameConfig.instance.DoneLoadDiscountFromAPI("40:50");
        Assert.Equal("20", GameConfig.DiscountValues);
        Assert.Equal(System.DateTime.Today, GameConfig.DiscountDay);
        // Server prices read the same on a device whose decimal separator is a comma.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // Under a culture whose decimal separator is a comma, the repeated hero id 3 throws, but
        // the first entry is already stored as 1.5. The pack price still reads 0.99, so the prices
        // are parsed with a dot.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Assert.Throws<System.ArgumentException>(() => GameConfig.instance.DoneLoadHeroFromAPI("3-1.5:3-2.5"));
            GameConfig.instance.DoneLoadInappCoinFromAPI("5000-0.99-0:1-1-1:2-2-2:3-3-3:4-4");
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(1.5f, GameConfig.instance.HeroPriceDictionary[3]);
        Assert.Equal(0.99f, CoinUI.items[0].price);
    }

    [Fact]
    public void CoinPackWithoutItsThirdPartHasNoBonus()
    {
        Play.Start("menu");
        CoinUI.RebindAllInappItems(new[] { "100-1.99", "200-2.99-20", "300-3", "400-4", "500-5" });
        Assert.Equal(0, CoinUI.items[0].addAmount);
        Assert.Equal(20, CoinUI.items[1].addAmount);
        Assert.Equal(2.99f, CoinUI.items[1].price);
        // A list with fewer entries than the shop has items throws while rebinding.
        Assert.Throws<System.IndexOutOfRangeException>(() => CoinUI.RebindAllInappItems(new[] { "1-1" }));
    }

    [Fact]
    public void BoosterShopSelectsAndSells()
    {
        Play.Start("menu", () => PlayerPrefs.SetInt("Coin", 1000));
        Play.Do("click Menu ShopBooster");
        Assert.Equal(1, Play.Find("BoosterPanel").GetComponent<UIPanel>().alpha);
        Assert.Equal("[b]Restores your health", Play.Text("lbDesc"));
        Play.Do("click ShieldItem Select");
        Assert.Equal("[b]A shield blocks damage for a while", Play.Text("lbDesc"));
        Assert.False(Play.Find("HealItem").transform.Find("selector").gameObject.activeSelf);
        // The kill booster costs 400, which takes 1000 down to 600, and it raises the buff count
        // to 2 with its label showing "x2".
        Play.Do("click KillItem Buy");
        Assert.Equal(600, Play.Coin);
        Assert.Equal(2, GameData.instance.BuffBooster);
        Assert.Equal("x2", Play.Text("KillItem", "lbX"));
        Assert.Contains("play buy booster", Play.Log.ToString());
    }

    [Fact]
    public void ShopsRefuseWhenCoinsAreShort()
    {
        Play.Start("menu", () => PlayerPrefs.SetInt("Coin", 450));
        // With 450 coins, the weapon booster, the first hero, its upgrade and world 2 are all
        // refused, and the coins stay at 450.
        Play.Do("click Menu ShopBooster", "click WeaponItem Buy");
        Assert.Equal(450, Play.Coin);
        Assert.Equal(1, GameData.instance.WeaponBooster);
        Play.Do("click Menu ShopHeroes", "click ShopHeroes BuyWithCoin", "click ShopHeroes UpgradeHealth");
        Assert.False(GameData.instance.HasHero(0));
        Play.Do("click Menu SelectLevels", "wait 0.1", "click WorldItem(Clone)#1 Select");
        Assert.False(GameData.instance.CheckHasWorld(1));
        Assert.Equal(450, Play.Coin);
    }

    [Fact]
    public void HeroShopShowsEachHeroWithItsWayToBuy()
    {
        Play.Start("menu");
        Play.Do("click Menu ShopHeroes");
        Assert.Equal("Santa", Play.Text("lbName"));
        Assert.Equal("icon dc chon", Play.Find("HeroButton0").GetComponent<UISprite>().spriteName);
        Assert.True(Play.Shown("buttonVideo"));
        // Switching heroes changes which skeleton is shown and which buy buttons appear. This hero
        // is sold both in-app and for coins.
        Play.Do("click ShopHeroes ShowIronman");
        Assert.Equal("Iron Man", Play.Text("lbName"));
        Assert.True(Play.Shown("Spine3"));
        Assert.False(Play.Shown("Spine0"));
        Assert.True(Play.Shown("buttonInapp"));
        Assert.Equal("2.99$", Play.Text("lbPriceInapp"));
        Assert.Equal("9500", Play.Text("lbPriceCoin"));
    }

    [Fact]
    public void HeroBoughtWithCoinsIsUsedAndUpgraded()
    {
        Play.Start("menu", () => PlayerPrefs.SetInt("Coin", 3000));
        // The first hero costs 2000, and buying it makes it the hero in use. Its next health
        // upgrade costs 500, and the one after costs 750.
        Play.Do("click Menu ShopHeroes", "click ShopHeroes BuyWithCoin");
        Assert.Equal(1000, Play.Coin);
        Assert.True(GameData.instance.HasHero(0));
        Assert.Equal(0, GameConfig.instance.UsingHero);
        Assert.True(Play.Shown("groupUpgrade"));
        Assert.Equal("In use", Play.Text("lbUse"));
        Assert.Equal("500", Play.Text("lbUpHealth"));
        Play.Do("click ShopHeroes UpgradeHealth");
        Assert.Equal(500, Play.Coin);
        Assert.Equal(1, GameData.instance.GetHeroLevel(0, true));
        Assert.Equal("750", Play.Text("lbUpHealth"));
        Assert.Equal(4 * 24, Play.Find("sprHealthBar").GetComponent<UISprite>().width);
        GameData.instance.UnlockHero(4);
        Play.Do("click ShopHeroes ShowZombie");
        Assert.Equal("Use", Play.Text("lbUse"));
        Play.Do("click ShopHeroes UseHero");
        Assert.Equal(4, GameConfig.instance.UsingHero);
        Assert.False(Play.Find("usingBox").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void InappHeroStaysLockedWithoutAStore()
    {
        Play.Start("menu");
        // With no store present, the purchase is logged as not paid and the hero stays locked.
        Play.Do("click Menu ShopHeroes", "click ShopHeroes ShowHero 1", "click ShopHeroes BuyWithInapp");
        Assert.False(GameData.instance.HasHero(1));
        Assert.Contains("purchase 1.99$: not paid", Play.Log.ToString());
    }

    [Fact]
    public void VideoHeroUnlocksAfterItsVideos()
    {
        Play.Start("menu");
        // After two videos the counter shows 1, and that count survives switching heroes and
        // reloading the menu. One more video unlocks the hero and puts it in use.
        Play.Do("click Menu ShopHeroes", "click ShopHeroes ShowHero 2", "click ShopHeroes BuyWithVideo", "click ShopHeroes BuyWithVideo");
        Assert.Equal("1", Play.Text("lbPriceVideo"));
        Play.Do("click ShopHeroes ShowHero 0", "load menu", "click Menu ShopHeroes", "click ShopHeroes ShowHero 2");
        Assert.Equal("1", Play.Text("lbPriceVideo"));
        Assert.False(GameData.instance.HasHero(2));
        Play.Do("click ShopHeroes BuyWithVideo");
        Assert.True(GameData.instance.HasHero(2));
        Assert.Equal(2, GameConfig.instance.UsingHero);
    }

    [Fact]
    public void HeroTryFreeLoadsAGameWithIt()
    {
        // The tutorial flag is set, so try-free goes straight to gameplay with hero 5.
        Play.Start("menu", () => PlayerPrefs.SetInt("TutorialFirstTime", 1));
        Play.Do("click Menu ShopHeroes", "click ShopHeroes ShowHero 5", "click ShopHeroes TryForFree");
        Assert.Equal("gameplay", Play.Scene);
        Assert.Equal(GAME_MODE.TRYFREE, GameConfig.instance.SelectingMode);
        Assert.Equal(5, GameConfig.instance.TryFreeHero);
    }

    [Fact]
    public void DiscountedHeroShowsItsRoundedPrice()
    {
        Play.Start("menu", () =>
        {
            // The ids and values pair by position: hero 7 gets 10 and hero 3 gets 50. Half of 2.99
            // is shown as 0.99$, and the percent is computed from that price: 1 − 0.99 / 2.99 ≈
            // 0.67.
            PlayerPrefs.SetString("DiscountIDs", "7:3");
            PlayerPrefs.SetString("DiscountValues", "10:50");
        });
        Play.Do("click Menu ShopHeroes", "click ShopHeroes ShowHero 3");
        Assert.True(Play.Shown("OldPrice"));
        Assert.Equal("0.99$", Play.Text("lbPriceInapp"));
        Assert.Equal("2.99$", Play.Text("lbOldPrice"));
        Assert.Equal("[b]-67%", Play.Text("lbPercent"));
        // Hero 2 has no discount entry, so no old price is shown.
        Play.Do("click ShopHeroes ShowHero 2");
        Assert.False(Play.Shown("OldPrice"));
    }
}
