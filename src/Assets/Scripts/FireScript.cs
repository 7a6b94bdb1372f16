/*Fireing FireScript Controll all the fireing thing*/

using UnityEngine.UI;
using UnityEngine;


public class FireScript : MonoBehaviour
{
    // Object to fire

    public GameObject Bullet;
    public GameObject ParticulorEffectBulet;
    public AudioClip BulletSound;
    AudioSource source;

    public Transform InstantiatePoint;

    //fire buttion.
    private Button firepress;

    //Instantiat gameobject bullet thiearu
    private GameObject bullet;
    private GameObject ParticulorBullet;
    public GameObject ParticlerEffect;
    /// <summary>
    /// Cooldown in seconds. Fire sets it to 2, and Update lowers it only while it lies between 0
    /// and 2, so it stops just below zero, which is the state Fire waits for.
    /// </summary>
    private float FireTime;
    private bool fire = false;
    public float speed = 10000f;
    void Start()
    {
        source = GetComponent<AudioSource>();

        FireTime = 0;
    }

    void Update()
    {
        // Keeps the trail effect on the bullet each frame. The null checks matter because both
        // objects are destroyed on timers: the trail after 3 seconds and the bullet after 5.
        if (!fire && ParticulorBullet != null && bullet != null)
        {
            ParticulorBullet.transform.position = bullet.transform.position;
        }
        if (FireTime <= 2 && FireTime >= 0)
        {
            FireTime -=  Time.deltaTime ;
        }
        

    }
// Fire method call when they fire blutton presed then instantiate the bala
    public void Fire()
    {
        // Shots are refused until the cooldown has run out, so at most one bullet is fired every 2
        // seconds.
        if (FireTime <= 0)
        {
            BulletHit.shakeObject = true;
            source.clip = BulletSound;
            source.Play();
            fire = false;
            // Instntiat a  gameoject copy of a gameobject

            bullet = Instantiate(Bullet, InstantiatePoint.position, InstantiatePoint.rotation);
            GameObject particleObject = Instantiate(ParticlerEffect, InstantiatePoint.position, InstantiatePoint.rotation);
            ParticulorBullet = Instantiate(ParticulorEffectBulet, InstantiatePoint.position, InstantiatePoint.rotation);

            // The push follows this object's forward axis, not the spawn point's rotation, so the
            // bullet's facing and its flight direction can differ.
            bullet.GetComponent<Rigidbody>().AddForce(transform.forward * 4000f);
            Destroy(ParticulorBullet, 3);
            Destroy(bullet, 5);
            Destroy(particleObject, 2);

            FireTime = 2;
        }



    }

}
