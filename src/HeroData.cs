using UnityEngine;

/// <summary>
/// One hero's prices and stats. Only id and the two upgrade levels are saved, as
/// "id:healthLevel:damageLevel" (no '-', which GameData joins the saved heroes with); the videos
/// watched are saved apart, per id.
/// </summary>
public class HeroData
{
    public int id;
    public int coinPrice;
    public float basePrice;
    public float realInappPrice;
    public int videoPrice;
    public int videoWatched
    {
        get { return PlayerPrefs.GetInt("VideoWatched" + id, 0); }
        set { PlayerPrefs.SetInt("VideoWatched" + id, value); }
    }
    public int baseHealth;
    public int maxHealth;
    public int baseDamage;
    public int maxDamage;
    public int healthLevel;
    public int damageLevel;
    private int healthUpgrade;
    private int healthUpgradeInc;
    private int damageUpgrade;
    private int damageUpgradeInc;

    public HeroData(int id)
    {
        this.id = id;
    }

    public HeroData(string saved)
    {
        string[] values = saved.Split(':');
        id = int.Parse(values[0]);
        healthLevel = int.Parse(values[1]);
        damageLevel = int.Parse(values[2]);
    }

    public HeroData(int id, int coinPrice, float inappPrice, int videoPrice, int healthUpgrade, int healthUpgradeInc,
        int damageUpgrade, int damageUpgradeInc, int baseHealth, int maxHealth, int baseDamage, int maxDamage)
    {
        this.id = id;
        this.coinPrice = coinPrice;
        basePrice = inappPrice;
        realInappPrice = inappPrice;
        this.videoPrice = videoPrice;
        this.healthUpgrade = healthUpgrade;
        this.healthUpgradeInc = healthUpgradeInc;
        this.damageUpgrade = damageUpgrade;
        this.damageUpgradeInc = damageUpgradeInc;
        this.baseHealth = baseHealth;
        this.maxHealth = maxHealth;
        this.baseDamage = baseDamage;
        this.maxDamage = maxDamage;
    }

    /// <summary>
    /// Each level reached adds the increment: 500 plus 250 at level 2 costs 1000.
    /// </summary>
    public int HealthUpgradeCost
    {
        get { return healthUpgrade + healthUpgradeInc * healthLevel; }
    }

    public int DamageUpgradeCost
    {
        get { return damageUpgrade + damageUpgradeInc * damageLevel; }
    }

    public override string ToString()
    {
        return id + ":" + healthLevel + ":" + damageLevel;
    }
}
