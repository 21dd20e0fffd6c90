using UnityEngine;

/// <summary>
/// The side colliders are active only while the rigidbody is kinematic.
/// </summary>
public class BoatSiderCollider : MonoBehaviour
{
    public GameObject sideColliders;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<Rigidbody>().isKinematic)
        {
            sideColliders.SetActive(true);
        }
        else
            sideColliders.SetActive(false);

    }
}
