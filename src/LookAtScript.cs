/*
 * Keeps this object facing the selected vehicle; SelectedBus is one-based, so 1 picks Vehicles[0].
 */
using UnityEngine;

public class LookAtScript : MonoBehaviour
{

    public Transform Target;
    public GameplayHandlerScript handler;
    void Start()
    {
        int currentVeh = PlayerPrefs.GetInt("SelectedBus", 1);
        Target = handler.Vehicles[currentVeh - 1].transform;
    }
	// Update is called once per frame
	void Update () {
        transform.LookAt(Target);
	}
}
