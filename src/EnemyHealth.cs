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
    public void showCurrentHealth(float currentHealth, float maxHealth)
    {
        // Converts health to the 0 to 1 fill range, for example 30 out of 120 gives 0.25; a
        // maximum of 0 gives an invalid fill value.
        gameObject.GetComponent<Image>().fillAmount = currentHealth / maxHealth;
    }
}
