/*
 * Sets up a gameplay scene from PlayerPrefs by activating the selected vehicle and level and
 * pointing the camera at the vehicle. It also runs the pause, restart, home and end-of-level
 * dialogs, which appear two seconds after an interstitial is requested.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameplayHandlerScript : MonoBehaviour {

	public GameObject CompleteDialog;
	public GameObject failDia;
	public GameObject PauseDialog;
	public GameObject[] Vehicles;
	int currentVehicle;
	public GameObject PlayerVehicle;
	public RCC_Camera cam;
	public GameObject[] Levels;
	// Use this for initialization
	void Start () 
	{
		currentVehicle = PlayerPrefs.GetInt ("SelectedBus", 1);
		// SelectedBus is 1-based; bus 1 drives until one is selected.
		PlayerVehicle = Vehicles [currentVehicle - 1];
		PlayerVehicle.SetActive (true);
		cam.playerCar = PlayerVehicle.GetComponent<RCC_CarControllerV3> ();

		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		foreach (GameObject obj in Levels) 
		{
			obj.SetActive (false);
		}
		// CurrentLevel is 1-based, and every level is hidden first so only Levels[currentLevel -
		// 1] stays active.
		Levels [currentLevel - 1].SetActive (true);
	}
	
	public void PauseBtnClicked()
	{
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		else
		{
			FindObjectOfType<AdsCalling>().ShowInterstialAd();
		}
		// Time.timeScale 0 freezes play under the pause dialog; each scene-change button sets it
		// back to 1 because the value survives the load.
		Time.timeScale = 0;
		PauseDialog.SetActive (true);	
	}
	public void ResumeBtnClicked()
	{
		Time.timeScale = 1;
		PauseDialog.SetActive (false);
	}
	public void RestartBtnClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("Gameplay");
	}
	public void NextBtnClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("Gameplay");

	}
	public void HomeBtnClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}
	public void completeAd()
	{
		Invoke ("completeDiaCall" , 2f);
		FindObjectOfType<AdsCalling>().ShowInterstialAd();
	 
	}
	void completeDiaCall()
	{
		// Unlocks the next level only when the highest unlocked one was just finished: with
		// totalLevels 3, finishing level 3 stores 4, while finishing level 2 stores nothing.
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		if (currentLevel == totalLevels)
		{ 	
			totalLevels++;
			PlayerPrefs.SetInt ("totalLevels", totalLevels);
	      }
		CompleteDialog.SetActive (true);
	}
	public void failAd()
	{
		Invoke ("failDiaCall", 2f);
		FindObjectOfType<AdsCalling>().ShowInterstialAd();
	}
	void failDiaCall()
	{
		failDia.SetActive (true);
	}
}
