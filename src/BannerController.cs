/*
 * Sets the scene's SDKManager closeBanner flag while this object exists, then on destruction
 * clears it and closes either the native or the plain banner depending on SDKManager.type.
 */
using UnityEngine;

public class BannerController : MonoBehaviour
{
    private SDKManager sdkManager;

    private void Start()
    {
        sdkManager = FindObjectOfType<SDKManager>();
        sdkManager.closeBanner = true;
        print(SDKManager.GetInstance().closeBanner);
    }

    private void OnDestroy()
    {
        sdkManager.closeBanner = false;

        if (SDKManager.type == "oppo")
        {
            SDKManager.GetInstance().CloseBanner(ADType.BANNER_NATIVE);
        }
        else
        {
            SDKManager.GetInstance().CloseBanner(ADType.BANNER);
        }
    }
}
