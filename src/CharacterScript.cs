using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterScript : MonoBehaviour
{
    public GameObject TargetOut;
    public GameObject panel_LevelComplete;
    public bool IsWin;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // speed is a distance per second.
        transform.position = Vector3.MoveTowards(transform.position, TargetOut.transform.position, speed * Time.deltaTime);
        transform.LookAt(TargetOut.transform);
        GetComponent<Animation>().Play("walk");

    }
    void OnTriggerEnter(Collider trig)
    {
        // Needs a Rigidbody on one side, and an object named "RCCCanvas" holding GameStates.
        if (trig.gameObject.tag == "Target")
        {
            Debug.Log("Target out trigged");
            panel_LevelComplete.SetActive(true);
            GameObject.Find("RCCCanvas").GetComponent<GameStates>().Func_LevelComplete();
        }
    }
    void End()
    {
        panel_LevelComplete.SetActive(true);
        GameObject.Find("RCCCanvas").GetComponent<GameStates>().Func_LevelComplete();
    }
}
