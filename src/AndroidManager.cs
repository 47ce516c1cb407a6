using CloudOnce;
using UnityEngine;

/// <summary>
/// Google Play sign-in and the share, rate and more-games links.
/// </summary>
public class AndroidManager : MonoBehaviour
{
    const string urlTienda = "https://play.google.com/store/apps/details?id=com.examplestudio.game";

    public void SignInGooglePlayServices()
    {
        // CloudOnceManager's handlers save the result, which turns the automatic sign-in on or off
        // for the next launch.
        Cloud.SignIn();
    }
    public void ShareApp()
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + urlTienda);
    }
    public void RateApp()
    {
        Application.OpenURL(urlTienda);
    }
    public void OpenGaltanixApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
}
