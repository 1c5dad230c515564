/*
 * Holds the coin shop items that ButtonAD rewards by index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonCallBack : MonoBehaviour
{
    public ShopCoinItem[] shopCoinItems;
}
