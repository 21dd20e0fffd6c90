/*
 * Builds the chosen level when the scene starts. It reads "levelno" and, for values 1 to 10,
 * activates levels[n-1], activates the right characters and places one at
 * characterSpawnPoint[n-1]. It also points the guide arrow at that level's goal, and for some
 * levels it sets the timer length. Any other stored value matches no case, so nothing is
 * activated. Firefighting levels use players[1]; the other levels use players[0], and some of them
 * add players[2].
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so scripts that read it in their own Awake, or in a
    /// Start that runs earlier, may find it null.
    /// </summary>
    public static LevelsManager _instance;
    public GameObject[] levels;
    public GameObject[] characterSpawnPoint;
    public int enemyLimit;
    public int companionLimit;
    public int enemyDeathCounter;
    public int companionDeathCounter;
    bl_MiniMapItem[] miniMapItems;

    GameObject arrowTarget;

    void Start()
    {
        _instance = this;
        // GamePlayUI and LookingTarget set their instances in Awake, which Unity runs before any
        // Start on active objects, so both are ready here.
        loadLevel();
    }
    void disableArrow()
    {
        GamePlaymanager._instance.arrowtext.SetActive(false);
    }
    void loadLevel()
    {

        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
                levels[0].SetActive(true);
                GamePlaymanager._instance.arrowtext.SetActive(true);
                // Invoke finds the method by its name after 5 seconds; if disableArrow is renamed,
                // the hint text is silently never hidden.
                Invoke("disableArrow", 5f);
                GamePlaymanager._instance.players[0].SetActive(true);
                // Levels 1 to 4 take the arrow target from a fixed child path inside the level
                // object, so reordering that hierarchy changes what the arrow points at.
                arrowTarget = levels[0].transform.GetChild(0).GetChild(2).gameObject;
                LookingTarget._instance.target = arrowTarget;
                // Only levels 1, 2 and 3 set the timer length (1, 3 and 2 minutes); the other
                // levels keep whatever minutes the Timer already holds.
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 1;
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[0].transform.position;
                
                break;
            case 2:
                GamePlaymanager._instance.players[0].SetActive(true);
                GamePlaymanager._instance.players[2].SetActive(true);
                arrowTarget = levels[1].transform.GetChild(0).GetChild(0).gameObject;
                LookingTarget._instance.target = arrowTarget;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 3;
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[1].transform.position;
                // This level is activated last, which is fine because GetChild also works on
                // inactive objects.
                levels[1].SetActive(true);
                
                break;
            case 3:
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[2].transform.position;
                GamePlaymanager._instance.players[1].SetActive(true);
                // Levels 3, 5, 6, 8 and 9 use players[1], show the extinguisher button and hide su
                // and sd.
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                arrowTarget = levels[2].transform.GetChild(0).GetChild(1).gameObject;
                LookingTarget._instance.target = arrowTarget;
                GamePlayUI._instance.timer.GetComponent<Timer>().minutes = 2;
                levels[2].SetActive(true);
                
                break;
            case 4:
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[3].transform.position;
                GamePlaymanager._instance.players[0].SetActive(true);
                GamePlaymanager._instance.players[2].SetActive(true);
                arrowTarget = levels[3].transform.GetChild(0).GetChild(0).gameObject;
                LookingTarget._instance.target = arrowTarget;
                levels[3].SetActive(true);
                break;
            case 5:
                
                // The level must be active before the tag search, because FindGameObjectWithTag
                // returns only active objects. If several fires exist, one of them is returned.
                levels[4].SetActive(true);
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[4].transform.position;
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                arrowTarget = GameObject.FindGameObjectWithTag("fire");
                LookingTarget._instance.target = arrowTarget;
                
                break;
            case 6:
                
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[5].transform.position;
                levels[5].SetActive(true);
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                arrowTarget = GameObject.FindGameObjectWithTag("fire");
                LookingTarget._instance.target = arrowTarget;
                break;
            case 7:
                levels[6].SetActive(true);
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[6].transform.position;
                GamePlaymanager._instance.players[0].SetActive(true);
                // Level 7 aims the arrow at the object tagged "victim" instead of a fire or a
                // child path.
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("victim");
                break;
            case 8:
                levels[7].SetActive(true);
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                arrowTarget = GameObject.FindGameObjectWithTag("fire");
                LookingTarget._instance.target = arrowTarget;
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[7].transform.position;
                break;
            case 9:
                levels[8].SetActive(true);
                GamePlaymanager._instance.players[1].transform.position = characterSpawnPoint[8].transform.position;
                GamePlaymanager._instance.players[1].SetActive(true);
                GamePlayUI._instance.fireExting.SetActive(true);
                GamePlayUI._instance.su.SetActive(false);
                GamePlayUI._instance.sd.SetActive(false);
                arrowTarget = GameObject.FindGameObjectWithTag("fire");
                LookingTarget._instance.target = arrowTarget;
                break;
            case 10:
                levels[9].SetActive(true);
                GamePlaymanager._instance.players[0].SetActive(true);
                GamePlaymanager._instance.players[2].SetActive(true);
                // Level 10 aims at the object tagged "pickpoint" and uses players[0] together with
                // players[2], as levels 2 and 4 do.
                arrowTarget = GameObject.FindGameObjectWithTag("pickpoint");
                LookingTarget._instance.target = arrowTarget;
                GamePlaymanager._instance.players[0].transform.position = characterSpawnPoint[9].transform.position;
                break;
        }
    }
}
