/*
 * Slides the object down in its local space at one unit per second for its first second of
 * updates, and then leaves it still.
 */
using UnityEngine;

public class ArrowPointing : MonoBehaviour
{
    float elapsed;
    bool flag = true;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < 1f)
        {
            transform.Translate(Vector3.down * Time.deltaTime);
        }
        
    }
}
