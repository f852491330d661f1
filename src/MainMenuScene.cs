/*
 * Shows a fading splash image for 2 seconds, then builds the main menu and handles clicks on it by
 * raycasting from ControllerCamera through the mouse position. IsgameStarted is static, so it
 * survives scene loads, and a later return to this scene skips the splash and builds the menu at
 * once. Play loads scene 1 and Exit opens a Yes/No dialog, while isActive blocks the other buttons
 * as long as that dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour
{
    public static bool IsgameStarted = false;
    public GameObject Play;
    public GameObject Exit;
    public Camera ControllerCamera;
    RaycastHit hit;
    public AudioClip click;
    public GameObject ExitDialoge;
    public GameObject Yes;
    public GameObject No;
    bool isActive;

    public Image spriterenderer;
    public Color mainColor;
    public Color secondcolor;
    public GameObject Mainmenu;

    public GameObject MoreApps;
    


    // Start is called before the first frame update
    void Start()
    {
        // The ad calls run only on Android.
        if(Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Top);
            AdmobAd.Instance().ShowInterstitialAd();
            AdsTest.InitializeUnityAds(false);
        }

       
        // These assignments replace any colors set in the inspector.
        mainColor = new Color(1f, 1f, 1f);
        secondcolor = new Color(1f, 1f, 1f, 0.6f);

        if (!IsgameStarted)
        {
            Invoke("SetMainMenu", 2);
        }

        if (IsgameStarted)
        {
            spriterenderer.gameObject.SetActive(false);
            SetRefrences();
        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsgameStarted)
        {
            // PingPong on Time.time * 0.5 goes 0→1→0 every 4 seconds, so the alpha fades from 1 to
            // 0.6 and back over that period.
            spriterenderer.material.color = Color.Lerp(mainColor, secondcolor, Mathf.PingPong(Time.time * 0.5f, 1f));
        }
        if (IsgameStarted)
        {

            Ray ray = ControllerCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // Each button fires on the frame the left mouse button goes down while the ray
                // hits it. Yes and No are not checked against isActive, because they belong to the
                // dialog.
                if ((hit.collider.gameObject == Play) && Input.GetMouseButtonDown(0) && !isActive)
                {
                    Playbutton();
                }

                if ((hit.collider.gameObject == Exit) && Input.GetMouseButtonDown(0) && !isActive)
                {
                    Exitbutton();
                }

                if (hit.collider.gameObject == Yes && Input.GetMouseButtonDown(0))
                {
                    Onyesclick();
                }
                if (hit.collider.gameObject == No && Input.GetMouseButtonDown(0))
                {
                    On_noClick();
                }

                if ((hit.collider.gameObject == MoreApps) && Input.GetMouseButtonDown(0) && !isActive)
                {
                    MoreAppsLink();
                }
            }
        }
    }

    void MoreAppsLink()
    {
        GetComponent<AudioSource>().PlayOneShot(click);

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

        Debug.Log("Called");
    }


    void Playbutton()
    {

        GetComponent<AudioSource>().PlayOneShot(click);
        Application.LoadLevel(1);
    }

    void Exitbutton()
    {
        ExitDialoge.SetActive(true);
        isActive = true;
        GetComponent<AudioSource>().PlayOneShot(click);
    }
    void Onyesclick()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.Quit();
    }

    void On_noClick()
    {
        isActive = false;

        GetComponent<AudioSource>().PlayOneShot(click);
        ExitDialoge.SetActive(false);
    }

    void SetRefrences()
    {
       // The menu is a fresh copy of the Mainmenu prefab, and the fields are then re-found by
       // name, so they point into the copy. GameObject.Find returns only active objects, so each
       // named object must be active in the copy.
       GameObject menu = Instantiate(Mainmenu, Mainmenu.transform.position, Mainmenu.transform.rotation);
        menu.SetActive(true);

        Play = GameObject.Find("Play");
        Exit = GameObject.Find("exit");
        Yes = GameObject.Find("Yes");
        No = GameObject.Find("No");

        MoreApps = GameObject.Find("MoreApps");
    

        ExitDialoge = GameObject.Find("ExtiDialoge");
        // The dialog has to be found while active, so it is hidden only after the lookup.
        ExitDialoge.SetActive(false);

    }

    void SetMainMenu()
    {
        IsgameStarted = true;
        // The splash is reset to full opacity before it is hidden.
        spriterenderer.material.color = new Color(1f, 1f, 1f, 1f);
        spriterenderer.gameObject.SetActive(false);
        SetRefrences();
    }
}
