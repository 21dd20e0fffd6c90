/*
 * Turns this object each frame to look at the assigned target; with no target it keeps its last
 * rotation.
 */
using UnityEngine;

public class LookingTarget : MonoBehaviour
{
    public static LookingTarget _instance;
    public GameObject target;
    void Awake()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (target != null)
        {
            transform.LookAt(target.transform.position);
        }
    }
}
