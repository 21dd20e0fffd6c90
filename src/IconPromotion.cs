/*
 * Fills five icon slots, children 1–5, with distinct random icons drawn from ten sprites,
 * reshuffles them every five seconds, and keeps each slot pulsing. A click reads the sprite the
 * button shows and maps its name to a store package id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IconPromotion : MonoBehaviour
{
    private string iconPath = "GFX/GamesPromotion/Icons/Ad";
    /// <summary>
    /// One sprite number per slot, each in 1..10 and all distinct once SetIconIds returns.
    /// </summary>
    private int[] iconIds = new int[5];

    private void OnEnable()
    {
        StartCoroutine(LoadIcons());

        for (int i = 1; i <= 5; i++)
        {
            iTween.PunchScale(transform.GetChild(i).gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1.5f, "loopType", iTween.LoopType.loop));
        }
    }

    private IEnumerator LoadIcons()
    {
        // A zero-second wait defers the first fill to a later frame.
        yield return new WaitForSeconds(0.0f);
        SetIconIds();

        for (int i = 1; i <= 5; i++)
        {
            transform.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>(iconPath + iconIds[i - 1]);
        }

        yield return new WaitForSeconds(5.0f);
        // Each pass starts a fresh LoadIcons coroutine, so the shuffle repeats while the object
        // stays active.
        StartCoroutine(LoadIcons());
    }

    private void SetIconIds()
    {
        for (int i = 0; i < iconIds.Length; i++)
        {
            // Random.Range with int bounds excludes the upper one, giving 1..10.
            iconIds[i] = Random.Range(1, 11);
        }

        // Redraws all five until none repeat; with ten choices for five slots, a distinct set
        // always exists.
        if (IsDuplicateEntryFound())
        {
            SetIconIds();
        }
    }

    private bool IsDuplicateEntryFound()
    {
        for (int i = 0; i < iconIds.Length; i++)
        {
            // Compares slot i with every later slot j + 1, so each pair is checked once.
            for (int j = i; j < iconIds.Length - 1; j++)
            {
                if (iconIds[i] == iconIds[j + 1])
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void OnButtonClick(Button _button)
    {
        AndroidModel.AdNopLinker("https://play.google.com/store/apps/details?id=" + GetIconBundleId(_button.GetComponent<Image>().sprite));
    }

    private string GetIconBundleId(Sprite _sprite)
    {
        switch (_sprite.name)
        {
            case "Ad1":
                return "com.sa.counter.terrorist.gun.strike";

            case "Ad2":
                return "com.sa.monster.superhero.future.fight.city.battle.game";

            case "Ad3":
                return "com.sa.spider.hero.war.robots.superhero.fighting.game";

            case "Ad4":
                return "com.sa.ninja.assassin.combat.warrior.war.hero.survival";

            case "Ad5":
                return "com.sa.superspider.hero.future.war.strange.hero.battle";

            case "Ad6":
                return "com.sa.critical.strike.shoot.target.sniper.death.shooter";

            case "Ad7":
                return "com.sa.superhero.battle.justice.city.crime.fighter";

            case "Ad8":
                return "com.sa.usarmy.commando.training.courses.special.forces";

            case "Ad9":
                return "com.sa.police.horse.criminal.chase.mad.city.street.crime";

            case "Ad10":
                return "com.sa.panther.superhero.rescue.mission.crime.city.battle";

            default:
                return string.Empty;
        }
    }
}
