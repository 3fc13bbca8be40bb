/*
 * Runs one level's countdown and its end-of-level flow. OnEnable picks a time limit from levelTime
 * by CurrentLevel, and Update counts it down only after okBtnClicked sets isGameStarted; hitting
 * zero starts the fail sequence. GameFailforAdsCalling and GameCompleteforAdsCalling share one
 * timed chain: a result banner at once, a please-wait image after one second, then an interstitial
 * and the result dialog after two. ShowGameComplete pays 1000 cash per level number, advances
 * CurrentLevel and may unlock the next level, and a finished rewarded video pays double that
 * level's reward.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class GameplayScript : MonoBehaviour
{
    public int[] levelTime;
    public GameObject[] GameButtons;
    /// <summary>
    /// Static so other scripts can read them, and reset in OnEnable so values from an earlier load
    /// of the scene do not leak into this one.
    /// </summary>
    public static bool isGameStarted, isGameComplete = false;
    public Text TimeText;
    public GameObject plzwait;
    private float currentTime;
    public GameObject doubleUp;
    public Text rewardText;
    public GameObject StartCameras;
    public GameObject objectiveDia;
    public GameObject GameCompleteDialog, GameFailDialog, pauseDia;

    private void OnEnable()
    {
        int level = PlayerPrefs.GetInt("CurrentLevel", 1);
        // Levels above 10 fall back to level 1's time; otherwise CurrentLevel 3 reads
        // levelTime[2].
        if (level > 10)
        {
            level = 1;
        }
        currentTime = levelTime[level - 1];
        isGameStarted = false;
        isGameComplete = false;

    }
    void Start()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestRewardBasedVideo();
        WheelRotateScript1.isrotate = true;
        // Buttons stay hidden until okBtnClicked calls ShowGameButtons.
        HideGameButtons();
    }

    public void HideGameButtons()
    {
        foreach(GameObject button in GameButtons)
        {
            button.SetActive(false);
        }
    }

    public void ShowGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The timer only runs once isGameStarted is set; when it reaches zero the fail branch
        // fires a single time, because isGameComplete is set right after and a level already
        // completed also blocks it.
        if (isGameStarted && currentTime > 0)
        {
            currentTime -= Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
        }
        else if (isGameStarted && !isGameComplete && currentTime <= 0)
        {
            GameFailforAdsCalling();
            isGameComplete = true;
        }
    }
    public void PauseBtnClicked()
    {
        HideGameButtons();
        // Pausing shows a Unity ad if one is ready and otherwise the AdsCalling interstitial, then
        // freezes play with timeScale 0.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else {
            FindObjectOfType<AdsCalling>().ShowInterstialAd();
        }
        Time.timeScale = 0f;
        pauseDia.SetActive(true);
    }

    public void resumeBtnClicked()
    {
        Time.timeScale = 1f;
        ShowGameButtons();
        pauseDia.SetActive(false);
    }
    public void okBtnClicked()
    {
       
        Time.timeScale = 1f;
        objectiveDia.SetActive(false);
        // Until this runs, Update's timer and fail check stay idle.
        isGameStarted = true;
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        
    }
    /// <summary>
    /// Restart and Next both reload Gameplay and differ only through CurrentLevel: after a win
    /// ShowGameComplete has already advanced it, so the reload starts the next level, and after a
    /// fail it replays the same one.
    /// </summary>
    public void RestartBtnClicked()
    {
        // timeScale is global and survives scene loads, so it is reset here in case pause set it
        // to 0.
        Time.timeScale = 1f;
        Application.LoadLevel("Gameplay");
    }

    public void NextBtnClicked()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("Gameplay");
    }

    public void HomeBtnClicked()
    {
        Time.timeScale = 1f;
        FindObjectOfType<AdsCalling>().ShowInterstialAd();
        Application.LoadLevel("MainMenu");
    }

    void ShowGameOver()
    {
        GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
        isGameComplete = true;
        GameFailDialog.SetActive(true);
    }

    void ShowGameComplete()
    {
        GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        // totalLevels counts unlocked levels and only grows when the level just won is the highest
        // unlocked one; with totalLevels 3 and CurrentLevel 3 it becomes 4, while replaying level
        // 2 unlocks nothing.
        int level = PlayerPrefs.GetInt("totalLevels", 1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        if(currentLevel == level)
        {
            level++;
            PlayerPrefs.SetInt("totalLevels", level);
        }
        isGameComplete = true;
        // Pays 1000 per level number, so level 4 pays 4000, and shows that same amount.
        AddCash(currentLevel * 1000);
        rewardText.text = (currentLevel * 1000).ToString();
        // Level 10 becomes 11 here, which OnEnable and SceneManagerG wrap back to 1.
        currentLevel++;
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        // The double-up offer only appears when a Unity ad is ready.
        if (Advertisement.IsReady())
        {
            doubleUp.SetActive(true);
        }
        else
        {
            doubleUp.SetActive(false);
        }
        
        GameCompleteDialog.SetActive(true);

    }

    public void GameFailforAdsCalling()
    {
        GameObject.Find("failImg").transform.GetComponent<Image>().enabled = true;
        HideGameButtons();
        // Invoke calls these methods by name, so renaming any of them breaks the chain without a
        // compile error; the ad and the result dialog share the same 2 s mark.
        Invoke("PleaseWaitImage", 1f);
        Invoke("AdsCalling", 2f);
        Invoke("ShowGameOver", 2f);
    }
    public void GameCompleteforAdsCalling()
    {
        GameObject.Find("completeImg").transform.GetComponent<Image>().enabled = true;
        HideGameButtons();
        Invoke("PleaseWaitImage", 1f);
        Invoke("AdsCalling", 2f);
        Invoke("ShowGameComplete", 2f);
        
    }

   public void PleaseWaitImage()
    {
        // Hides whichever result banner is showing; both failImg and completeImg must exist in the
        // scene, since each Find result is dereferenced.
        if (GameObject.Find("failImg").transform.GetComponent<Image>().enabled)
        {
            GameObject.Find("failImg").transform.GetComponent<Image>().enabled = false;
        }
        if (GameObject.Find("completeImg").transform.GetComponent<Image>().enabled)
        {
            GameObject.Find("completeImg").transform.GetComponent<Image>().enabled = false;
        }
        plzwait.SetActive(true);
    }

    void AdsCalling()
    {
        plzwait.SetActive(false);
        FindObjectOfType<AdsCalling>().ShowInterstialAd();
    }

    void AddCash(int cashWin)
    {
        // A missing UserCash key reads as 0.
        int cash = PlayerPrefs.GetInt("UserCash");
        cash += cashWin;
        PlayerPrefs.SetInt("UserCash", cash);
    }

    string ToMinuteSeconds(float time)
    {
        // Truncates to whole seconds and pads the seconds: 125.7 gives 2 minutes and 5 seconds,
        // shown as "2 : 05".
        int minute = (int)time / 60;
        int seconds = (int)time % 60;

        if (seconds < 10)
        {
            return minute + " : 0" + seconds;
        }

        return minute + " : " + seconds;

    }


    public void VideoButtonClicked()
    {
        Time.timeScale = 1f;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // CurrentLevel was already advanced by ShowGameComplete, so subtracting one
                // recovers the level just won: finishing level 3 leaves 4, giving 3 * 1000 * 2 =
                // 6000 on top of the 3000 already paid.
                int level = PlayerPrefs.GetInt("CurrentLevel", 1);
                level--;
                int reward = (level) * 1000 * 2;
                AddCash(reward);
                rewardText.text = reward.ToString();
                
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }



}
