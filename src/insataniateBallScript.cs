/*
 * Repeatedly spawns a BALL copy at this transform, pushes it along its local z by Force, and
 * destroys it after WaitTime before spawning the next.
 */
using UnityEngine;
using System.Collections;

public class insataniateBallScript : MonoBehaviour
{
    public GameObject BALL;
	public int Force=5000000;
	public float WaitTime=1.7f;

    void Start()
    {
		StartCoroutine("BallF");
    }

	IEnumerator BallF()
	{
		GameObject ball=Instantiate(BALL, transform.position, transform.rotation);
		ball.GetComponent<Rigidbody>().AddRelativeForce(0,0,Force);
		yield return new WaitForSeconds(WaitTime);
		Destroy(ball);
		StartCoroutine("BallF");// start again 
	}
}
