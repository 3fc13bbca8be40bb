/*
 * Main-menu button handlers: start Unity Ads, open store pages, quit the app, and record the
 * chosen play mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class MainMenuScript : MonoBehaviour {

    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

    public void LikeBtnClicked()
    {
        Application.OpenURL("market://details?id=com.example.extreme.car.stunts");
    }

    public void MoreBtnClicked()
    {
        Application.OpenURL("market://search?q=pub:Example Publisher");
    }

    public void YesBtnClicked()
    {
        Application.Quit();
    }

    /// <summary>
    /// Modes 1 and 2 are only saved here, for other scenes to read.
    /// </summary>
    public void HeightModeBtnClicked()
    {
        PlayerPrefs.SetInt("Mode", 1);
    }

    public void RiverModeBtnClicked()
    {
        PlayerPrefs.SetInt("Mode", 2);
    }
}
