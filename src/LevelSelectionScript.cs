/*
 * Level-select screen: locks every level past the unlocked count, and when a level is picked it
 * stores it, shows an interstitial and loads Gameplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelSelectionScript : MonoBehaviour {

    public GameObject[] locks ;
    public GameObject Loading;
    // Use this for initialization
    void Start () {
        Time.timeScale = 1f;
        
        int level = PlayerPrefs.GetInt("totalLevels", 1);
        for (int x = 0; x < locks.Length; x++)
        {
            locks[x].SetActive(true);
        }

        // Only the first totalLevels locks are opened, so totalLevels 3 opens levels 1 to 3; the
        // locks.Length bound stops a larger count from running past the array.
        for (int x = 0; x < level && x < locks.Length; x++)
        {
            locks[x].SetActive(false);
        }
        
	}
	
    public void LevelButtonClicked(int level)
    {
        // Buttons pass a zero-based index, so index 0 stores level 1.
        PlayerPrefs.SetInt("CurrentLevel", level+1);
        Invoke("LoadAd", 0.1f);
        Loading.GetComponent<Image>().enabled = true;
    }

    void LoadAd()
    {
        Invoke("LoadLevel", 1.0f);
        FindObjectOfType<AdsCalling>().ShowInterstialAd();
    }
    void LoadLevel()
    {
        Application.LoadLevel("Gameplay");
    }
}
