// A plain stand-in for the game's ad services, which are not rebuilt here: no SDK and no network.
// Each call prints which ad it would show or remove.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void HideBanner()
    {
        Debug.Log("ad: banner hidden");
    }

    public void nativeaddsmall()
    {
        Debug.Log("ad: small native ad");
    }

    public void nativeaddLarge()
    {
        Debug.Log("ad: large native ad");
    }

    public void nativeadddestroy()
    {
        Debug.Log("ad: native ad removed");
    }

    public void ShowInterstitial()
    {
        Debug.Log("ad: interstitial");
    }

    public void ShowAppLovin()
    {
        Debug.Log("ad: AppLovin");
    }

    public void ShowAppLovinStartapp()
    {
        Debug.Log("ad: AppLovin/StartApp");
    }
}
