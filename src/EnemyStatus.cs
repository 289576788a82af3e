/*
 * Holds an enemy's hit points and, once damage drops them to zero or below, swaps the enemy for a
 * deadbody copy posed like it. The copy's rigidbodies take on the last hit's velocity, the enemy
 * is destroyed, and the copy goes five seconds later.
 */
using UnityEngine;

public class EnemyStatus : MonoBehaviour {

    public float hitPoints = 100f;
    public GameObject deadbody;

    private Vector3 velositydamage;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Child names pair up the two hierarchies; a dst child with no src child of that name keeps
    /// its pose, and so does everything below it.
    /// </summary>
    public void CopyTransformsRecurse(Transform src, GameObject dst)
    {
        dst.transform.position = src.position;
        dst.transform.rotation = src.rotation;
        dst.transform.localScale = src.localScale;

        if (dst.rigidbody)
        {
            // The last hit's velocity is scaled down twentyfold, so (40, 0, 0) becomes (2, 0, 0).
            dst.rigidbody.velocity = velositydamage/20;
        }

        foreach (Transform child in dst.transform) 
        {
            var curSrc = src.Find(child.name);
            if (curSrc)
                CopyTransformsRecurse(curSrc, child.gameObject);            
        }
    }

    public void ApplyDamage(int damage,Vector3 velocity)
    {
        // Once dead, further hits are ignored, so Dead runs only once.
        if (hitPoints <= 0)
            return;
        hitPoints -= damage;
        velositydamage = velocity;
        if (hitPoints <= 0)
            Dead();
    }

    public void Dead()
    {
        // Without a deadbody set, the enemy stays in the scene with no hit points left.
        if (deadbody)
        {
            GameObject r = (GameObject)Instantiate(deadbody, transform.position, transform.rotation);
            
            CopyTransformsRecurse(transform, r);
            
            Destroy(r, 5);
            Destroy(gameObject);
        }
    }
}
