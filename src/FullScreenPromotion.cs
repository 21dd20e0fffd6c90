/*
 * Handles a full-screen promotion's two buttons: DownloadNow passes a fixed store link to
 * AndroidModel.AdNopLinker, and both buttons then hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenPromotion : MonoBehaviour
{
    public void OnButtonClick(Button _button)
    {
        switch (_button.name)
        {
            case "DownloadNow":
                AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=com.sa.panther.superhero.rescue.mission.crime.city.battle");
                gameObject.SetActive(false);
                break;

            case "TryLater":
                gameObject.SetActive(false);
                break;
        }
    }
}
