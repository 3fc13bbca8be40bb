/*
 * Skips the intro by turning off every animation camera and the skip button, then opens the
 * objective dialog.
 */
using UnityEngine;

public class skipButtonScript : MonoBehaviour
{
    public GameObject[] AnimaionsCameras;
    public GameObject skipButton, objectiveDia;

    public void SkipButton()
    {
        foreach(GameObject cam in AnimaionsCameras)
        {
            cam.SetActive(false);
        }
        skipButton.SetActive(false);
        objectiveDia.SetActive(true);
        
    }
}
