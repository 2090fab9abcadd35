/*
 * Keeps a Rigidbody's height near the height of the Player-tagged object.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour
{
    public float horiSpeed;
    public float vertSpeed;
    private Transform player;
    private Rigidbody rb;
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
        rb = this.GetComponent<Rigidbody>();
        rb.AddRelativeForce(Vector3.up * horiSpeed);
    }

    // FixedUpdate is called at a fixed interval
    void FixedUpdate()
    {
        
        Vector3 flyingHeight = transform.position;
        var heightDiff = flyingHeight.y - player.position.y;
        // The force grows with the height gap: 4 units above with vertSpeed 2 pushes down with 8.
        rb.AddForce(Vector3.down * heightDiff * vertSpeed);
    }
}
