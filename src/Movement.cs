/*
 * Moves a loot crate straight up or down under a constant force, with gravity and drag off so it
 * keeps speeding up, shows the crate mesh matching its direction as a child, and removes itself on
 * touching a Border-tagged trigger.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public bool falling;
    public float speed;
    public int ammoAmount;
    public Transform LootCrateFalling;
    public Transform LootCrateRising;
    private Transform LootMesh;
    // Use this for initialization
    void Start()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
        rb.drag = 0;
        if (!falling)
        {
            LootMesh = Instantiate(LootCrateRising, gameObject.transform);
        }
        else
        {
            LootMesh = Instantiate(LootCrateFalling, gameObject.transform);
        }
    }
    void FixedUpdate()
    {
        Rigidbody rb = GetComponent<Rigidbody>();

        if (!falling)
        {
            rb.AddForce(Vector3.up * speed);

        }
        else
        {
            rb.AddForce(Vector3.up * -speed);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Border"))
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Returns the ammo this crate carries, as set on the component.
    /// </summary>
    public int getAmmoAmount()
    {
        return ammoAmount;
    }
}
