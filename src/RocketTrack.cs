/*
 * Homes in on the object named CubeTest, found once in Start: each frame it turns and moves toward
 * it, with both capped by speed times frame time.
 */
using UnityEngine;

public class RocketTrack : MonoBehaviour
{
	public GameObject player;
	public float speed;
	public Transform target;
	private float movementX;
	private Rigidbody rb;

	// Start is called before the first frame update
	void Start()
	{
		speed = 5;
		player = GameObject.Find("CubeTest");
		rb = GetComponent<Rigidbody>();
		target = player.transform;
		movementX = 0.01f;
		
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 targetDirection = target.position - transform.position;
		float singleStep = speed * Time.deltaTime;

		Vector3 newDirection = Vector3.RotateTowards(transform.forward, targetDirection, singleStep, 0.5f);
		Debug.DrawRay(transform.position, newDirection, Color.red);

		transform.rotation = Quaternion.LookRotation(newDirection);
		transform.position = Vector3.MoveTowards(transform.position, target.position, singleStep);

		// Growth is per frame, not per second, so higher frame rates speed up faster.
		speed += 0.1f;
		
	}
}
