using UnityEngine;

public class WheelRotateScript : MonoBehaviour
{
    public int speed;
    // Update is called once per frame
    void Update ()
    {
        // A speed of 30 holds the object still; values below 30 spin it the other way.
        transform.Rotate(Vector3.forward * Time.deltaTime * (speed - 30));
    }
}
