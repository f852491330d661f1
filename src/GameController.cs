using UnityEngine;

public class GameController : MonoBehaviour
{
    public static bool IsGameOver;
    public static bool IsGamePaused;
    public GameObject LevelComplete;
    public GameObject SteerControls;
    public int LevelCount;

    // Start is called before the first frame update
    void Start()
    {
        // Statics outlive a scene load, so each level starts neither over nor paused.
        IsGameOver = false;
        IsGamePaused = false;
    }

    public void GameOverMessage(int result)
    {
        IsGameOver = true;
        // 1 means the task is done: the level is complete and the next one is unlocked. "level"
        // holds the played level's index + 2, which is the count of levels that are then open.
        if (result == 1)
        {
            LevelComplete.SetActive(true);
            int next = PlayerPrefs.GetInt("level", 0);
            if (next > PlayerPrefs.GetInt("levels", 1) && next <= LevelCount)
            {
                PlayerPrefs.SetInt("levels", next);
            }
            PlayerPrefs.Save();
        }
    }

    public void StartSteer()
    {
        // Hands the driving buttons on, once the excavator's work is done.
        SteerControls.SetActive(true);
    }
}
