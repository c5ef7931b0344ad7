/*
 * Runs the player vehicle during a level and keeps the HUD and end panels in step with
 * PlayerPrefs. Trigger and collision callbacks only change state: checkpoint contacts raise count,
 * collisions lower the health bar fill, and destination or temporary parking contacts freeze the
 * car, switch to the wheel camera and start passengers moving. Update reads that state each frame
 * to award distance and score per checkpoint, mark a win in GameManager and fail the level through
 * GameStates on the RCCCanvas object. EnableControls undoes the freeze, either when the car leaves
 * a zone or eight seconds after temporary parking.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayerScript : MonoBehaviour {
	/// <summary>
	/// Update reads CheckPoints at indices 0 to 4. Entries of PassengersIn get PassengerMovement
	/// enabled when the car stops, and entries of PassengersOut get CharacterScript enabled once
	/// isWalk is set.
	/// </summary>
	public GameObject[] CheckPoints, PassengersIn, PassengersOut;
	public GameObject Destination, TemporaryPakring, passengersOut;
	public GameObject DisableControls,lights,lightsButton;
	public Image HealthImage;
	public Text totalCashPause,totalCashComp,totalCashFail,Coins_gameplay,distance_Complete,distance_Pause,distance_Failed,LevelComplete_Score_Text,LevelComplete_HighScore_text,Failed_Score_Text,Failed_HighScore_text,Pause_Score_Text,Pause_HighScore_text;
	/// <summary>
	/// Number of CheckPoint triggers entered this run; only OnTriggerEnter raises it.
	/// </summary>
	int count;
	/// <summary>
	/// Running sum, shown rounded to whole units on the pause, complete and fail panels.
	/// </summary>
	float DistanceTravelled;
	Vector3 LastPosition;
	/// <summary>
	/// Both are set together when the car reaches the Destination trigger and are never cleared
	/// here, so their Update effects repeat every frame afterwards.
	/// </summary>
	public bool isWalk,IsWin;
	public AudioSource  backgroundSound ;
	int nextCheckPoint =1;
	float speed=0.2f;
	Animation anim;
	// Use this for initialization
	void Start () {
		// The lights object and its toggle button appear only for levels 2, 3, 5, 6, 8, 10, 11,
		// 12, 14 and 15; for other levels they stay as placed in the scene.
		if (PlayerPrefs.GetInt ("level") == 2 || PlayerPrefs.GetInt ("level") == 3 || PlayerPrefs.GetInt ("level") == 5|| PlayerPrefs.GetInt ("level") == 6 || PlayerPrefs.GetInt ("level") == 8|| PlayerPrefs.GetInt ("level") == 10|| PlayerPrefs.GetInt ("level") == 11 || PlayerPrefs.GetInt ("level") == 12|| PlayerPrefs.GetInt ("level") == 14|| PlayerPrefs.GetInt ("level") == 15) {
			lights.SetActive (true);
			lightsButton.SetActive (true);
		}
		anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		// Cash and HighScore are copied to every panel each frame, so values changed elsewhere
		// show up without any other call.
		Coins_gameplay.text = PlayerPrefs.GetInt("Cash").ToString();
		totalCashComp.text =  PlayerPrefs.GetInt ("Cash").ToString();
		totalCashFail.text = PlayerPrefs.GetInt ("Cash").ToString();
		totalCashPause.text = PlayerPrefs.GetInt ("Cash").ToString();
		Failed_HighScore_text.text =  PlayerPrefs.GetInt ("HighScore").ToString();
		LevelComplete_HighScore_text.text =  PlayerPrefs.GetInt ("HighScore").ToString();
		Pause_HighScore_text.text =  PlayerPrefs.GetInt ("HighScore").ToString();
		if (isWalk) {
			passengersOut.SetActive (true);
			for (int i = 0; i < PassengersOut.Length; i++) {
				PassengersOut [i].GetComponent<CharacterScript> ().enabled = true;
			}
		}
		if (IsWin) {
			GameManager.instance.Win = 1;
		}

		// The activeSelf check keeps Func_LevelFail from being called again on later frames once
		// the fail panel is showing.
		if (HealthImage.fillAmount <= 0 && GameObject.Find ("RCCCanvas").GetComponent<GameStates> ().panel_LevelFail.activeSelf == false) {
			GameObject.Find ("RCCCanvas").GetComponent<GameStates> ().Func_LevelFail ();
		}
		// count is raised by OnTriggerEnter. nextCheckPoint is the touch the next block waits for,
		// so each block runs once per checkpoint. Each block turns on the next checkpoint and adds
		// the straight-line distance to it, not the distance driven.
		if (count == 1 && nextCheckPoint == 1) {
			CheckPoints [0].SetActive (true);
			DistanceTravelled +=  Vector3.Distance(gameObject.transform.position, CheckPoints[0].transform.position);
			distance_Pause.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Complete.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Failed.text = "" + Mathf.RoundToInt (DistanceTravelled);
			// Score is set rather than added at the first checkpoint, so each run starts from 35.
			// The next four checkpoints add 38, 45, 50 and 55, giving 73, 118, 168 and 223 after
			// the fifth.
			PlayerPrefs.SetInt("Score", 35);
			// HighScore keeps the best Score reached; each checkpoint raises it when beaten.
			PlayerPrefs.SetInt("HighScore", Mathf.Max(PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("Score")));
			Failed_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			LevelComplete_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			Pause_Score_Text.text = PlayerPrefs.GetInt("Score").ToString();
			nextCheckPoint++;
		}
		if (count == 2 && nextCheckPoint == 2) {
			CheckPoints [1].SetActive (true);
			DistanceTravelled +=  Vector3.Distance(gameObject.transform.position, CheckPoints[1].transform.position);
			distance_Pause.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Complete.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Failed.text = "" + Mathf.RoundToInt (DistanceTravelled);
			PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score")+38);
			PlayerPrefs.SetInt("HighScore", Mathf.Max(PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("Score")));
			Failed_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			LevelComplete_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			Pause_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			nextCheckPoint++;
		}
		if (count == 3 && nextCheckPoint == 3) {
			CheckPoints [2].SetActive (true);
			DistanceTravelled +=  Vector3.Distance(gameObject.transform.position, CheckPoints[2].transform.position);
			distance_Pause.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Complete.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Failed.text = "" + Mathf.RoundToInt (DistanceTravelled);
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score")+45);
			PlayerPrefs.SetInt("HighScore", Mathf.Max(PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("Score")));
			Failed_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			LevelComplete_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			Pause_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			nextCheckPoint++;
		}
		if (count == 4 && nextCheckPoint == 4) {
			CheckPoints [3].SetActive (true);
			DistanceTravelled +=  Vector3.Distance(gameObject.transform.position, CheckPoints[3].transform.position);
			distance_Pause.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Complete.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Failed.text = "" + Mathf.RoundToInt (DistanceTravelled);
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score")+50);
			PlayerPrefs.SetInt("HighScore", Mathf.Max(PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("Score")));
			Failed_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			LevelComplete_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			Pause_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			nextCheckPoint++;
		}
		// After this block nextCheckPoint is 6, which no block matches, so further CheckPoint
		// contacts add nothing.
		if (count == 5 && nextCheckPoint == 5) {
			CheckPoints [4].SetActive (true);
			DistanceTravelled +=  Vector3.Distance(gameObject.transform.position, CheckPoints[4].transform.position);
			distance_Pause.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Complete.text = "" + Mathf.RoundToInt (DistanceTravelled);
			distance_Failed.text = "" + Mathf.RoundToInt (DistanceTravelled);
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score")+55);
			PlayerPrefs.SetInt("HighScore", Mathf.Max(PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("Score")));
			Failed_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			LevelComplete_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			Pause_Score_Text.text =PlayerPrefs.GetInt("Score").ToString();
			nextCheckPoint++;
		}
	}
	/// <summary>
	/// Undoes the freeze: hides the DisableControls overlay, clears all Rigidbody constraints, lets
	/// the GameStates timer run again and returns the camera to TPS. It is reached by the Invoke
	/// from a TempPark contact and when the car leaves a Destination or TempPark trigger.
	/// </summary>
	void EnableControls()
	{
		DisableControls.SetActive(false);
		GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
		GameObject.Find("RCCCanvas").GetComponent<GameStates>().timeIsStop=false;
		GameObject.Find ("RCCCamera").GetComponent<RCC_Camera> ().ChangeCamera (RCC_Camera.CameraMode.TPS);
	}
	/// <summary>
	/// Stops the car for a temporary parking stop: zeroes its speed, freezes position and rotation,
	/// and plays the wheel camera animation. It plays cameraRotation for levels 1, 2, 3, 4, 7, 8,
	/// 9, 10 and 11 and cameraRotationRight otherwise. Passengers then start moving, and
	/// TemporaryPakring is hidden and Destination shown, which makes the destination the next
	/// trigger to reach.
	/// </summary>
	void disableControls()
	{	
		DisableControls.SetActive(true);
		GetComponent<RCC_CarControllerV3>().speed=0;
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition |RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezeRotationY| RigidbodyConstraints.FreezeRotationZ;
		gameObject.transform.Find ("Wheel Camera").GetComponent<Animator> ().enabled = true;
		if (PlayerPrefs.GetInt ("level") == 1 ||PlayerPrefs.GetInt ("level") == 3 ||PlayerPrefs.GetInt ("level") == 2||PlayerPrefs.GetInt ("level") == 4||PlayerPrefs.GetInt ("level") == 7||PlayerPrefs.GetInt ("level") == 8||PlayerPrefs.GetInt ("level") == 9||PlayerPrefs.GetInt ("level") == 10||PlayerPrefs.GetInt ("level") == 11) {
			gameObject.transform.Find ("Wheel Camera").GetComponent<Animator> ().Play ("cameraRotation");
		} else {
			gameObject.transform.Find ("Wheel Camera").GetComponent<Animator> ().Play ("cameraRotationRight");
		}
		GameObject.Find ("RCCCamera").GetComponent<RCC_Camera> ().ChangeCamera (RCC_Camera.CameraMode.WHEEL);
		for (int i = 0; i < PassengersIn.Length; i++) {
			PassengersIn [i].GetComponent<PassengerMovement> ().enabled = true;
		}
		TemporaryPakring.SetActive (false);
		Destination.SetActive (true);
	}
	/// <summary>
	/// Each tag is tested on its own, and a collider with none of these tags is ignored.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{	
		
		// Deactivating the touched checkpoint stops it from raising count a second time.
		if (col.gameObject.tag == "CheckPoint") {
			count++;
			col.gameObject.SetActive (false);
		}
		// The arrival stop repeats most of disableControls, but it always plays cameraRotation,
		// leaves the DisableControls overlay off and hides Destination instead of showing it.
		if (col.gameObject.tag == "Destination") {
			col.gameObject.GetComponent<bl_MiniMapItem> ().HideItem ();
			isWalk = true;
			IsWin =true;
			GetComponent<RCC_CarControllerV3>().speed=0;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition |RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezeRotationY| RigidbodyConstraints.FreezeRotationZ;
			gameObject.transform.Find ("Wheel Camera").GetComponent<Animator> ().enabled = true;
			gameObject.transform.Find ("Wheel Camera").GetComponent<Animator> ().Play ("cameraRotation");
			GameObject.Find ("RCCCamera").GetComponent<RCC_Camera> ().ChangeCamera (RCC_Camera.CameraMode.WHEEL);
			for (int i = 0; i < PassengersIn.Length; i++) {
				PassengersIn [i].GetComponent<PassengerMovement> ().enabled = true;
			}
			Destination.SetActive (false);
		}
		if (col.gameObject.tag == "TempPark") {
			col.gameObject.GetComponent<bl_MiniMapItem> ().HideItem ();
			// The timer is stopped and the music muted before the car is frozen. After eight
			// seconds EnableControls restores movement; it does not touch the background volume.
			GameObject.Find ("RCCCanvas").GetComponent<GameStates> ().timeIsStop = true;
			backgroundSound.volume = 0;
			disableControls ();
			Invoke("EnableControls",8);
		}
		// Water fails the level at once, without the fail-panel check that Update uses.
		if (col.gameObject.tag == "Water") {
			GameObject.Find ("RCCCanvas").GetComponent<GameStates> ().Func_LevelFail ();
		}

	}
	/// <summary>
	/// Leaving either zone restores control at once; after a TempPark stop, the pending
	/// eight-second Invoke still runs EnableControls again later.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Destination") {
			EnableControls ();
		}
		if (col.gameObject.tag == "TempPark") {
			EnableControls ();
		}
	}
	/// <summary>
	/// Traffic hits cost twice as much health fill as hurdle hits. Unity keeps fillAmount between 0
	/// and 1, and Update fails the level once it reaches 0.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag=="Hurdle"){
			HealthImage.fillAmount -= 0.1f;
		}
		if (col.gameObject.tag=="Traffic"){
			HealthImage.fillAmount -= 0.2f;
		}
	}
}
