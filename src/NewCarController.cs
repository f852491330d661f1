/*
 * Drives a wheeled vehicle from held UI buttons: each Down/Up handler pair sets or clears a flag,
 * and Update applies MaxTorque or Maxteer every frame while a flag is set. The Up handlers set
 * torque or steering back to zero. Torque goes to every wheel in wheel.wheels, but steering goes
 * only to the first two. An engine clip loaded from Resources loops, and its pitch rises while
 * throttle or reverse is held and falls otherwise.
 */
using UnityEngine;


/// <summary>
/// Serializable lets the wheel array be filled in the inspector.
/// </summary>
[System.Serializable]

public class Wheels
{
    public WheelCollider[] wheels;
}


public class NewCarController : MonoBehaviour
{
    public float MaxTorque;
    public float Maxteer;

    public Wheels wheel;

    bool isforward;
    bool isreverse;
    bool isleft;
    bool isright;

    bool touchdown;

    AudioSource audiosource;
    public AudioClip audioclip;


    // Start is called before the first frame update
    void Start()
    {
        touchdown = false;
        audiosource = transform.gameObject.AddComponent<AudioSource>();
        // This load overwrites the audioclip field, so any value set in the inspector is not used.
        audioclip = (AudioClip)Resources.Load("Sounds/BuggyEngine", typeof(AudioClip));
        audiosource.clip = audioclip;
        audiosource.loop = true;
        audiosource.Play();
    }

    // Update is called once per frame
    void Update()
    {

        if (isforward)
        {
            Applytorque(MaxTorque);
        }

        // Reverse is applied after forward, so with both held the torque ends at -MaxTorque. In
        // the same way, right wins over left.
        if (isreverse)
        {
            Applytorque(-MaxTorque);
        }

        if (isleft)
        {
            ApplySteer(-Maxteer);
        }

        if (isright)
        {
            ApplySteer(Maxteer);
        }

        if (touchdown)
        {
            // Pitch moves 0.01 per frame. From 1.0 it takes about 80 held frames to reach its cap
            // near 1.81, and after release it drops to just under 1, so the rate depends on frame
            // rate.
            if (audiosource.pitch <= 1.8f)
            {
                audiosource.pitch += 0.01f;
            }
        }
        else
        {

            if (audiosource.pitch >= 1f)
            {
                audiosource.pitch -= 0.01f;
            }

        }

    }

    public void IsRaceDown()
    {
        isforward = true;
        touchdown = true;
    }

    public void IsRaceUp()
    {
        isforward = false;
        touchdown = false;
        Applytorque(0);
    }

    public void IsReverseDown()
    {
        isreverse = true;
        touchdown = true;
    }

    public void IsReverseUp()
    {
        isreverse = false;
        touchdown = false;
        Applytorque(0);
    }

    public void IsLeftDown()
    {
        isleft = true;

    }

    public void IsleftUp()
    {
        isleft = false;

        ApplySteer(0);
    }


    public void IsRightDown()
    {
        isright=true;

    }

    public void IsRightUp()
    {
        isright = false;

        ApplySteer(0);
    }



    void Applytorque(float torque)
    {
        foreach(WheelCollider wheelCollider in wheel.wheels)
        {
            wheelCollider.motorTorque = torque;
        }
    }

    void ApplySteer(float steer)
    {
        wheel.wheels[0].steerAngle = steer;
        wheel.wheels[1].steerAngle = steer;
    }
}
