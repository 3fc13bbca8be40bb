using UnityEngine;

public class WheelRotateScript1 : MonoBehaviour {

    public static bool isrotate;
    int speed = 50;

	// Use this for initialization
	void Start () {
        isrotate = false;
	}
	
	// Update is called once per frame
	void Update () {

        
		// Spins 360 degrees per second backwards around local x, but only while the shared flag is
		// set.
		if(isrotate)
        transform.Rotate(new Vector3(-360 * Time.deltaTime, 0, 0));
	}
}
