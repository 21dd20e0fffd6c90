/*
 * Shrinks a fire's particle start size a little on every particle hit. Once the size falls below
 * zero, it marks the fire as put out and retags it, moves the guide arrow to the next goal and
 * removes the fire's box collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParicleColliderDetection : MonoBehaviour
{
    ParticleSystem ps;
    float fireSize;
    public bool isfireExtinguished;
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnParticleCollision(GameObject other)
    {
        var main = gameObject.GetComponent<ParticleSystem>().main;
        
        if (main.startSize.constant >= 0)
        {
           
            fireSize = main.startSize.constant;
            // Each hit takes off 0.005. A start size of 0.012 reaches 0.002 after two hits and
            // -0.003 on the third, and that third hit then passes the check below in the same
            // call.
            fireSize = fireSize - .005f;
            main.startSize = fireSize;
        }
        if (main.startSize.constant < 0)
        {
            // Retagging first keeps this fire out of the "fire" searches below. That lets the last
            // fire put out find none and complete the level.
            gameObject.tag = "Untagged";
            isfireExtinguished = true;
            // In levels 3 and 6 the arrow moves to the pickpoint; in the other levels it moves to
            // any fire that is still tagged.
            if (PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 6)
            {
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("pickpoint");
            }
            else
            {
                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("fire");
                gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isIdle", true);
                gameObject.transform.GetChild(1).GetComponent<Animator>().SetBool("isIdle", true);
                if (GameObject.FindGameObjectWithTag("fire") == null)
                {
                    LookingTarget._instance.target = null;
                    GamePlaymanager._instance.StartCoroutine("levelComplete");
                }
            }
            Destroy(gameObject.GetComponent<BoxCollider>());
        }
       

        
    }
}
