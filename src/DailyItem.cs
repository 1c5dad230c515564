using UnityEngine;

/// <summary>
/// One day of the daily bonus: days before today show collected, today shows as current.
/// </summary>
public class DailyItem : MonoBehaviour
{
    public UILabel lbAmount;
    public GameObject collected;
    public GameObject current;

    public void SetItem(int amount, int index, int today)
    {
        lbAmount.text = amount + "";
        collected.SetActive(index < today);
        current.SetActive(index == today);
    }

    public void showCollect()
    {
        collected.SetActive(true);
        current.SetActive(false);
    }
}
