using UnityEngine;

public class TowerGunChasingPlayer : MonoBehaviour
{
    public GameObject player;
    public float speed;
    private Transform target;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named "CubePlayer" in the scene at start.
        player = GameObject.Find("CubePlayer");
        speed = 40f;
        target = player.transform;
    }

    // Update is called once per frame
    void Update()
    { 
  
        Vector3 targetDirection = target.position - transform.position;

        float singleStep = speed * Time.deltaTime;

        // Turn rate is capped at 40 radians per second; zero magnitude change keeps facing a unit
        // direction.
        Vector3 newDirection = Vector3.RotateTowards(transform.forward, targetDirection, singleStep, 0f);

        transform.rotation = Quaternion.LookRotation(newDirection);

    }
}
