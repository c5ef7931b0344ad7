/*
 * Activates, during Awake, the level object matching the number stored under the PlayerPrefs key
 * level, so it is active before Start methods in the scene run.
 */
using UnityEngine;

public class startlevel : MonoBehaviour {
	public GameObject[] Level;

	// Use this for initialization
	void Start () {
	
	}
	void Awake(){
		print ("level "+PlayerPrefs.GetInt("level"));
		for (int i=0; i<=Level.Length; i++){
			// Levels 1 to 15 map to Level[level - 1], so level 3 turns on Level[2]; any other
			// stored value activates nothing.
			if (PlayerPrefs.GetInt ("level") == 1 || PlayerPrefs.GetInt ("level") == 2 || PlayerPrefs.GetInt ("level") == 3 || PlayerPrefs.GetInt ("level") == 4 || PlayerPrefs.GetInt ("level") == 5 || PlayerPrefs.GetInt ("level") == 6 || PlayerPrefs.GetInt ("level") == 7 || PlayerPrefs.GetInt ("level") == 8 || PlayerPrefs.GetInt ("level") == 9 || PlayerPrefs.GetInt ("level") == 10 || PlayerPrefs.GetInt ("level") == 11 || PlayerPrefs.GetInt ("level") == 12 || PlayerPrefs.GetInt ("level") == 13 || PlayerPrefs.GetInt ("level") == 14 || PlayerPrefs.GetInt ("level") == 15) {
				Level [PlayerPrefs.GetInt ("level")-1].SetActive (true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
