using UnityEngine;

public class ShootRocket : MonoBehaviour
{

    public Transform rocketPrefab;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        
    }


    public void shoot()
    {
        Vector3 pos = GameObject.FindWithTag("Player").transform.position;
        // Spawns at the player, rotated -90 degrees about z from the player's orientation.
        Quaternion rot = Quaternion.Euler(GameObject.FindWithTag("Player").transform.eulerAngles + new Vector3(0, 0, -90));
        // The rocket is not kept; it manages itself.
        Instantiate(rocketPrefab, pos, rot);
    }
}
