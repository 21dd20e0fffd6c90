/*
 * Handles press and release of the spray button. A press turns on the spray sound and emitter,
 * sets the spray animation on players[1] and swaps the carried extinguisher for the action one.
 */
using UnityEngine;

public class FireExtinguisher : MonoBehaviour
{
    public GameObject waterSpraySound,waterSprayEmitter; 
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void buttonDown()
    {
        waterSpraySound.SetActive(true);
        waterSprayEmitter.SetActive(true);
        GamePlaymanager._instance.players[1].GetComponent<Animator>().SetBool("isSpray", true);
        GamePlaymanager._instance.feAction.SetActive(true);
        GamePlaymanager._instance.feCarrying.SetActive(false);
    }
    /// <summary>
    /// Undoes buttonDown step for step; if either method changes without the other, the spray or
    /// its animation stays on after release.
    /// </summary>
    public void buttonUp()
    {
        waterSpraySound.SetActive(false);
        waterSprayEmitter.SetActive(false);
        GamePlaymanager._instance.players[1].GetComponent<Animator>().SetBool("isSpray", false);
        GamePlaymanager._instance.feAction.SetActive(false);
        GamePlaymanager._instance.feCarrying.SetActive(true);
    }
}
