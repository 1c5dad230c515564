using UnityEngine;

/// <summary>
/// Shows the player's coins and follows every change of GameData.Coin.
/// </summary>
public class CoinShowUI : MonoBehaviour
{
    public UILabel lbCoin;

    void Start()
    {
        ShowCoin(GameData.instance.Coin);
        GameData.instance.OnChangeCoin += ShowCoin;
    }

    void OnDestroy()
    {
        GameData.instance.OnChangeCoin -= ShowCoin;
    }

    void ShowCoin(int coin)
    {
        lbCoin.text = coin + "";
    }

    public bool CheckEnoughCoin(int price)
    {
        return GameData.instance.Coin >= price;
    }
}
