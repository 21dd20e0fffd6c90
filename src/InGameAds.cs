/*
 * Shows one of three in-game ad variants at start and turns icon or Get clicks into store links
 * for three packages, while Cross hides the ad.
 */
using UnityEngine;

public class InGameAds : MonoBehaviour
{
    public GameObject ad;
    private string packageId = string.Empty;

    private void Start()
    {
        if (ad != null)
        {
            ad.SetActive(true);
            // Random.Range(0, 3) picks child 0, 1 or 2, so one variant is switched on.
            ad.transform.GetChild(Random.Range(0, 3)).gameObject.SetActive(true);
        }
    }

    public void OnClick(GameObject _gameObject)
    {
        switch (_gameObject.name)
        {
            case "Icon1":
            case "Get1":
                packageId = "com.tt.modern.fps.strike.war.hero.counter.attack.combat";
                // Only this case goes through AndroidModel.AdNopLinker; the other two open the
                // link with Application.OpenURL.
                AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=" + packageId);
                break;

            case "Icon2":
            case "Get2":
                packageId = "com.tt.fps.counter.attack.mission.free.fire.battle.squad";
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageId);

                break;

            case "Icon3":
            case "Get3":
                packageId = "com.tt.firing.squad.survival.war.free.fire.battlegrounds";
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageId);

                break;

            case "Cross":
                // Hides both the Cross button's parent and the ad object.
                _gameObject.transform.parent.gameObject.SetActive(false);
                ad.SetActive(false);
                break;
        }

    }
}
