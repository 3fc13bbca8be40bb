using UnityEngine;
using System.Collections;

public class insataniateBallScript1 : MonoBehaviour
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


		GameObject ball;
		Rigidbody rbody;

		ball=Instantiate(BALL, transform.position, transform.rotation) as GameObject;
		rbody=ball.GetComponent<Rigidbody>();
		rbody.AddRelativeForce(Vector3.forward * Force);
		yield return new WaitForSeconds(WaitTime);
		Destroy(ball.gameObject);
		StartCoroutine("BallF");// start again
	}
}
