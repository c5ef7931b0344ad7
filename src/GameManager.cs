/*
 * Keeps a single GameManager, reachable through instance, alive across scene loads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;
    public int level_Selected;
    public int vehicleSelected;
    public int Win;
    public int sound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Awake ()
    {
        sound = 1;
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A later copy destroys itself, so the first instance keeps its values.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
}
