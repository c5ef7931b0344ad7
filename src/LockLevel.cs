/*
 * Activates the child whose index equals GameManager.instance.level_Selected, for values 1 to 5
 * only. For 3 that is the fourth child, and other values, including 0, activate nothing.
 */
using UnityEngine;


public class LockLevel : MonoBehaviour {





	void Awake()
	{
		LoadLevel ();
	}

	void LoadLevel()
	{
		switch (GameManager.instance.level_Selected) {

		case 1:

			transform.GetChild (GameManager.instance.level_Selected).gameObject.SetActive(true);

			break;
		case 2:

			transform.GetChild (GameManager.instance.level_Selected).gameObject.SetActive(true);

			break;
		case 3:

			transform.GetChild (GameManager.instance.level_Selected).gameObject.SetActive(true);

			break;
		case 4:

			transform.GetChild (GameManager.instance.level_Selected).gameObject.SetActive(true);

			break;
		case 5:

			transform.GetChild (GameManager.instance.level_Selected).gameObject.SetActive(true);
			
			break;
		}

	}



}
