/*
 * When enabled, the level menu subscribes to the rewarded-ad event and sets the current level to
 * the highest unlocked one. It also marks that level's button. Each reward raises the unlocked
 * count by one, up to a limit of ten.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

    void OnEnable()
    {
        AdsNetwork.IncentiveAdReward += LevelUnlockReward;
        transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = true;
        // "totallevels" defaults to 1, so on a first run level 1 is selected.
        PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("totallevels",1));

        for (int i = 1; i <= 10; i++)
        {
            // Child 0 of the grid is skipped, so level n is child n, and the grid needs at least
            // eleven children.
            transform.GetChild(0).GetChild(i).GetChild(1).gameObject.SetActive(false);
        }
        transform.GetChild(0).GetChild(PlayerPrefs.GetInt("levelno",1)).GetChild(1).gameObject.SetActive(true);
       
        
    }

    void OnDisable()
    {
        AdsNetwork.IncentiveAdReward -= LevelUnlockReward;
        
    }
    public void UnlockLevel()
    {
        AdsNetwork.ShowIncentiveAd("unity");
    }
    void LevelUnlockReward()
    {
        
        if (PlayerPrefs.GetInt("totallevels",1) < 10)
        {
            PlayerPrefs.SetInt("totallevels", PlayerPrefs.GetInt("totallevels", 1)+1);
        }
    }
    
}
