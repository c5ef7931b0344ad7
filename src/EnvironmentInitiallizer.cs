/*
 * On scene load, shows one of two environments by the saved level: odd levels 1 to 15 get
 * Environment1, any other value Environment2.
 */
using UnityEngine;

public class EnvironmentInitiallizer : MonoBehaviour
{
    public GameObject Environment1;
    public GameObject Environment2;


    void Awake()
    {
        // An unset level key reads as 0, which falls to Environment2.
        if (PlayerPrefs.GetInt("level") == 1 || PlayerPrefs.GetInt("level") == 3 || PlayerPrefs.GetInt("level") == 5 || PlayerPrefs.GetInt("level") == 7 || PlayerPrefs.GetInt("level") == 9 || PlayerPrefs.GetInt("level") == 11 || PlayerPrefs.GetInt("level") == 13 || PlayerPrefs.GetInt("level") == 15)
        {
            Environment1.SetActive(true);
            Environment2.SetActive(false);
        }
        else
        {
            Environment2.SetActive(true);
            Environment1.SetActive(false);
        }



    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
