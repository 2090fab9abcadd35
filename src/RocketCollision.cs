using UnityEngine;

public class RocketCollision : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        
    }

    private void OnDestroy()
    {
        // Every destroy spawns an explosion, including when the scene unloads.
        Instantiate(Resources.Load("ExplBuilding"), transform.position, Quaternion.Euler(0, 0, 0));
    }
}
