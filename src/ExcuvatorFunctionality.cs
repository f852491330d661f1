/*
 * Runs a parked excavator's dig-and-dump loop. When the downward ray hits the parking box,
 * ParkedTheVehicle snaps the vehicle in place, shows its controls and the animation camera, and
 * starts a chain of timed coroutines. VehicleHandle digs, ReadyToAgainPress lowers the outside
 * heap and swaps the buttons, FallDownAnimation dumps, FallAndComeBack raises the inside heap, and
 * ResetandDigAgain re-arms digging and counts a round. The flags IsnotReady, IsreadyTomove,
 * IsreadytoLeft and ParticleActivated, set and cleared by those steps, decide which press is
 * accepted. Update turns the body while those flags are set and ends the task once rounds reaches
 * TotalTimes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExcuvatorFunctionality : MonoBehaviour
{
    RaycastHit hit;
    public GameObject ExcuvatorParking;
    public GameObject ExcuvatorPosition;
    public GameObject Handlebutton;
    public int TotalTimes;
    public GameObject ExcuvatorBody;
    int rounds;
    public bool IsnotReady;
    public bool IsreadyTomove;
    public bool IsreadytoLeft;
    bool parked;

    public GameObject ExcuvatorControls;
    public GameObject[] Controls;

    public Transform HeapInside;
    public Transform HeapLeftSide;
    public Transform SandInHand;
    public Transform DustParticle;

    float ScaleOutSideHeap;
    float ScaleInsideTractorHeap;
    bool ParticleActivated;
    bool IsFinished;
    public bool IsforGameOver;
    public bool IsforShiftcontrol;

    public GameObject AnimationCamera;

    public float size;
    public Vector3 cameraOffset = new Vector3(0, 1f, 0);

    public GameObject NextControlGiven;


    public GameObject Arrow;

    // Start is called before the first frame update
    void Start()
    {
        // Controls has two slots, filled in child order from ExcuvatorControls. Slot 0 is the
        // button enabled for digging and slot 1 the one enabled after a dig, so the children must
        // be ordered to match.
        Controls = new GameObject[2];


        rounds = 0;
        IsnotReady = true;
        IsreadyTomove = false;
        parked = false;

        for (int i = 0; i < ExcuvatorControls.transform.childCount; i++)
        {
            if (ExcuvatorControls.transform.GetChild(i).GetComponent<Button>().GetType() == typeof(Button))
            {
                Controls[i] = ExcuvatorControls.transform.GetChild(i).gameObject;
            }
        }

        // The controls stay hidden until ParkedTheVehicle shows them.
        ExcuvatorControls.SetActive(false);


        // Starting heap heights are kept as floats and then changed in fixed steps. With an
        // outside height of 10 and TotalTimes 3, three digs leave 10 - 3*3 = 1, and three dumps
        // raise the inside heap by 2*3 = 6.
        ScaleOutSideHeap = HeapLeftSide.transform.localScale.y;
        ScaleInsideTractorHeap = HeapInside.transform.localScale.y;
        ParticleActivated = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Only a BoxCollider hit is checked against ExcuvatorParking, and parked makes parking run
        // once even while the vehicle stays over it.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 20f))
        {
            if (hit.collider.GetType() == typeof(BoxCollider))
            {
                if (hit.collider.gameObject == ExcuvatorParking && !parked)
                {
                    ParkedTheVehicle();
                    parked = true;
                }
            }


        }
        if (IsreadyTomove)
        {
            // Slerp by Time.deltaTime * 2 covers a share of the remaining angle each frame (about
            // 3% at 60 fps), so the body eases toward yaw 90 and only nears it. IsreadyTomove is
            // set after parking and after each reset, and CompleteRight clears it 2 s later.
            ExcuvatorBody.transform.rotation = Quaternion.Slerp(ExcuvatorBody.transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 2);
        }

        if (IsreadytoLeft)
        {
            // After a dig the body eases back to yaw 0 until CompleteFirst clears IsreadytoLeft 2
            // s later.
            ExcuvatorBody.transform.rotation = Quaternion.Slerp(ExcuvatorBody.transform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 2);
        }


        // Check if task is completed

        if (rounds == TotalTimes)
        {
            // IsFinished makes the finish step run once after rounds reaches TotalTimes; without it
            // GameOverMessage and StartSteer would fire every frame.
            if (!IsFinished)
            {
                if (IsforGameOver)
                {
                    GameObject.Find("Main Camera").GetComponent<GameController>().GameOverMessage(1);
                }

                // For shift control the animation camera is turned off, steering goes back through
                // GameController.StartSteer, and both excavator buttons are hidden.
                if (IsforShiftcontrol)
                {
                    AnimationCamera.SetActive(false);
                    GameObject.Find("Main Camera").GetComponent<GameController>().StartSteer();


                    foreach (var item in Controls)
                    {
                        item.SetActive(false);
                    }

                }
            }

            // This is set even when neither IsforGameOver nor IsforShiftcontrol is on.
            IsFinished = true;
        }


        // set Animation camera Position

        AnimationCamera.transform.position = transform.position + (-Camera.main.transform.forward * size) + (cameraOffset);



        Arrow.transform.LookAt(ExcuvatorParking.transform);




    }

    void ParkedTheVehicle()
    {
        // A kinematic Rigidbody is not moved by physics, so the snap to ExcuvatorPosition holds
        // while the animations play.
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = ExcuvatorPosition.transform.position;
        transform.rotation = ExcuvatorPosition.transform.rotation;

        Handlebutton.gameObject.SetActive(false);
        AnimationCamera.SetActive(true);

        // This is also set here so the camera is placed in the frame it turns on. It sits size
        // units back along the main camera's forward, plus cameraOffset: size 5 with the default
        // offset puts it 5 units behind and 1 above.
        AnimationCamera.transform.position = transform.position + (-Camera.main.transform.forward * size) + (cameraOffset);


        // CompleteRight clears IsnotReady after 2 s, and that is the first moment VehicleHandle
        // accepts a press.
        StartCoroutine(CompleteRight());

        ExcuvatorControls.SetActive(true);

        IsreadyTomove = true;

    }
    public void VehicleHandle()
    {
        // Digging needs rounds left (finished rounds below TotalTimes) and IsnotReady false; setting
        // IsnotReady true then blocks a second press until CompleteRight runs again.
        if (!(rounds >= TotalTimes) && !IsnotReady)
        {

            transform.GetComponent<Animation>().Play("Dig");
            StartCoroutine(ReadyToAgainPress());
            IsnotReady = true;
        }
    }

    public void FallDownAnimation()
    {
        // Dumping is refused while the body is still turning back or while a dump is under way.
        // ParticleActivated stays true until ResetandDigAgain clears it.
        if (IsreadytoLeft == false && ParticleActivated == false)
        {
            transform.GetComponent<Animation>().Play("Fall");
            StartCoroutine(FallAndComeBack());
            ParticleActivated = true;
        }
    }

    IEnumerator ReadyToAgainPress()
    {
        // This waits for the Dig clip's length, so the heap and buttons change when the dig motion
        // ends.
        yield return new WaitForSeconds(transform.GetComponent<Animation>()["Dig"].clip.length);
        IsreadytoLeft = true;
        Controls[0].transform.GetComponent<Button>().interactable = false;
        Controls[1].transform.GetComponent<Button>().interactable = true;

        ScaleOutSideHeap -= 3;
        HeapLeftSide.transform.localScale = new Vector3(HeapLeftSide.transform.localScale.x, ScaleOutSideHeap, HeapLeftSide.transform.localScale.z);

        SandInHand.gameObject.SetActive(true);
        StartCoroutine(CompleteFirst());
    }

    IEnumerator CompleteRight()
    {
        yield return new WaitForSeconds(2f);
        IsreadyTomove = false;
        IsnotReady = false;
    }

    IEnumerator CompleteFirst()
    {
        yield return new WaitForSeconds(2f);
        IsreadytoLeft = false;

    }

    IEnumerator FallAndComeBack()
    {
        // This waits for the Fall clip's length before showing dust, hiding the sand in the bucket
        // and raising the inside heap.
        yield return new WaitForSeconds(transform.GetComponent<Animation>()["Fall"].clip.length);
        DustParticle.gameObject.SetActive(true);
        SandInHand.gameObject.SetActive(false);

        ScaleInsideTractorHeap += 2;
        HeapInside.transform.localScale = new Vector3(HeapInside.transform.localScale.x, ScaleInsideTractorHeap, HeapInside.transform.localScale.z);

        StartCoroutine(ResetandDigAgain());
    }

    IEnumerator ResetandDigAgain()
    {
        // The dust shows for 3 s. Then Reset plays, the body turns again, and CompleteRight
        // re-enables digging 2 s later.
        yield return new WaitForSeconds(3f);
        DustParticle.gameObject.SetActive(false);
        transform.GetComponent<Animation>().Play("Reset");
        IsreadyTomove = true;
        Controls[0].transform.GetComponent<Button>().interactable = true;
        Controls[1].transform.GetComponent<Button>().interactable = false;

        ParticleActivated = false;
        StartCoroutine(CompleteRight());

        // rounds is raised last, so the finish check in Update sees the new count only after the
        // reset has begun.
        rounds++;
    }
}
