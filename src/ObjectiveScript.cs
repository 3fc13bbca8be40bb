/*
 * Closes this intro object, hides the skip button and opens the objective dialog.
 */
using UnityEngine;

public class ObjectiveScript : MonoBehaviour
{
    public GameObject SkipButtton;
    public GameObject ObjectiveDia;
    public void EventCall()
    {
        SkipButtton.SetActive(false);
        ObjectiveDia.SetActive(true);
        gameObject.SetActive(false);
    }
}
