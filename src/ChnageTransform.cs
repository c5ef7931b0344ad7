/*
 * Each frame, pulls this object's rotation and position toward Target's.
 */
using UnityEngine;


public class ChnageTransform : MonoBehaviour
{

    public GameObject Target;
    public float damping = 10.0f;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Slerp clamps its factor to 1, so damping 10 at timeScale 1 copies Target's rotation
        // outright.
        transform.rotation = Quaternion.Slerp(transform.rotation, Target.transform.rotation, damping * Time.timeScale);
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, 0.25f);

    }
}
