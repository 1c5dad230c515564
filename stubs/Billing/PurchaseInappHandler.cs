// Plain stand-in for the in-app billing handler. There is no store here: every purchase answers
// unpaid and the success event is never invoked.
using UnityEngine;
using UnityEngine.Events;

public class PurchaseInappHandler : MonoBehaviour
{
    public static PurchaseInappHandler mInstance;

    void Awake()
    {
        mInstance = this;
    }

    public void PurchaseCharacter(UnityEvent onSuccessEvent, float price)
    {
        Debug.Log("purchase " + price + "$: not paid");
    }
}
