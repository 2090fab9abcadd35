/*
 * Tracks hit points from maxHealth downward: Bullet-tagged collisions and particle hits not from
 * Enemy-tagged objects subtract damage, and Update destroys the object once health reaches zero or
 * below.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{

    public int maxHealth;
    public float dmgPerPartModifier;

    private int curHealth;
    List<ParticleCollisionEvent> listOfPartColls;

    // Use this for initialization
    void Start()
    {
        curHealth = maxHealth;
        listOfPartColls = new List<ParticleCollisionEvent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (curHealth <= 0)
        {
            // The root is destroyed so the entire monster goes, not only this part.
            Transform monster = this.gameObject.transform.root;
            Destroy(monster.gameObject);

        }
    }

    private void OnCollisionEnter(Collision o)
    {
        Collider coll = o.collider;
        if (coll.CompareTag("Bullet"))
        {
            // Bullet damage is 20 times the particle damage, rounded up: a modifier of 0.3 gives 6
            // here and 1 per particle hit.
            changeHealth(Mathf.CeilToInt(dmgPerPartModifier * 20));
            Object.Instantiate(Resources.Load("ExplBuilding"), transform.position + new Vector3(0, 15, 0), Quaternion.Euler(0, 0, 0));
            Destroy(coll.gameObject);
        }
    }

    void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Enemy")) {
            return;
        }
        changeHealth(Mathf.CeilToInt(dmgPerPartModifier));
    }
    

    private void changeHealth(int delta)
    {
        curHealth -= delta;
    }

    private void OnDestroy()
    {

    }
}
