using UnityEngine;

public class ArrowPointing : MonoBehaviour
{
    float pt;
    bool flag = true;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The arrow moves along its negative up axis for only the first second after it spawns,
        // then stops.
        pt += Time.deltaTime;
        if (pt < 1f)
        {
            transform.Translate(Vector3.down * Time.deltaTime);
        }
        
    }
}
