/*
 * Each frame the enemy turns toward the player, who is looked up by the "Player" tag at start, and
 * either walks toward them or sets the animator's "Attack" flag once within attackRange. Damage
 * plays the damage clip and takes 15 from the player's PlayerDamage component.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

    Animator animator;
    GameObject player;
    float distance;

    public float speed;
    public float attackRange;
    Vector3 targetPosition;

    AudioSource audiosource;
    [System.Serializable]
    public class AudioClips
    {
        public AudioClip damageSound;
    }
    public AudioClips audio;
    // Use this for initialization
    void Start () {
	    animator=GetComponent<Animator>();
        if(!player)
	    player=GameObject.FindGameObjectWithTag("Player");
        if(!audiosource)
        audiosource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        targetPosition= player.transform.position;
        // Setting the target's height to the enemy's own keeps LookAt from tilting and MoveTowards
        // from lifting the enemy, so the range check is horizontal only.
        targetPosition.y = gameObject.transform.position.y;
        distance = Vector3.Distance(gameObject.transform.position, targetPosition);
        transform.LookAt(targetPosition);

        if (distance <= attackRange)
            Attack();
        else
            MoveToTarget();
    }
	

    void MoveToTarget()
    {
        animator.SetBool("Attack",false);
        // MoveTowards steps at most speed × deltaTime and never overshoots; at speed 3 and a 0.02
        // s frame the enemy moves 0.06 units.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * speed);
    }

    void Attack()
    {
        animator.SetBool("Attack",true);
    }
    public void Damage()
    {
        audiosource.PlayOneShot(audio.damageSound);
        player.GetComponent<PlayerDamage>().Damage(15);
    }
}
