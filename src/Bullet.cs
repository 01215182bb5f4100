/*
 * Drives a 2D projectile along move while facing that way, and bounces it off anything but a
 * Player until hits_left runs out.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	private Rigidbody2D rb;
	private Animator animator;
	
	public float move_strength;
	public int color;
	public Vector2 move;
	public int hits_left;

	// Use this for initialization
	public void Awake () {
		rb = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	public void Update () {
		animator.SetInteger("color", color);
		transform.rotation = Quaternion.AngleAxis(Mathf.Rad2Deg * Mathf.Atan2(move.y, move.x), Vector3.forward);
	}
	
	public void FixedUpdate() {
		rb.velocity = move_strength * new Vector3(move.x, move.y, 0) * Time.fixedDeltaTime;
	}

	public void OnCollisionEnter2D(Collision2D collision) {
		var other = collision.collider;
		if (other == null || other.GetComponent<Player>() != null) {
			return;
		}

		var contact = collision.contacts[0];
		var dot = Vector2.Dot(contact.normal, move);
		// Mirrors move across the contact normal: (1,0) against normal (-1,0) has dot -1 and
		// becomes (-1,0).
		move -= 2 * dot * contact.normal;
		hits_left--;

		// A bullet spawned with hits_left 2 survives two bounces and is destroyed on the third.
		if (hits_left < 0) {
			Kill();
		}
	}

	public void Kill() {
		Destroy(this.gameObject);
	}
}
