using UnityEngine;
using System.Collections;

public class VelocityScript : MonoBehaviour
{
    public GameObject Truck;
	public float WaitTime=1.7f;
	
	void Start()
    {
		StartCoroutine("Trk");
	}

	IEnumerator Trk()
	{

		
		GameObject truck;
		Rigidbody rbody;

		truck=Instantiate(Truck, transform.position, transform.rotation) as GameObject;
		rbody=truck.GetComponent<Rigidbody>();
        rbody.velocity = new Vector3(10, 0, 0);
		yield return new WaitForSeconds(WaitTime);
		Destroy(truck.gameObject);
		StartCoroutine("Trk");// start again
	}
}
