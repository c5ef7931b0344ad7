/*
 * Lets the player page through five vehicles and records which one may be used. Func_Next_Vehicle
 * and Func_Previous_Vehicle move count, show the Vehicle, Tag and Stats entries at that index and
 * hide the other four. When the stored Cash reaches that vehicle's threshold, they write the
 * 1-based choice to GameManager.instance.vehicleSelected. Cash is only compared here, never
 * deducted.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {
	/// <summary>
	/// These are parallel arrays: index i in each belongs to the same vehicle. Each needs at least
	/// five entries, since indices 0 to 4 are used directly.
	/// </summary>
	public GameObject[] Tag,Vehicle,Stats;
	public GameObject AmountNotEnough,vehicleSelectionCamera,RCC_camera;
	public Button btnContinue;
	public Text cash;
	/// <summary>
	/// count is the index of the vehicle on show, 0 to 4 between calls; a single step may pass
	/// through 5 or -1 before being reset.
	/// </summary>
	int count,VehicleBuyed=1;
	public AudioSource buttonSound;
	// Use this for initialization
	void Start () {
		// The first vehicle is free, so it is shown and selected without a cash check; Stats[0] is
		// not activated here and keeps its state from the scene.
		Vehicle [0].SetActive (true);
		Tag [0].SetActive (true);
		// vehicleSelected uses 1 to 5, while count and the array indices use 0 to 4.
		GameManager.instance.vehicleSelected = 1;
	}
	void Awake()
	{
		// Cash is read once, in Awake, so this label does not follow later changes to the stored
		// value.
		cash.text= PlayerPrefs.GetInt ("Cash").ToString();
	}
	public void Func_Next_Vehicle()
	{
		// count moves first and the branches below test the new value, so one press goes from
		// index n to n + 1.
		count++;
		buttonSound.Play ();
		// After the increment, count is 0 only if it was -1 beforehand; this branch then shows and
		// selects vehicle 1.
		if (count == 0) {
			AmountNotEnough.SetActive (false);
			btnContinue.interactable=true;
			btnContinue.GetComponent<Image>().enabled=true;
			GameManager.instance.vehicleSelected = 1;
			Vehicle [0].SetActive (true);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (true);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (true);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);
			count = 0;
		}
		if (count == 1) {
			// Thresholds rise with the index: 2000, 5000, 8000 and 10000 for vehicles 2 to 5. With
			// Cash at 6000, vehicles 2 and 3 can be selected, while 4 and 5 show AmountNotEnough.
			if (PlayerPrefs.GetInt ("Cash") >= 2000) {
				AmountNotEnough.SetActive (false);
				btnContinue.interactable=true;
				btnContinue.GetComponent<Image>().enabled=true;
				GameManager.instance.vehicleSelected = 2;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (true);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (false);
			Tag [1].SetActive (true);
			Tag [2].SetActive (false);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (false);
			Stats [1].SetActive (true);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);

		}
		if (count == 2) {
			if (PlayerPrefs.GetInt ("Cash") >= 5000) {
				AmountNotEnough.SetActive (false);
				btnContinue.interactable=true;
				btnContinue.GetComponent<Image>().enabled=true;
				GameManager.instance.vehicleSelected = 3;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (true);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (false);
			Tag [1].SetActive (false);
			Tag [2].SetActive (true);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (false);
			Stats [1].SetActive (false);
			Stats [2].SetActive (true);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);

		}
		if (count == 3) {
			if (PlayerPrefs.GetInt ("Cash") >= 8000) {
				AmountNotEnough.SetActive (false);
				btnContinue.interactable=true;
				btnContinue.GetComponent<Image>().enabled=true;
				GameManager.instance.vehicleSelected = 4;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (true);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (false);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [3].SetActive (true);
			Tag [4].SetActive (false);
			Stats [0].SetActive (false);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (true);
			Stats [4].SetActive (false);

		}
		if (count == 4) {
			if (PlayerPrefs.GetInt ("Cash") >= 10000) {
				AmountNotEnough.SetActive (false);
				btnContinue.interactable=true;
				btnContinue.GetComponent<Image>().enabled=true;
				GameManager.instance.vehicleSelected = 5;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (true);
			Tag [0].SetActive (false);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [3].SetActive (false);
			Tag [4].SetActive (true);
			Stats [0].SetActive (false);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (true);

		}
		// Stepping past the last vehicle wraps to the first: from index 4, count becomes 5, and
		// this branch shows vehicle 1, selects it and sets count back to 0.
		if (count == 5) {
			AmountNotEnough.SetActive (false);
			btnContinue.interactable=true;
			btnContinue.GetComponent<Image>().enabled=true;
			GameManager.instance.vehicleSelected = 1;
			Vehicle [0].SetActive (true);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (true);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (true);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);
			count = 0;
		}

	}
	/// <summary>
	/// Mirrors Func_Next_Vehicle one step back, with the same thresholds and the same show-one,
	/// hide-the-rest pattern.
	/// </summary>
	public void Func_Previous_Vehicle()
	{
		count--;
		buttonSound.Play ();
		// Stepping back from the first vehicle does not wrap to the last: count goes from 0 to -1,
		// and this branch shows vehicle 1 again and resets count to 0.
		if (count == -1) {
			AmountNotEnough.SetActive (false);
			btnContinue.interactable=true;
			btnContinue.GetComponent<Image>().enabled=true;
			GameManager.instance.vehicleSelected = 1;
			// Only writes a line to the Unity console.
			print ("Count 5");
			Vehicle [0].SetActive (true);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (true);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (true);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);
			count = 0;
		}
		// Cash is checked again on every visit to a paid vehicle, so the result follows the
		// current balance rather than any earlier visit.
		if (count == 1) {
			if (PlayerPrefs.GetInt ("Cash") >= 2000) {
				AmountNotEnough.SetActive (false);
				btnContinue.interactable=true;
				btnContinue.GetComponent<Image>().enabled=true;
				GameManager.instance.vehicleSelected = 2;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (true);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (false);
			Tag [1].SetActive (true);
			Tag [2].SetActive (false);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (false);
			Stats [1].SetActive (true);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);

		}
		if (count == 2) {
			if (PlayerPrefs.GetInt ("Cash") >= 5000) {
				AmountNotEnough.SetActive (false);
				btnContinue.interactable=true;
				btnContinue.GetComponent<Image>().enabled=true;
				GameManager.instance.vehicleSelected = 3;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (true);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (false);
			Tag [1].SetActive (false);
			Tag [2].SetActive (true);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (false);
			Stats [1].SetActive (false);
			Stats [2].SetActive (true);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);

		}
		if (count == 3) {
			if (PlayerPrefs.GetInt ("Cash") >= 8000) {
				AmountNotEnough.SetActive (false);
				btnContinue.GetComponent<Image>().enabled=true;
				btnContinue.interactable=true;
				GameManager.instance.vehicleSelected = 4;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (true);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (false);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [3].SetActive (true);
			Tag [4].SetActive (false);
			Stats [0].SetActive (false);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (true);
			Stats [4].SetActive (false);
		}
		if (count == 4) {
			if (PlayerPrefs.GetInt ("Cash") >= 10000) {
				AmountNotEnough.SetActive (false);
				btnContinue.GetComponent<Image>().enabled=true;
				btnContinue.interactable=true;
				GameManager.instance.vehicleSelected = 5;
			}else {
				AmountNotEnough.SetActive (true);
				btnContinue.GetComponent<Image>().enabled=false;
			}
			Vehicle [0].SetActive (false);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (true);
			Tag [0].SetActive (false);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [4].SetActive (false);
			Tag [3].SetActive (true);
			Stats [0].SetActive (false);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (true);

		}
		// Reached when stepping back from index 1, and also right after the -1 branch, which sets
		// count to 0 above; running both in one call leaves the same state.
		if (count == 0) {
			AmountNotEnough.SetActive (false);
			btnContinue.interactable=true;
			btnContinue.GetComponent<Image>().enabled=true;
			GameManager.instance.vehicleSelected = 1;
			print ("Count 5");
			Vehicle [0].SetActive (true);
			Vehicle [1].SetActive (false);
			Vehicle [2].SetActive (false);
			Vehicle [3].SetActive (false);
			Vehicle [4].SetActive (false);
			Tag [0].SetActive (true);
			Tag [1].SetActive (false);
			Tag [2].SetActive (false);
			Tag [3].SetActive (false);
			Tag [4].SetActive (false);
			Stats [0].SetActive (true);
			Stats [1].SetActive (false);
			Stats [2].SetActive (false);
			Stats [3].SetActive (false);
			Stats [4].SetActive (false);
			count = 0;
		}
	}
}
