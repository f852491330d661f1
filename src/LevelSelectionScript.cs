/*
 * Drives a level carousel: one entry of Levels is shown at a time, and Leftbutton and Rightbutton
 * move Counter with wraparound. SelectButton loads the shown level only if it is unlocked. The
 * unlocked count comes from the "levels" preference, and the first that many entries of Locks are
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
    public Transform[] Levels;
    int unlocklevel;
    public GameObject Loading;
    int Counter;
    public GameObject[] Locks;
    public AudioClip click;
    // Use this for initialization
    void Start()
    {
        


        if(Application.platform == RuntimePlatform.Android)
        {
            AdsTest.ShowAlertAd();
        }

        //Initialize
        Counter = 0;
        // A stored 0 and a missing key both become 1, so the first level is always open.
        if (PlayerPrefs.GetInt("levels", 0)==0)
        {
            
            PlayerPrefs.SetInt("levels", 1);
        }
        unlocklevel = PlayerPrefs.GetInt("levels");

        CheckIFLocked();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CheckIFLocked()
    {
        
      // Locks needs at least unlocklevel entries.
      for(int i=0;i<unlocklevel;i++)
        {
            Locks[i].SetActive(false);
        }
       


    }

    public void BackToMainMenu()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.LoadLevel(0);
    }

    public void Leftbutton()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        if (Counter < Levels.Length)
        {
            Levels[Counter].gameObject.SetActive(false);

            if(Counter == 0)
            {
                // This wraps left from the first level: with 4 levels, Counter goes 0 → 4 → 3.
                Counter = Levels.Length;
            }

            Counter--;
            
            Levels[Counter].gameObject.SetActive(true);
        }
    }

    public void Rightbutton()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        if (Counter< Levels.Length)
        {
            Levels[Counter].gameObject.SetActive(false);
            Counter++;
            if(Counter == Levels.Length)
            {
                Counter = 0;
            }
            Levels[Counter].gameObject.SetActive(true);
        }
    }

    public void SelectButton()
    {

        GetComponent<AudioSource>().PlayOneShot(click);

        CheckIsLocked(Counter);
    }

    void CheckIsLocked(int levelIndex)
    {
        if(levelIndex < unlocklevel)
        {
            // Level scenes start at build index 2, because BackToMainMenu loads scene 0 and the
            // main menu's play button loads scene 1. Index 0 loads scene 2, and that scene index
            // is also stored under "level".
            PlayerPrefs.SetInt("level", levelIndex+2);
            PlayerPrefs.Save();

            Debug.Log("Called");
            Loading.SetActive(true);

            Application.LoadLevel(levelIndex + 2);

            
        }
        else
        {
        }

    }
}
