using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
    public Transform Target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the target's x and z and yaw but keeps its own height, pitch and roll, like a
        // flat marker on a map.
        transform.position = new Vector3(Target.position.x, transform.position.y, Target.position.z);
        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, Target.eulerAngles.y, transform.eulerAngles.z);
    }
}
