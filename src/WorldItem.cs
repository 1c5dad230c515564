using UnityEngine;

/// <summary>
/// A world button of the menu: open worlds show their levels, locked ones are bought with coins.
/// </summary>
public class WorldItem : MonoBehaviour
{
    public int id;
    public UILabel lbName;
    public UILabel lbStars;
    public UILabel lbPrice;
    public GameObject lockObject;
    private int price;
    private MenuUI menu;

    public void SetItem(int id, int stars, int allStars, int price, MenuUI menu)
    {
        this.id = id;
        this.price = price;
        this.menu = menu;
        lbName.text = GameData.instance.usingLanguage["world" + (id + 1)].Value;
        lbStars.text = stars + "/" + allStars;
        lbPrice.text = price + "";
        lockObject.SetActive(!GameData.instance.CheckHasWorld(id));
    }

    public void Select()
    {
        if (GameData.instance.CheckHasWorld(id))
        {
            menu.ShowLevels(id);
        }
        else
        {
            menu.UnlockLevel(id, price, this);
        }
    }

    public void UnlockThis()
    {
        lockObject.SetActive(false);
    }

    /// <summary>
    /// ButtonAD reaches the first world item, so the world tried is the one the menu centres on.
    /// </summary>
    public void callsuccesstryfree()
    {
        int world = menu.centerer.centeredObject.GetComponent<WorldItem>().id;
        GameConfig.instance.TryFreeHero = -1;
        GameConfig.instance.TryFreeMap = world;
        menu.LoadGame(GAME_MODE.TRYFREE, world, 0);
    }
}
