/*
 * Rotates a banner through five ad sprites from Resources, advancing every five seconds on a
 * coroutine, while arrow buttons step through the same 1–5 cycle. LoadAd swaps the sprite and
 * lights the matching marker, and TryNow maps the shown sprite's name back to a package id.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerPromotion : MonoBehaviour
{
    /// <summary>
    /// Current ad number, kept in 1..5; child adId - 1 holds its marker.
    /// </summary>
    private int adId;
    private IEnumerator adLoop;
    private string adPath = "GFX/GamesPromotion/Banners/Ad";

    private void OnEnable()
    {
        adId = 1;
        adLoop = AdLoop();
        StartCoroutine(adLoop);
        // Child 5 pulses in a looping punch-scale, while children 0–4 are the per-ad markers
        // LoadAd toggles.
        iTween.PunchScale(transform.GetChild(5).gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1.5f, "loopType", iTween.LoopType.loop));
    }

    private IEnumerator AdLoop()
    {
        while (true)
        {
            // The first change comes after five seconds, so adId goes from 1 to 2 before LoadAd
            // first runs here.
            yield return new WaitForSeconds(5.0f);

            if (adId == 5)
                adId = 1;
            else
                adId += 1;

            LoadAd();
        }
    }

    private void LoadAd()
    {
        gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(adPath + adId);

        // Clears every marker before enabling the one for adId, so exactly one shows.
        for (int i = 0; i < 5; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }

        transform.GetChild(adId - 1).GetChild(0).gameObject.SetActive(true);
    }

    public void OnButtonClick(Button _button)
    {
        switch (_button.name)
        {
            case "TryNow":
                // The sprite name, such as Ad3 from adPath + 3, selects the package id.
                AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=" + GetAdBundleId(_button.transform.parent.GetComponent<Image>().sprite));
                break;

            case "RightArrow":
                // Arrows change adId without restarting AdLoop, so the timer keeps advancing from
                // the new position.
                if (adId == 5)
                {
                    adId = 1;
                }
                else
                {
                    adId += 1;
                }

                LoadAd();
                break;

            case "LeftArrow":
                if (adId == 1)
                {
                    adId = 5;
                }
                else
                {
                    adId -= 1;
                }

                LoadAd();
                break;
        }
    }

    private string GetAdBundleId(Sprite _sprite)
    {
        switch (_sprite.name)
        {
            case "Ad1":
                return "com.sa.panther.superhero.rescue.mission.crime.city.battle";

            case "Ad2":
                return "com.sa.usarmy.commando.training.courses.special.forces";

            case "Ad3":
                return "com.sa.monster.superhero.future.fight.city.battle.game";

            case "Ad4":
                return "com.sa.ninja.assassin.combat.warrior.war.hero.survival";

            case "Ad5":
                return "com.sa.horse.carriage.transport.simulator.horse.riding";

            default:
                // Any other sprite name gives an empty id and a bare store link.
                return string.Empty;
        }
    }
}
