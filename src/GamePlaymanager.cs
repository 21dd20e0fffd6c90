using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the level's characters and extinguisher models, and ends the level as a fail or a success.
/// </summary>
public class GamePlaymanager : MonoBehaviour
{
    public static GamePlaymanager _instance;
    // players[1] is the character that carries the extinguisher.
    public GameObject[] players;
    public GameObject feAction, feCarrying, arrowtext;

    void Awake()
    {
        _instance = this;
    }
    public void levelFail()
    {
        SoundManager.instance.playLevelFail();
        GamePlayUI._instance.failPanel.SetActive(true);
        // Near zero, as pause does; every panel button sets it back to 1.
        Time.timeScale = .000001f;
    }
    /// <summary>
    /// Started by name once the last fire is out: moves "levelno" on by one and raises
    /// "totallevels" to it, up to 10.
    /// </summary>
    IEnumerator levelComplete()
    {
        yield return new WaitForSeconds(1f);
        int levelno = PlayerPrefs.GetInt("levelno") + 1;
        PlayerPrefs.SetInt("levelno", levelno);
        if (levelno > PlayerPrefs.GetInt("totallevels", 1) && levelno <= 10)
        {
            PlayerPrefs.SetInt("totallevels", levelno);
        }
        SoundManager.instance.playLevelSuccess();
        GamePlayUI._instance.successPanel.SetActive(true);
        Time.timeScale = .000001f;
    }
}
