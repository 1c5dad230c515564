/*
 * Calls GameData and GameConfig directly on a loaded menu and checks the rules behind progress,
 * stars, heroes, daily missions, boosters and coin packs. Many assertions read back the colon- and
 * dash-joined strings that GameData stores in PlayerPrefs, which pins down the saved format.
 */
using System.Collections.Generic;
using UnityEngine;

public class RulesTests
{
    static GameData Data => GameData.instance;

    [Fact]
    public void LevelDataClampsAndRollsIntoTheNextWorld()
    {
        Play.Start("menu");
        // Level index 4 of world 0 still returns a map, whose map field is 3, while index 5 and
        // world 2 return null.
        Assert.Equal(3, Data.GetMap(0, 4).map);
        Assert.Null(Data.GetMap(0, 5));
        Assert.Null(Data.GetMap(2, 0));
        MapData map = Data.GetMap(1, 2);
        Assert.Equal(new Color32(255, 255, 255, 255), (Color32)map.player.color);
        Assert.Equal(3, map.star.Count);
        // After the last level of world 0, the next level is world 1, level 0. At world 1, level 3
        // the same call returns the same position.
        Assert.Equal("1:0", Data.GetNextLevelInfo(0, 3).ToString());
        Assert.Equal("1:3", Data.GetNextLevelInfo(1, 3).ToString());
        Assert.Equal(0, Data.GetWorldMapCount(5));
    }

    [Fact]
    public void UnlocksKeepTheHigherLevelAndTheHighestLevelMovesOn()
    {
        Play.Start("menu");
        Data.SaveNewWorldUnlock(0, 3);
        // A lower unlock for the same world does not overwrite the higher one, so the stored entry
        // stays "0:3".
        Data.SaveNewWorldUnlock(0, 1);
        Assert.Equal("0:3", PlayerPrefs.GetString("WorldUnlocks"));
        Data.UnlockNextLevel(0, 3);
        Assert.True(Data.CheckHasLevel(1, 0));
        Assert.Equal(1, GameConfig.instance.CurrentHighestWorld);
        // Unlocking after an earlier level does not move the highest level back, and it opens
        // nothing new in world 1.
        Data.UnlockNextLevel(0, 1);
        Assert.Equal(0, GameConfig.instance.CurrentHighestLevel);
        Assert.False(Data.CheckHasLevel(1, 1));
        Assert.True(Data.CheckNextLevelUnlocked(0, 3));
    }

    [Fact]
    public void StarsKeepTheBest()
    {
        Play.Start("menu");
        Data.SaveStar(0, 1, 3);
        Data.SaveStar(0, 1, 2);
        Data.SaveStar(0, 2, 1);
        Assert.Equal(3, Data.GetLevelStar(0, 1));
        Assert.Equal(4, Data.GetWorldStar(0));
        // Each entry is world:level:stars, joined by dashes. A second, lower score for level 1
        // keeps 3, and the world total is 3 + 1 = 4.
        Assert.Equal("0:0:0-0:1:3-0:2:1", PlayerPrefs.GetString("LevelStars"));
    }

    [Fact]
    public void HeroesAreSavedUpgradedAndCounted()
    {
        Play.Start("menu");
        Data.UnlockHero(3);
        Data.UnlockHero(3);
        Data.UpgradedHero(3, true);
        Data.UpgradedHero(3, true);
        Data.UpgradedHero(3, false);
        Data.UpgradedHero(5, true);
        // Unlocking twice keeps one entry, and the entry counts two health upgrades and one of the
        // other kind. Hero 5 was upgraded without being unlocked, so it has no entry and stays in
        // the locked list.
        Assert.Equal("3:2:1", PlayerPrefs.GetString("HeroUnlocks"));
        Assert.Equal(new List<int> { 0, 1, 2, 4, 5, 6, 7 }, Data.HeroLocks);
        HeroData hero = Data.GetHeroData(3);
        hero.healthLevel = 2;
        // At health level 2 the upgrade costs 800 + 2 × 250 = 1300.
        Assert.Equal(800 + 2 * 250, hero.HealthUpgradeCost);
        Assert.Equal(3, hero.baseHealth);
        Assert.Null(Data.GetHeroData(9));
    }

    [Fact]
    public void DailyMissionTellsWhenAStageIsReached()
    {
        Play.Start("menu");
        List<int> done = new List<int>();
        Data.OnDailyGoalDone += mission => done.Add(mission.getStage());
        Data.AddDailyMission(DAILY_MISSION.BUY_COINS, 1);
        Data.AddDailyMission(DAILY_MISSION.BUY_COINS, 1);
        Data.AddDailyMission(DAILY_MISSION.BUY_COINS, 1);
        // Three purchases fire the event twice, reporting stages 1 and 2.
        Assert.Equal(new List<int> { 1, 2 }, done);
        Assert.True(Data.CheckDailyGoalPrize(0));
        Assert.False(Data.CheckDailyGoalPrize(7));
        Data.ResetDailyGoals();
        Assert.False(Data.CheckHasGoalDone());
    }

    [Fact]
    public void BoostersStopAtZeroAndUnknownPricesFallBack()
    {
        Play.Start("menu");
        // Subtracting past zero leaves the booster count at 0.
        Data.HealBooster -= 5;
        Assert.Equal(0, Data.HealBooster);
        // An unknown world or booster id gets the same fixed fallback price instead of an error.
        Assert.Equal(18121995, Data.GetWorldPrice(9));
        Assert.Equal(18121995, Data.GetBoosterPrice(4));
        Assert.Equal(500, Data.GetBoosterPrice(3));
    }

    [Fact]
    public void CoinPackRebindPaysTheConfiguredAmount()
    {
        Play.Start("menu");
        ShopCoinItem item = ShopAllUI.instance.coinUI.items[0];
        item.RebindData(5000, 0.99f, 0);
        // The rebound pack needs two video callbacks, and it pays the configured 5000 once after
        // the second.
        item.OnVedioCallBack();
        item.OnVedioCallBack();
        Assert.Equal(5000, Play.Coin);
    }
}
