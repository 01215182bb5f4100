// The engine's part: see README.md.
using UnityEngine;

public static class Program {
	/// <summary>
	/// Send calls the named public method on every component of every object in the scene. ToArray
	/// takes a snapshot first, so objects added to or removed from the scene during the message do
	/// not disturb the loop.
	/// </summary>
	static void Send(string message) => Array.ForEach(GameObject.scene.ToArray(), g => g.SendMessage(message));

	public static void Main() {
		var prefab = new GameObject("bullet");
		prefab.AddComponent<Rigidbody2D>();
		prefab.AddComponent<Animator>();
		prefab.AddComponent<Collider2D>();
		var bullet = prefab.AddComponent<Bullet>();
		bullet.move_strength = 300;
		bullet.hits_left = 1;
		// The bullet prefab is taken out of the scene, so Send never reaches it and the state
		// printout below never lists it. It stays only as the template that Player holds.
		GameObject.scene.Remove(prefab);
		foreach (var n in new[] { "player1", "player2" }) {
			var p = new GameObject(n);
			p.AddComponent<Rigidbody2D>();
			p.AddComponent<Collider2D>();
			foreach (var part in new[] { "sprite", "gun" }) {
				new GameObject(part).AddComponent<Animator>().transform.parent = p.transform;
			}
			var s = p.AddComponent<Player>();
			s.angel = n == "player1";
			s.move_strength = 250;
			s.bullet = prefab;
			s.bullet_time = 0.03f;
			s.health = 3;
			s.hp_1 = new GameObject("hp_1");
			s.hp_2 = new GameObject("hp_2");
		}
		var wall = new GameObject("wall").AddComponent<Collider2D>();
		Send("Awake");
		Send("Start");

		// Each input line is one frame. The "> " echo marks where each frame's output begins.
		for (string line; (line = Console.ReadLine()) != null;) {
			Console.WriteLine("> " + line);
			var w = line.Split(' ');
			// b is the bullet added most recently, or null if none has been fired.
			var b = GameObject.scene.FindLast(g => g.GetComponent<Bullet>() != null);
			if (w[0] == "wall") {
				// "wall x y" sends a collision with the wall, and a contact normal of (x, y), to
				// the newest bullet only.
				b?.SendMessage("OnCollisionEnter2D", new Collision2D(wall, new[] { new ContactPoint2D(new(float.Parse(w[1]), float.Parse(w[2]))) }));
			} else if (w[0] == "enter" || w[0] == "stay") {
				// "enter name" and "stay name" send a trigger message to the first object with
				// that name. If there is no bullet, the predicate matches nothing, so ?. skips the
				// call and its arguments, and b.GetComponent is never evaluated.
				GameObject.scene.Find(g => b != null && g.name == w[1])?.SendMessage("OnTrigger" + (w[0] == "enter" ? "Enter" : "Stay") + "2D", b.GetComponent<Collider2D>());
			} else {
				// Any other line sets the input words for this frame, such as "player1_lx=3" for
				// an axis or a bare word for a button. It then runs Update and FixedUpdate on
				// everything.
				Input.words = w;
				Send("Update");
				Send("FixedUpdate");
			}
			// The state printout lists every object that has a Rigidbody2D: the players, and the
			// bullets currently in the scene.
			foreach (var g in GameObject.scene.FindAll(g => g.GetComponent<Rigidbody2D>() != null)) {
				var p = g.GetComponent<Player>();
				var a = (p != null ? g.transform.Find("sprite") : g.transform).GetComponent<Animator>();
				Console.WriteLine($"{g.name} {a.trigger} {a.integer} {(p != null ? "health " + p.health : "hits " + g.GetComponent<Bullet>().hits_left)} velocity {g.GetComponent<Rigidbody2D>().velocity} facing {(Vector2)g.transform.right}");
			}
		}
	}
}
