using UnityEngine;

/// <summary>
/// Walks a passenger to the object tagged "TargetIn" and removes it when it touches the player.
/// </summary>
public class PassengerMovement : MonoBehaviour {


    public GameObject Target;
    public float speed;

	// Use this for initialization
	void Start () {
        // An object tagged "TargetIn" must exist when this starts, or Update has no target to walk
        // to.
        Target = GameObject.FindGameObjectWithTag("TargetIn");

	}
	
	// Update is called once per frame
	void Update () {
        // speed is a distance per second, scaled by deltaTime so the pace does not depend on the
        // frame rate.
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, speed * Time.deltaTime);
        transform.LookAt(Target.transform);
        GetComponent<Animation>().Play("walk");
	}


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            gameObject.SetActive(false);
            // Assumes every object tagged "Player" carries a PlayerScript.
            col.gameObject.GetComponent<PlayerScript>().backgroundSound.volume = .3f;
        }
    }

}
