using UnityEngine;

/// <summary>
/// The gameplay HUD: booster counts, the start countdown and the clock.
/// </summary>
public class IngameUIController : MonoBehaviour
{
    public UILabel lbHeal;
    public UILabel lbShield;
    public UILabel lbBuff;
    public UILabel lbWeapon;
    public UILabel lbCount;
    public UILabel lbTime;

    public void SetBoosters(int heal, int shield, int buff, int weapon)
    {
        lbHeal.text = "x" + heal;
        lbShield.text = "x" + shield;
        lbBuff.text = "x" + buff;
        lbWeapon.text = "x" + weapon;
    }

    /// <summary>
    /// Keeps the hero tried for free, and equips it; with none on trial (-1) it changes nothing.
    /// </summary>
    public void callsuccessbuyheroes()
    {
        if (GameConfig.instance.TryFreeHero == -1)
        {
            return;
        }
        GameData.instance.UnlockHero(GameConfig.instance.TryFreeHero);
        GameConfig.instance.UsingHero = GameConfig.instance.TryFreeHero;
    }
}
