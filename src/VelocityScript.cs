/*
 * Every WaitTime seconds it spawns a Truck copy here, sends it along +x at 10 units per second,
 * and destroys it.
 */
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
		GameObject truck=Instantiate(Truck, transform.position, transform.rotation);
		truck.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		yield return new WaitForSeconds(WaitTime);
		Destroy(truck);
		// Each run starts the next one after destroying its truck, so only one truck exists at a
		// time.
		StartCoroutine("Trk");// start again
	}
}
