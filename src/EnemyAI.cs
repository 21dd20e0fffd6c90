/*
 * Drives a NavMesh agent around four target objects in a fixed loop, starting at a random one and
 * moving on to the next once it is within one unit of the current one.
 */
using UnityEngine;
using UnityEngine.AI;
public class EnemyAI : MonoBehaviour
{
    NavMeshAgent agent;
    public GameObject[] target;
    int currentTarget;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // The integer Random.Range leaves out its upper bound, so the start index is 0 to 3, and
        // target must hold at least four entries.
        currentTarget = Random.Range(0, 4);
        agent.SetDestination(target[currentTarget].transform.position);
        Debug.Log(currentTarget);
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(target[currentTarget].transform.position, gameObject.transform.position);
        if (distance < 1)
        {
            Debug.Log(distance);
            // The order is 0, 1, 2, 3 and then back to 0, so arriving at target 3 sends the agent
            // to target 0.
            if (currentTarget < 3)
            {
                currentTarget = currentTarget + 1;
                agent.SetDestination(target[currentTarget].transform.position);
                Debug.Log(currentTarget);
            }
            else if (currentTarget == 3)
            {
                currentTarget = 0;
                agent.SetDestination(target[currentTarget].transform.position);
                Debug.Log(currentTarget);
            }
        }
    }
}
