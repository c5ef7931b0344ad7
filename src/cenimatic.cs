using UnityEngine;

/// <summary>
/// While the main or level menu is open, the RCC camera is put into cinematic mode every frame.
/// </summary>
public class cenimatic : MonoBehaviour {
	public GameObject panelMain,panelLevels;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (panelMain.activeSelf == true || panelLevels.activeSelf == true) {
			GameObject.Find ("RCCCamera").GetComponent<RCC_Camera> ().ChangeCamera (RCC_Camera.CameraMode.CINEMATIC);
		} 
	}
}
