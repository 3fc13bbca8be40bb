/*
 * Checkpoint trigger: when the Player enters, it plays a sound, saves the active car's local
 * position and rotation in shared static fields, hides its own first child, and enables the next
 * checkpoint.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class lastCheckPointScript : MonoBehaviour
{
	public GameObject NextChk;
	public static Vector3 positionVar;
	public static Quaternion rotationVar;

	GameObject currentCar;
	SceneManagerG Handler;

	void Start () {

		Handler = FindObjectOfType<SceneManagerG>();
		// activeCar is set by now, because SceneManagerG fills it in Awake, which runs before
		// Start.
		currentCar = Handler.activeCar;
	}

	void OnTriggerEnter(Collider othr)
	{
		if (othr.gameObject.tag == "Player") 
		{
			GetComponent<AudioSource> ().Play ();
			positionVar = currentCar.transform.localPosition;
			rotationVar = currentCar.transform.localRotation; 
			transform.GetChild (0).gameObject.SetActive (false);
			NextChk.SetActive (true);

		}
	}
}
