using UnityEngine;

public class DumperAreas : MonoBehaviour
{
    public GameObject Parking;
    public GameObject Arrow;
    RaycastHit hit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Casts 20 units straight down from the vehicle; only a surface within that range under it
        // counts as being on the parking spot.
        if(Physics.Raycast(transform.position, -transform.up, out hit, 20f))
        {
            // The IsGameOver check keeps the win message from being sent again on every frame once
            // the vehicle sits on the spot.
            if (hit.collider.gameObject == Parking&& !GameController.IsGameOver)
            {
                GameObject.Find("Main Camera").GetComponent<GameController>().GameOverMessage(1);
            }


        }
        

        Arrow.transform.LookAt(Parking.transform);
    }
}
