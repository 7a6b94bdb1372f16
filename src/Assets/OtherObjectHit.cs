using UnityEngine;

/* OtherObjectHit class use to hit other object with sound & visual effect.
    when the object is hit by an object tagged OtherObjectExplosn, it spawns an explosion,
    plays the bullet sound and disables itself.
 */

public class OtherObjectHit : MonoBehaviour {
    public GameObject ExplosionPrefab;
    private bool Hit;
    public AudioClip BulletSound;
    private AudioSource source;
	// Use this for initialization
		void Start () {
		source = GetComponent<AudioSource>();
		Hit = false;
	}
	// Update is called once per frame
	void Update () {
	// Hit is set in OnCollisionEnter and handled here on the next frame. It is cleared so a
	// reactivated object does not replay it.
	if (Hit) {
			source.clip = BulletSound;
			source.Play();
			gameObject.SetActive(false);
			Hit = false;
		}
	}
	void SoundPlay() { }
	void OnCollisionEnter(Collision collision)
    {
		if (collision.gameObject.tag == "OtherObjectExplosn") {
			Hit = true;
			GameObject explosion = Instantiate (ExplosionPrefab, transform.position, transform.rotation);
			// The explosion is removed after 1 s, apart from this object.
			Destroy (explosion, 1f);
		}
	}
}
