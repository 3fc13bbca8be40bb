/*
 * Handles trigger volumes tagged "complete" or "Fail" when the player enters them. A static
 * Iscompleted flag, shared by every instance, lets only the first hit act until it is reset on
 * enable or on respawn. Completion plays an effect and finishes after two seconds. Failure offers
 * a revive when an ad source is ready and otherwise ends the game. Reviving puts the car back at
 * the last checkpoint.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class CompleteFailScript : MonoBehaviour {
	public static bool Iscompleted = false;
	public GameObject reviveButton;
	private RCC_Camera cam;
	GameplayScript handler;
	GameObject currentCar;
	SceneManagerG Handler;
	/// <summary>
	/// Static, so the revive count carries across instances and scene loads; every third revive
	/// goes through an ad.
	/// </summary>
	private static int respawn;

	private void OnEnable ()
	{
		Iscompleted = false;
	}

	void Start ()
	{
		Handler = FindObjectOfType<SceneManagerG> ();
		currentCar = Handler.activeCar;
		cam = FindObjectOfType<RCC_Camera>();
		handler = FindObjectOfType<GameplayScript>();
	}

	void OnTriggerEnter(Collider othr)
	{
		if (othr.gameObject.tag == "Player")
		{
			if (this.gameObject.tag == "complete" && !Iscompleted) 
			{
				Iscompleted = true;
				cam.playerCar = null;

				Instantiate(Resources.Load("VFX") as GameObject, transform.position, transform.rotation);

				StartCoroutine ("completeCall");
			}
			if (this.gameObject.tag == "Fail" && !Iscompleted) 
			{
				Iscompleted = true;
				cam.playerCar = null;
				FindObjectOfType<GameplayScript> ().HideGameButtons ();
				if (Advertisement.IsReady ()) 
				{
					reviveButton.SetActive (true);
				}
				else if (FindObjectOfType<GoogleMobileAdsDemoScript>().IsRewardedVideoHasBeenLoaded()) 
				{
					reviveButton.SetActive (true);
				} 
				else 
				{
					reviveButton.SetActive (false);
					gameOver ();
				}
			}
		}
	}
	IEnumerator completeCall()
	{
		// Two-second delay before the completion call; afterwards the car's Rigidbody is made
		// kinematic so physics stops moving it.
		yield return new WaitForSeconds (2);
		handler.GameCompleteforAdsCalling ();
		currentCar.GetComponent<Rigidbody> ().isKinematic = true;
	}
	public void gameOver()
	{
		reviveButton.SetActive (false);
		currentCar.GetComponent<Rigidbody> ().isKinematic = false;
		cam.playerCar = null;
		handler.GameFailforAdsCalling ();
	}
	/// <summary>
	/// Freezes the car as kinematic while it moves to the stored checkpoint pose, then kinametic
	/// restores physics one second later.
	/// </summary>
	void reSpawnPosition()
	{
		FindObjectOfType<GameplayScript> ().ShowGameButtons ();
		Iscompleted = false;
		cam.playerCar = currentCar.GetComponent<RCC_CarControllerV3> ();
		currentCar.GetComponent<Rigidbody> ().isKinematic = true;
		reviveButton.SetActive (false);
		currentCar.transform.localPosition = lastCheckPointScript.positionVar;
		currentCar.transform.localRotation = lastCheckPointScript.rotationVar;
		Invoke ("kinametic", 1);
	}
	void kinametic()
	{
		currentCar.GetComponent<Rigidbody> ().isKinematic = false;
	}
	public void VideoButtonClicked()
	{
		// Counts revives: presses 1 and 2 respawn at once, press 3 needs an ad, then presses 4 and
		// 5 are free again.
		respawn++;
		if (respawn % 3 == 0)
		{
			Time.timeScale = 1;
			GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
			if (Advertisement.IsReady ("rewardedVideo")) 
			{
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
			} 
			else if (FindObjectOfType<GoogleMobileAdsDemoScript > ().IsRewardedVideoHasBeenLoaded ())
			{

				reSpawnPosition ();
				FindObjectOfType<GoogleMobileAdsDemoScript > ().ShowRewardedVideo ();
			}
			else if (Advertisement.IsReady ())
			{

				reSpawnPosition ();
				Advertisement.Show ();
			} 
		}
		else
		{
			reSpawnPosition ();
		}
	}
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			reSpawnPosition ();

			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
