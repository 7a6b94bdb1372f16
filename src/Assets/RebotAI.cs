/*
 * Controls an enemy robot driven by a RAIN AIRig whose working memory holds a bool "isLight". The
 * robot polls every 0.7 s while "isLight" is false. Once it is true, it fires 0.5 s later and then
 * every 1.9 s, turning to face the player-tagged object 0.5 s after each volley, and it drops back
 * to idle polling when "isLight" turns false. Health is the fillAmount of a UI Image: each
 * PlayerBullet hit lowers it by LifeValue, and at 0.1 or below the robot is destroyed and
 * DamageRebot is spawned.
 */
using RAIN.Core;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/* Class RebotAI use controll the enemy ai behavour, life, bullet, effect, sound
 */
public class RebotAI : MonoBehaviour
{
    public Transform Target;
    public Transform BulletSpawnPnt;
    public Transform SecondBulletSpawnPnt;
    public GameObject BulletObjt;
    public GameObject ExplosionPrefab;
    /// <summary>
    /// ImageLifes must carry an Image component, because Start reads it and Update and
    /// OnCollisionEnter use it without null checks.
    /// </summary>
    public GameObject ImageLifes, DamageRebot;
    private AudioSource source;
    public AudioClip BulletSound;
    private float Distance;
    /// <summary>
    /// speed sets the launch velocity of each bullet. LifeValue is the fill removed per hit; with a
    /// full bar and LifeValue 0.25, the fill goes 0.75, 0.5, 0.25, 0, so the fourth hit destroys
    /// the robot.
    /// </summary>
    public float speed, LifeValue;
    private Animation anim;
    private Image ImageLife;
    private AIRig agent;
    // Use this for initialization
    void Start()
    {
        source = GetComponent<AudioSource>();
        anim = GetComponent<Animation>();
        agent = GetComponentInChildren<AIRig>();
        StartCoroutine(startidle());
        ImageLife = ImageLifes.GetComponent<Image>();
    }
    // Update is called once per frame
    void Update()
    {

        // Checked every frame. Destroy takes effect at the end of the frame, so the explosion is
        // spawned and scheduled for removal after 5 s first.
        if (ImageLife.fillAmount <= 0.1)
        {
            source.Play();
            GameObject explosion = Instantiate(DamageRebot, transform.position, transform.rotation);
            Destroy(gameObject);
            Destroy(explosion, 5f);
        }


    }
    // Robot waits idle until the light is on, then it starts shooting
    IEnumerator startidle()
    {
        yield return new WaitForSeconds(0.7f);
        // The target is looked up again on every idle pass. If no object is tagged "ObjectPlayer",
        // FindWithTag returns null and reading .transform throws.
        Target = GameObject.FindWithTag("ObjectPlayer").transform;
        Distance = Vector3.Distance(Target.position, transform.position);
        if (agent.AI.WorkingMemory.GetItem<bool>("isLight") == false)
        {
            StartCoroutine(startidle());
        }
        else if (agent.AI.WorkingMemory.GetItem<bool>("isLight"))
        {
            StartCoroutine(FireStart(0.5f));
            StopCoroutine(startidle());
        }
    }
    // start bullet instantiate for the player
    IEnumerator FireStart(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (agent.AI.WorkingMemory.GetItem<bool>("isLight") == false)
        {
            StartCoroutine(startidle());
            StopCoroutine(FireStart(0));
        }
        else if (agent.AI.WorkingMemory.GetItem<bool>("isLight"))
        {
            // The next FireStart is scheduled before this volley is fired, so each pass chains the
            // next one and fire continues every 1.9 s until "isLight" reads false on a check.
            StartCoroutine(FireStart(1.9f));
            BulletInstantiate();
            StartCoroutine(LookAt());
        }
    }
    void BulletInstantiate()
    {
        source.clip = BulletSound;
        source.Play();
        GameObject bullet = Instantiate(BulletObjt, BulletSpawnPnt.position, BulletSpawnPnt.rotation);
        // Bullets travel along their spawn point's forward axis. A second bullet is fired only
        // when SecondBulletSpawnPnt is assigned, and each bullet is destroyed after 4 s.
        bullet.GetComponent<Rigidbody>().velocity = BulletSpawnPnt.forward * speed;
        if (SecondBulletSpawnPnt != null)
        {

            GameObject secondBullet = Instantiate(BulletObjt, SecondBulletSpawnPnt.position, SecondBulletSpawnPnt.rotation);
            secondBullet.GetComponent<Rigidbody>().velocity = SecondBulletSpawnPnt.forward * speed;
            Destroy(secondBullet, 4f);
        }
    
        Destroy(bullet, 4f);
    }
    IEnumerator LookAt()
    {
        yield return new WaitForSeconds(0.5f);
        transform.LookAt(Target);
    }
    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "PlayerBullet")
        {
            // The player bullet is deactivated rather than destroyed. The contact normal then
            // orients the explosion so its up axis points out of the hit surface.
            collision.gameObject.SetActive(false);
            ContactPoint contact = collision.contacts[0];
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 position = contact.point;

            GameObject explosion = Instantiate(ExplosionPrefab, position, rotation);
            collision.gameObject.SetActive(false);
            Destroy(explosion, 1f);
            ImageLife.fillAmount -= LifeValue;

        }
    }
}
