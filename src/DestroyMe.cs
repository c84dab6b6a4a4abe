/*
 * Removes its own object: after aliveTime once bongBong is gone, or at once when its trigger
 * touches certain tagged colliders, spawning Effect where it was.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {
	public float aliveTime;
	public GameObject bongBong;
	public GameObject Effect;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

		if (bongBong == null) {
			Destroy (gameObject,aliveTime);
		}
	}
	void PDesTroy () {
		Destroy (gameObject);
	}
	void OnTriggerEnter2D(Collider2D other ){
		// The box tag only counts while bongBong is still set.
		if (other.gameObject.tag == "pos" ||(other.gameObject.tag == "box" && bongBong != null)||other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerIce") {
			Instantiate (Effect, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
