/*
 * Builds the gameplay scene in Awake: spawns the environment and the current level's prefab from
 * Resources, moves Player to that level's spawn point, and activates only the selected vehicle,
 * exposing it as activeCar for lastCheckPointScript.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class SceneManagerG : MonoBehaviour {

    public int TestingLevelNo;
	public Transform[] spawnP;
	public GameObject Player;
    public Text levelText;
    public enum Mode
    {
        BuildMode,
        TestMode
    };
    public Mode mode = Mode.BuildMode;
    public GameObject activeCar;
	public GameObject[] Vehicles;

	void Awake () 
	{
        Instantiate (Resources.Load("Env") as GameObject);
		SetLevelAndPlaye ();
	}

	public void SetLevelAndPlaye()
	{
        int level = PlayerPrefs.GetInt("CurrentLevel", 1);
        // TestMode writes TestingLevelNo into the saved CurrentLevel, so that level stays stored
        // after the test.
        if(mode == Mode.TestMode)
        {
            PlayerPrefs.SetInt("CurrentLevel", TestingLevelNo);
            level = PlayerPrefs.GetInt("CurrentLevel", 1);
        }
        // A level past 10 is wrapped to 1 and saved, so after winning level 10 the next load is
        // level 1; prefabs are loaded by the name "level" plus the number, such as level1.
        if (level>10)
        {
            level = 1;
            PlayerPrefs.SetInt("CurrentLevel", level);
        }
        Instantiate (Resources.Load("level" + level) as GameObject);
        levelText.text = "LEVEL " + level;
        Player.transform.rotation = spawnP[level-1].transform.rotation;
        Player.transform.position = spawnP[level-1].transform.position;

        int currentVeh = PlayerPrefs.GetInt("SelectedBus", 1);
        foreach (GameObject veh in Vehicles)
        {
            veh.SetActive(false);
        }
        activeCar = Vehicles[currentVeh - 1];
        activeCar.SetActive(true);
    }
}
