/*
 * Handles the main menu. On start it requests a top banner and an ad through the shared Mediation
 * instance, which must already be assigned by Mediation.Start. The buttons load car selection,
 * open store or policy pages in the browser, or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void Start()
    {
        Mediation.instance.RequestBanner();
        Mediation.instance.ShowAd();
    }

    public void Play()
    {
        SceneManager.LoadScene("PlayerSelection");
    }
    public void MoreFun()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.taxisim");
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://games.example/privacy-policy");
    }
}
