using UnityEngine;

/* OtherObjectHit class use to hit other object with sound & visual effect.
    when the object is hit by an object tagged OtherObjectExplosn, it spawns an explosion,
    plays the bullet sound and disables itself.
 */

public class OtherObjectHit : MonoBehaviour {
    public GameObject ExplosionPrefab;
    private bool Audio;
    public AudioClip BulletSound;
    private AudioSource source;
	// Use this for initialization
		void Start () {
		source = GetComponent<AudioSource>();
		Audio = false;
	}
	// Update is called once per frame
	void Update () {
	if (Audio) {
			source.clip = BulletSound;
			source.Play();
			gameObject.SetActive(false);
			Audio = false;
		}
	}
	void SoundPlay() { }
	void OnCollisionEnter(Collision collision)
    {
		if (collision.gameObject.tag == "OtherObjectExplosn") {
			Audio = true;
			GameObject explosion = Instantiate (ExplosionPrefab, transform.position, transform.rotation);
			Destroy (explosion, 1f);
		}
	}
}
