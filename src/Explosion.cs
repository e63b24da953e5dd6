/*
 * When spawned, plays its sound if an AudioSource is present, then damages each collider with
 * Health inside radius once. It passes a burn flag and amount when burnAmount is positive, and
 * removes itself after two seconds.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public int damage;
	public int burnAmount;
	public float radius;
	public AudioClip explosionSound;
	AudioSource sound;
	int shootable;
	public Collider[] hit;

	// Use this for initialization
	void Start () {
		sound = GetComponent<AudioSource> ();
		if (sound != null) {
			sound.PlayOneShot (explosionSound);
		}
		// No layer mask is given, so every collider in the sphere is checked.
		hit = Physics.OverlapSphere(transform.position, radius);
		if (hit.Length > 0) {
			for (int i = 0; i < hit.Length; i++) {
				if (hit [i].GetComponent<Health> ()) {
					hit [i].GetComponent<Health> ().TakeDamage (damage, hit [i].transform.position, transform, burnAmount > 0, burnAmount, true);
				}
			}
		}
		Invoke ("DestroySelf", 2f);
	}

	void DestroySelf() {
		Destroy (gameObject);
	}
}
