/*
 * Steers this object toward the object named "CubeTest", aiming above, level with or below it by a
 * random choice fixed in Start, until it first comes within 5 units; after that it heads for the
 * world origin.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    public GameObject player;
    public float speed;
    public Transform target;
    private int topdown;
    Rigidbody rb;
    bool fly;

    void Start()
    {
        speed = 10;
        player = GameObject.Find("CubeTest");
        target = player.transform;
        // Integer Random.Range excludes the upper bound, so topdown is -1, 0 or 1.
        topdown = Random.Range(-1, 2);
        rb = this.GetComponent<Rigidbody>();
        fly = true;
    }

    void Update()
    {
        Vector3 targetPosition=new Vector3(0,0,0);
        if (Vector3.Distance(target.position, this.transform.position) < 5 && fly)
        {
            fly = false;
            targetPosition = target.position + new Vector3(-30, topdown * 20, 0);
        }
        else if (fly)
        {
            targetPosition = target.position + new Vector3(0, topdown * 10, 0);
        }
        else
        {
            targetPosition = new Vector3(0, 0, 0);
        }

        Vector3 targetDir = targetPosition - this.transform.position;
        // The step serves as both distance and radians: speed 10 at 0.02 s per frame turns at most
        // 0.2 rad and moves at most 0.2 units.
        float step = speed * Time.deltaTime;
        Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
        transform.rotation = Quaternion.LookRotation(newDir);
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, step);

    }
}
