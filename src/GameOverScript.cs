/*
 * Forwards EventCall to the scene's CompleteFailScript game-over path.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {

	public void EventCall()
	{
		FindObjectOfType<CompleteFailScript>().gameOver ();	
	}
}
