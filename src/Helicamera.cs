/*
 * Cycles the view through allcameras on request and shows the distance to whatever is hit straight
 * below as whole-number text. It also reveals Help2Object once, when this object first comes
 * within 100 units of Excuvator.
 */
using UnityEngine;
using UnityEngine.UI;
public class Helicamera : MonoBehaviour
{
    public Camera[] allcameras;
    int counter;
    public GameObject Help2Object;
    public GameObject Excuvator;
    bool Firsttime;
    public Text Altitude;
    RaycastHit hit;
    // Start is called before the first frame update
    void Start()
    {
        counter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(transform.position,Excuvator.transform.position) < 100 && !Firsttime)
        {
            Firsttime = true;
            Help2Object.SetActive(true);
        }

        if(Physics.Raycast(transform.position, -transform.up, out hit, Mathf.Infinity))
        {
            // The distance is truncated, so 12.7 shows as "12 ft". When nothing is hit, the last
            // text stays.
            Altitude.text =  (int)hit.distance + " ft" ;
        }


    }

    public void ChangeTheCamera()
    {
        if (!GameController.IsGameOver && !GameController.IsGamePaused)
        {
            // Turns off the current camera and turns on the next, wrapping to 0: with three
            // cameras, counter runs 0, 1, 2, 0. Presses are ignored while the game is over or
            // paused.
            if (counter < allcameras.Length - 1)
            {
                allcameras[counter].enabled = false;
                counter++;
                allcameras[counter].enabled = true;
            }
            else
            {
                allcameras[counter].enabled = false;
                counter = 0;
                allcameras[counter].enabled = true;
            }
        }


    }
}
