// Plain stand-in for the ad SDK that the game's scripts call. There is no ad network here: each
// request is printed. With m_SDKType other than AD, ButtonAD grants its rewards at once.
using UnityEngine;

public enum ADType
{
    BANNER,
    BANNER_NATIVE
}

public enum SDKType
{
    TEST,
    AD
}

public class IronSourcePlacement
{
}

public class IronSourceError
{
}

public class SDKManager : MonoBehaviour
{
    private static SDKManager mInstance;
    public static string type = string.Empty;
    public bool closeBanner;
    public SDKType m_SDKType;

    public static SDKManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = FindObjectOfType<SDKManager>();
        }
        return mInstance;
    }

    public void CloseBanner(ADType adType)
    {
        Debug.Log("ad: close " + adType);
    }

    public void AdShowRequest_Unity(int adType, int index, string data)
    {
        Debug.Log("ad: show " + adType + " " + index + " " + data);
    }

    public void Quit_UnityByType()
    {
        Application.Quit();
    }
}
