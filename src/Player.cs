/*
 * Controls one of two players from input names chosen by angel, cycling a three-value color,
 * firing Bullet copies on a cooldown and turning toward the aim stick. Update reads input, shoots
 * and rotates; FixedUpdate applies move; both trigger callbacks pass bullets to HitBullet, which
 * only hurts on a differing color.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	private Rigidbody2D rb;
	private Animator animator;
	private Animator gun_anim;
	private Vector2 move;
	private Vector2 aim;
	
	public bool angel;
	public float move_strength;
	public int color;
	public GameObject bullet;
	public float bullet_time;
	public float bullet_timeout;
	public int health;
	public GameObject hp_0;
	public GameObject hp_1;
	public GameObject hp_2;

	// Use this for initialization
	public void Awake () {
		rb = GetComponent<Rigidbody2D>();
		animator = transform.Find("sprite").GetComponent<Animator>();
		gun_anim = transform.Find("gun").GetComponent<Animator>();
	}

	public void Start() {
		animator.SetTrigger(angel?"isangel":"isdevil");
	}
	
	// Update is called once per frame
	public void Update () {
		string n = angel? "player1" : "player2";
		move = new Vector2(
			Input.GetAxis(n + "_lx"),
			Input.GetAxis(n + "_ly")).normalized;

		aim = new Vector2(
			Input.GetAxis(n + "_rx"),
			Input.GetAxis(n + "_ry")).normalized;

		bool change_left = Input.GetButtonDown(n + "_lc");
		bool change_right = Input.GetButtonDown(n + "_rc");
		float fire = Input.GetAxis(n + "_fire");
		
		if (change_left) {
			// Adding 2 modulo 3 steps one color back, so 0 goes to 2 and 2 to 1; the check below
			// steps forward.
			color = (color + 2) % 3;
		}
		if (change_right) {
			color = (color + 1) % 3;
		}
		animator.SetInteger("color", color);
		gun_anim.SetInteger("color", color);

		if (fire > 0 && bullet_timeout <= 0) {
			gun_anim.SetTrigger("shoot");
			var b = Instantiate(bullet);
			var bs = b.GetComponent<Bullet>();
			b.transform.position = transform.Find("gun").position;
			bs.color = color;
			// The shot follows the player's facing, which is set from the last aim held before this
			// frame because the rotation below comes after this.
			bs.move = transform.right;
			bullet_timeout = bullet_time;
		}

		if (aim.x != 0 || aim.y != 0) {
			transform.rotation = Quaternion.AngleAxis(Mathf.Rad2Deg * Mathf.Atan2(aim.y, aim.x), Vector3.forward);
		}

		bullet_timeout -= Time.deltaTime;
		// Once expired the timer is pinned at -1, so it stays bounded while no shot is fired.
		if (bullet_timeout < 0) {
			bullet_timeout = -1;
		}
	}
	
	public void FixedUpdate() {
		rb.velocity = move_strength * new Vector3(move.x, move.y, 0) * Time.fixedDeltaTime;
	}

	public void OnTriggerEnter2D(Collider2D c) {
		var b = c.GetComponent<Bullet>();
		if (b != null) {
			HitBullet(b);
		}
		
	}

	/// <summary>
	/// Rechecking every frame of overlap means a same-colored bullet still inside the trigger hurts
	/// as soon as the player switches color.
	/// </summary>
	public void OnTriggerStay2D(Collider2D c) {
		var b = c.GetComponent<Bullet>();
		if (b != null) {
			HitBullet(b);
		}
	}

	public void HitBullet(Bullet bullet) {
		if (bullet.color == color) {
			return;
		}
		health--;
		// Health is tested after the decrement: from 3, the first hit hides hp_2, the second hp_1,
		// and the third reloads the current scene.
		switch (health) {
			case 0: 
				Application.LoadLevel(Application.loadedLevel);
				break;
			case 1:
				hp_1.SetActive(false);
				break;
			case 2:
				hp_2.SetActive(false);
				break;
		}
		bullet.Kill();
	}
}
