/*
 * Maps a clicked icon's name to a package id and passes the resulting store link to
 * AndroidModel.AdNopLinker.
 */
using UnityEngine;

public class GamePromotion : MonoBehaviour
{
    private string packageId = string.Empty;

    public void OnClick(GameObject _gameObject)
    {
        switch (_gameObject.name)
        {
            case "Icon1":
                packageId = "com.tt.fps.counter.attack.mission.free.fire.battle.squad";
                break;

            case "Icon2":
                packageId = "com.tt.firing.squad.survival.war.free.fire.battlegrounds";
                break;

            case "Icon3":
                packageId = "com.tt.fire.squad.survival.free.fire.battle.royale.game";
                break;
        }

        // An unmatched name leaves packageId at its previous value, which is empty before the
        // first match.
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=" + packageId);
    }
}
