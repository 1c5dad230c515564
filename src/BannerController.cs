using UnityEngine;

/// <summary>
/// Raises the shared close-banner flag while this screen lives and clears it on destroy; the "oppo"
/// type closes the native banner instead.
/// </summary>
public class BannerController : MonoBehaviour
{
    private SDKManager sDKManager;

    private void Start()
    {
        sDKManager = FindObjectOfType<SDKManager>();
        sDKManager.closeBanner = true;
        print(SDKManager.GetInstance().closeBanner);
    }

    private void OnDestroy()
    {
        sDKManager.closeBanner = false;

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
