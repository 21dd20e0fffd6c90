using UnityEngine;
using UnityEngine.UI;
public class EnemyHealth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void showCurrentHealth(float ch,float mh)
    {
        // Converts health to the 0 to 1 fill range, for example 30 out of 120 gives 0.25; a
        // maximum of 0 gives an invalid fill value.
        ch = ch / mh;
        gameObject.GetComponent<Image>().fillAmount = ch;
    }
}
