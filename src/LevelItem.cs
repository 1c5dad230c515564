/*
 * Shows one level's number, earned stars and lock state, and starts that level in NORMAL mode when
 * pressed. SetItem must run before Select, because Select uses the world, level and menu that
 * SetItem stores.
 */
using UnityEngine;

/// <summary>
/// A level button of the menu; only an open level loads.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public UILabel lbLevel;
    public GameObject[] starObjects;
    public GameObject lockObject;
    private int world;
    private int level;
    private MenuUI menu;

    public void SetItem(int world, int level, int stars, MenuUI menu)
    {
        this.world = world;
        this.level = level;
        this.menu = menu;
        // The level index is zero-based, so level 0 is shown as "1".
        lbLevel.text = (level + 1) + "";
        for (int i = 0; i < starObjects.Length; i++)
        {
            // Lights the first stars objects: with stars 2 and three objects, the first two show
            // and the third hides.
            starObjects[i].SetActive(i < stars);
        }
        lockObject.SetActive(!GameData.instance.CheckHasLevel(world, level));
    }

    public void Select()
    {
        if (GameData.instance.CheckHasLevel(world, level))
        {
            menu.LoadGame(GAME_MODE.NORMAL, world, level);
        }
    }
}
