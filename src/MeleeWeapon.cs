using UnityEngine;

public class MeleeWeapon : MonoBehaviour
{

    public Transform firePoint;

    public AnimationClip damage1;
    public AnimationClip damage2;

    int rndAnim;

    /// <summary>
    /// Seconds left before another swing may start. Update counts it down and sets it to 0.5 when a
    /// swing begins.
    /// </summary>
    float Timeout;

    /// <summary>
    /// Attack sets this and StopAttack clears it. While it stays set, Update starts a new swing
    /// each time Timeout runs out, so a held attack swings about every half second.
    /// </summary>
    bool attackFlag;

    AudioSource audiosource;

    [System.Serializable]
    public class AudioClips
    {
        public AudioClip woodhit;
        public AudioClip metalhit;
        public AudioClip emptyhit;
        public AudioClip bodyhit;
    }

    [System.Serializable]
    public class Effects
    {
        public GameObject woodimpact;
        public GameObject sparks;
        public GameObject bloodSplat;
    }

    public AudioClips audio;
    public Effects effects;

    void Start()
    {

        // HitTracker plays every sound through this source, so it needs Start to have run on an
        // object that has an AudioSource.
        audiosource = GetComponent<AudioSource>();
    }



    public void Attack()
    {

        attackFlag = true;
    }

    public void StopAttack()
    {

        attackFlag = false;

    }

    void Update()
    {

        // Timeout can drop up to one frame's deltaTime below zero. The check below uses <= 0, so
        // that still counts as ready.
        if (Timeout > 0)
        {

            Timeout -= Time.deltaTime;

        }

        if (Timeout <= 0 && attackFlag)
        {
            Timeout = 0.5f;
            // Random.Range with integer bounds leaves out the upper bound, so rndAnim is 0 or 1
            // and each clip plays about half the time.
            rndAnim = Random.Range(0, 2);
            if (rndAnim == 0)
            {
                animation.Play(damage1.name);
            }
            if (rndAnim == 1)
            {
                animation.Play(damage2.name);
            }
        }



    }

    /// <summary>
    /// Casts a ray up to 3 units along firePoint's forward. The hit object's tag chooses the sound,
    /// effect and damage, and a miss plays the empty sound.
    /// </summary>
    public void HitTracker()
    {

        Vector3 fwd = firePoint.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(firePoint.position, fwd, out hit, 3))
        {
            // Any rigidbody that is hit gets a push of fwd * 4000 at the contact point, whatever
            // its tag.
            if (hit.rigidbody)
                hit.rigidbody.AddForceAtPosition(fwd * 4000, hit.point);

            if (hit.collider.gameObject.tag.Equals("Wood"))
            {
                audiosource.PlayOneShot(audio.woodhit);
                Instantiate(effects.woodimpact, hit.point, hit.transform.rotation * new Quaternion(0, 180, 0, 0));

                if (hit.collider.gameObject.GetComponent<DesEnviroment>())
                {
                    hit.collider.gameObject.GetComponent<DesEnviroment>().Damage(50);
                }
            }
            else if (hit.collider.gameObject.tag.Equals("Enemy"))
            {

                audiosource.PlayOneShot(audio.bodyhit);
                Instantiate(effects.bloodSplat, hit.point, hit.transform.rotation * new Quaternion(0, 180, 0, 0));
                hit.collider.gameObject.GetComponent<EnemyStatus>().ApplyDamage(35, fwd * 200);


            }

            else if (hit.collider.tag.Equals("hit_head"))
            {

                // Head colliders pass damage to the EnemyStatus on their parent: 100 instead of
                // 35, with ten times the push.
                audiosource.PlayOneShot(audio.bodyhit);
                Instantiate(effects.bloodSplat, hit.point, hit.transform.rotation * new Quaternion(0, 180, 0, 0));
                hit.collider.transform.parent.GetComponent<EnemyStatus>().ApplyDamage(100, fwd * 2000);

            }
            else
            {
                // Any other tag, including untagged objects, is treated as metal.
                audiosource.PlayOneShot(audio.metalhit);
                Instantiate(effects.sparks, hit.point, Quaternion.identity);
            }

        }
        else
        {

            audiosource.PlayOneShot(audio.emptyhit);

        }



    }
    public void NormalState()
    {

        animation.Play("walk");
    }

}
