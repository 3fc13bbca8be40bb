/*
 * Drives a vehicle-selection screen for ten vehicles. One index, currentBus (1 to 10), picks which
 * vehicle model and info panel are shown, and which lock, buy, upgrade and select controls appear.
 * Ownership, upgrades, the player's cash and the chosen vehicle live in PlayerPrefs under keys
 * built from the vehicle number, so BusStatus rereads them each time the index changes. The arrow
 * buttons reset every model to its start point and show the neighbour, and Update then slides it
 * toward MoveTarget. Buying goes through a confirm dialog, and a finished rewarded video adds
 * cash.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarSelectionScript : MonoBehaviour {

	public GameObject levelSelection;
	public GameObject BusSelection;
	public Text cashText;
	public GameObject BuyButton;
	public GameObject Locked;
	/// <summary>
	/// Buy prices for vehicles 2 to 10: vehicle n costs VehiclePrices[n - 2], because vehicle 1 is
	/// never locked; vehicle 5, for example, reads element 3.
	/// </summary>
	public int[]  VehiclePrices;
	public Text VehiclePriceText;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject VideoButton;

	public GameObject[] Vehicles;
	public GameObject[] VehiclesInfo;
	/// <summary>
	/// 1-based number of the vehicle on show; Vehicles, VehiclesInfo, UpgradedSpeed and
	/// UpgradeVehiclePrices are read at currentBus - 1.
	/// </summary>
	int currentBus;
	public  GameObject unlockAll;
	public  GameObject SelectBtn;
	public  int[] UpgradedSpeed;
	/// <summary>
	/// Upgrade cost per vehicle, indexed like UpgradedSpeed, so vehicle 1 uses element 0.
	/// </summary>
	public  int[] UpgradeVehiclePrices;
	public GameObject UpgradeBtn;
	public Text UpgradeText;
	int UpgradeVal;
	public GameObject NotEnoughUpgradeCashDialog;
	public Image loading;

	public  GameObject MoveTarget;
	/// <summary>
	/// Start points, one per vehicle at the same index; ResetAllVehiclesPosition puts Vehicles[j]
	/// back on Positions[j] before a new vehicle slides in.
	/// </summary>
	public  GameObject[] Positions;
	/// <summary>
	/// Set whenever a vehicle is brought on screen; Update clears it once that vehicle reaches
	/// MoveTarget.
	/// </summary>
	private bool CarMoveForward;
	private bool CarMoveBack;
	// Use this for initialization
	void Start () 
	{
		// Starts on vehicle 1, which needs no purchase; BusStatus then sets the lock and upgrade
		// controls to match.
		currentBus = 1;
		print ("Current = " + currentBus);
		unlockAll.SetActive (false);
		// Time.timeScale is global and survives scene loads, so a pause left at 0 elsewhere is
		// cleared here.
		Time.timeScale = 1;
		HideAllVehicles ();
		BusStatus (currentBus);
		Vehicles [0].SetActive(true);
		VehiclesInfo[0].SetActive (true);
		// PlayerPrefs.GetInt returns 0 when UserCash has never been stored, so a new player sees
		// 0.
		cashText.text = " " + (PlayerPrefs.GetInt ("UserCash")); 
		UpgradeText.text = UpgradeVehiclePrices [0] + string.Empty;
		CarMoveForward = true;
	}
	/// <summary>
	/// Marks vehicles 2 to 10 as owned (status 1), then reruns BusStatus so the current vehicle
	/// drops its lock and price at once.
	/// </summary>
	public void UnLockEveryThing()
	{
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Bus3Status", 1);
		PlayerPrefs.SetInt ("Bus4Status", 1);
		PlayerPrefs.SetInt ("Bus5Status", 1);
		PlayerPrefs.SetInt ("Bus6Status", 1);
		PlayerPrefs.SetInt ("Bus7Status", 1);
		PlayerPrefs.SetInt ("Bus8Status", 1);
		PlayerPrefs.SetInt ("Bus9Status", 1);
		PlayerPrefs.SetInt ("Bus10Status", 1);
		BusStatus (currentBus);
		if(unlockAll)
		{
			unlockAll.SetActive (false);
		}
		else
		{
			GameObject.Find ("Unlock").SetActive (false);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame, so the arrows follow currentBus: no left arrow on vehicle 1, no right
		// arrow on vehicle 10, and the video button only while an ad is ready.
		if (currentBus == 1)
		{
			leftButton.SetActive (false);
		}
		else
		{
			leftButton.SetActive (true);
		}

		if (currentBus == 10)
		{
			rightButton.SetActive (false);
		}
		else
		{
			rightButton.SetActive (true);
		}

		if(Advertisement.IsReady())
		{
			VideoButton.SetActive (true);
		}
		else
		{
			VideoButton.SetActive (false);
		}
		if (CarMoveForward)
		{
			// MoveTowards moves at most 40 units per second of frame time and never overshoots the
			// target.
			Vehicles [currentBus - 1].transform.position = Vector3.MoveTowards ( Vehicles [currentBus - 1].transform.position, MoveTarget.transform.position , Time.deltaTime * 40);
			float distance =Vector3.Distance ( Vehicles [currentBus - 1].transform.position, MoveTarget.transform.position);
			// Within one unit the slide ends and the shared wheel-spin flag on WheelRotateScript1
			// is cleared.
			if (distance <= 1)
			{
				WheelRotateScript1.isrotate = false;
				CarMoveForward = false;
			}
		}
	}
	/// <summary>
	/// Shows the vehicle one number lower: with currentBus at n it activates index n - 2, which is
	/// vehicle n - 1, before the counter drops. From 4, for example, it shows index 2 and
	/// currentBus becomes 3.
	/// </summary>
	public void LeftButtonClicked()
	{
		if (currentBus == 1) 
		{
		}
		     else if (currentBus == 2) 
			{
			// Hiding everything first leaves one model and one info panel active, and every model
			// goes back to its start point so the new one slides in from there.
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
				HideAllVehiclesInfo ();
				VehiclesInfo [0].SetActive (true);
				Vehicles [0].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 3) 
			{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
				VehiclesInfo [1].SetActive (true);
				Vehicles [1].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 4) 
			{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
				VehiclesInfo [2].SetActive (true);
				Vehicles [2].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 5) 
			{
				HideAllVehicles ();
				ResetAllVehiclesPosition ();
				HideAllVehiclesInfo ();
				VehiclesInfo [3].SetActive (true);
				Vehicles [3].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 6) 
			{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
				VehiclesInfo [4].SetActive (true);
				Vehicles [4].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 7) 
			{
				HideAllVehicles ();
				ResetAllVehiclesPosition ();
				HideAllVehiclesInfo ();
				VehiclesInfo [5].SetActive (true);
				Vehicles [5].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 8) 
			{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
				VehiclesInfo [6].SetActive (true);
				Vehicles [6].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 9) 
			{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
				VehiclesInfo [7].SetActive (true);
				Vehicles [7].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 
		     else if (currentBus == 10) 
			{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
				VehiclesInfo [8].SetActive (true);
				Vehicles [8].SetActive (true);
				CarMoveForward = true;
				WheelRotateScript1.isrotate = true;
			} 


		// Wraps from 1 to 10; the number changes after the models are swapped, then BusStatus
		// refreshes the controls for the new number.
		if (currentBus == 1)
		{
			currentBus = 10;
		}
		else 
		{
			currentBus--;
		}
		BusStatus (currentBus);
	}
	void HideAllVehicles()
	{
		for (int i = 0; i < Vehicles.Length; i++) 
		{
			Vehicles [i].SetActive (false);
		}
	}
	void HideAllVehiclesInfo()
	{
		for (int i = 0; i < VehiclesInfo.Length; i++) 
		{	
			VehiclesInfo [i].SetActive (false);
		}
	}
	void ResetAllVehiclesPosition()
	{
		// Walks Positions, not Vehicles, so Vehicles needs at least as many entries as Positions.
		for (int j = 0; j < Positions.Length; j++) 
		{
			Vehicles [j].transform.position = Positions[j].transform.position;
		}
	}
	/// <summary>
	/// Mirror of LeftButtonClicked: with currentBus at n it shows index n, which is vehicle n + 1,
	/// then increments; 10 wraps to 1.
	/// </summary>
	public void RightButtonClicked()
	{
		if (currentBus == 1) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [1].SetActive (true);
			Vehicles [1].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;

		}
		else if (currentBus == 2) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [2].SetActive (true);
			Vehicles [2].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 
		else if (currentBus == 3) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [3].SetActive (true);
			Vehicles [3].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 
		else if (currentBus == 4) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [4].SetActive (true);
			Vehicles [4].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 
		else if (currentBus == 5) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [5].SetActive (true);
			Vehicles [5].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 
		else if (currentBus == 6) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [6].SetActive (true);
			Vehicles [6].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 
		else if (currentBus == 7) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [7].SetActive (true);
			Vehicles [7].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 
		else if (currentBus == 8) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [8].SetActive (true);
			Vehicles [8].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 
		else if (currentBus == 9) 
		{
			HideAllVehicles ();
			ResetAllVehiclesPosition ();
			HideAllVehiclesInfo ();
			VehiclesInfo [9].SetActive (true);
			Vehicles [9].SetActive (true);
			CarMoveForward = true;
			WheelRotateScript1.isrotate = true;
		} 


		if (currentBus == 10)
		{
			currentBus = 1;
		}
		else 
		{
			currentBus++;
		}
		BusStatus (currentBus);
	}
	/// <summary>
	/// Reads one vehicle's stored state and sets the controls. A status of 0, which includes a key
	/// never stored, means locked and shows VehiclePrices[busNumber - 2]; 1 means owned. Vehicle 1
	/// skips the status key and is treated as owned.
	/// </summary>
	void BusStatus(int busNumber)
	{
		int vehicleUpgraded = PlayerPrefs.GetInt ("Vehicle" + busNumber + "Upgraded");

		if (busNumber != 1)
		{
			int status = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			print ("Status =" + status);
			if (status == 0) 
			{
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				UpgradeBtn.SetActive (false);
				VehiclePriceText.text = VehiclePrices [busNumber - 2] + " $"; 
				unlockAll.SetActive (true);

			} 
			else if (status == 1) 
			{
				HideLockAndResetPriceAfterInApp ();
				unlockAll.SetActive (false);
				SelectBtn.SetActive (true);
				// Once upgraded, the speed label (first child of the info panel's first child)
				// shows the upgraded speed and the upgrade button stays hidden.
				if (vehicleUpgraded == 1)
				{
					VehiclesInfo [currentBus - 1].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = UpgradedSpeed [currentBus - 1] + " Km/h";
					UpgradeBtn.SetActive (false);
				}
				else
				{
					UpgradeBtn.SetActive (true);
				}
				UpgradeText.text = UpgradeVehiclePrices[busNumber - 1]+ string.Empty;
			}
		}
		else if (busNumber == 1)
		{
			HideLockAndResetPriceAfterInApp ();
			unlockAll.SetActive (false);
			SelectBtn.SetActive (true);
			if (vehicleUpgraded == 1)
			{
				VehiclesInfo [currentBus - 1].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = UpgradedSpeed [currentBus - 1] + " Km/h";
				UpgradeBtn.SetActive (false);
			}
			else
			{
				UpgradeBtn.SetActive (true);
			}
			UpgradeText.text = UpgradeVehiclePrices[busNumber - 1] + string.Empty;
		}
	}
	/// <summary>
	/// Clears the locked marker, buy button and price text shown for an owned vehicle.
	/// </summary>
	void HideLockAndResetPriceAfterInApp()
	{
		if(Locked)
		{
			Locked.SetActive (false);
		}
		else
		{
			GameObject.Find ("locked").SetActive (false);
		}
		if(BuyButton)
		{
			BuyButton.SetActive (false);
		}
		else
		{
			if (BuyButton != null)
				GameObject.Find ("Buy").SetActive (false);
		}
		if(VehiclePriceText)
		{
			VehiclePriceText.text = string.Empty;
		}
		else
		{
			if(VehiclePriceText != null)
				GameObject.Find ("BusPrice").GetComponent<Text>().text = string.Empty;
		}
	}
	/// <summary>
	/// Compares stored cash with the current vehicle's price: if vehicle 3 costs 5000, 6000 cash
	/// opens the confirm dialog while 4000 opens the not-enough-cash dialog. Either way the lock
	/// and arrow controls are hidden behind the dialog.
	/// </summary>
	public void BuyButtonClicked()
	{
		int cash = PlayerPrefs.GetInt ("UserCash");
		if (cash >= VehiclePrices [currentBus - 2])
		{
			BuyDialog.SetActive (true);
			HideLockedButtons ();
		} 
		else 
		{
			NotEnoughCashDialog.SetActive (true);
			HideLockedButtons ();
		}
	}
	void HideLockedButtons()
	{
		BuyButton.SetActive (false);
		Locked.SetActive (false);
		unlockAll.SetActive (false);
		leftButton.SetActive (false);
		rightButton.SetActive (false);
	}
	/// <summary>
	/// Restores the controls HideLockedButtons hid; used when a dialog closes without a purchase.
	/// </summary>
	void ShowLockedButtons()
	{
		BuyButton.SetActive (true);
		Locked.SetActive (true);
		unlockAll.SetActive (true);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
	}
	public void OkButtonNotEnoughCash()
	{
		NotEnoughCashDialog.SetActive (false);
		ShowLockedButtons ();
	}
	public void NoButtonClickedBuyDialog()
	{
		BuyDialog.SetActive (false);
		ShowLockedButtons ();
	}
	/// <summary>
	/// Confirms a purchase: stores status 1 for the current vehicle, subtracts its price from
	/// UserCash and shows the upgrade and select controls. With 6000 cash and a 5000 price, 1000 is
	/// stored and displayed.
	/// </summary>
	public void YesButtonClickedBuyDialog()
	{
		BuyDialog.SetActive (false);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
		UpgradeBtn.SetActive (true);
		SelectBtn.SetActive (true);
		UpgradeText.text = UpgradeVehiclePrices [currentBus - 1] + string.Empty;	
		PlayerPrefs.SetInt ("Bus" +currentBus  +"Status", 1);
		int cash = PlayerPrefs.GetInt ("UserCash");
		cash -= VehiclePrices [currentBus - 2];
		PlayerPrefs.SetInt ("UserCash", cash);
		cashText.text = cash + string.Empty;
		VehiclePriceText.text = string.Empty;
	}
	/// <summary>
	/// For an owned vehicle, stores its number as SelectedBus and swaps this panel for level
	/// selection; a locked vehicle goes to the buy flow instead.
	/// </summary>
	public void SelectButtonClicked()
	{
		int status = PlayerPrefs.GetInt ("Bus" + currentBus +"Status");
		if (status == 1 || currentBus == 1) 
		{
			PlayerPrefs.SetInt ("SelectedBus", currentBus);
			BusSelection.SetActive (false);
			levelSelection.SetActive (true);
		}
		else 
		{
			BuyButtonClicked ();
		}
	}
	/// <summary>
	/// When affordable, deducts UpgradeVehiclePrices[currentBus - 1], shows the upgraded speed and
	/// stores Vehicle{n}Upgraded as 1 so BusStatus keeps the button hidden later; otherwise the
	/// not-enough-cash dialog opens.
	/// </summary>
	public void UpgradeBtnClicked()
	{
		int cash = PlayerPrefs.GetInt ("UserCash");
		if (cash >= UpgradeVehiclePrices[currentBus - 1])
		{
			VehiclesInfo [currentBus - 1].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = UpgradedSpeed[currentBus - 1] + " Km/h";
			UpgradeBtn.SetActive (false);
			cash -= UpgradeVehiclePrices [currentBus - 1];
			PlayerPrefs.SetInt ("UserCash", cash);
			cashText.text = cash + string.Empty;
			PlayerPrefs.SetInt ("Vehicle" +currentBus  + "Upgraded", 1 );
		} 
		else 
		{
			NotEnoughUpgradeCashDialog.SetActive (true);
		}
	}
	/// <summary>
	/// Plays the rewardedVideo placement only when it is ready; HandleShowResult receives the
	/// outcome.
	/// </summary>
	public void VideoButtonClicked()
	{

		if (Advertisement.IsReady("rewardedVideo")) 
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}
	/// <summary>
	/// Only a finished video pays: 500 is added to stored cash and shown, while skipped or failed
	/// videos change nothing.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			int cash = PlayerPrefs.GetInt ("UserCash");
			cash += 500;
			PlayerPrefs.SetInt ("UserCash", cash);
			cashText.text = cash + string.Empty;
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;

		}
	}
}
