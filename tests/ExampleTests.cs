/*
 * Runs Program.Main on a script of frames, with the console redirected, and checks the state lines
 * printed for the final frame. Because the scene is a static list, each run clears it first.
 */
using UnityEngine;
using Xunit;

public class ExampleTests {
	static string Play(string frames) {
		var output = new StringWriter();
		GameObject.scene.Clear();
		Console.SetIn(new StringReader(frames));
		Console.SetOut(output);
		Program.Main();
		// Only the text after the last "> " echo is kept, so only the last frame's lines are
		// checked.
		return output.ToString().Split("> ")[^1];
	}

	[Theory]
	[InlineData("player1_lx=3 player1_ly=4 player1_ry=-1 player1_lc", "isangel color 2 health 3 velocity (3.00, 4.00) facing (0.00, -1.00)")]
	[InlineData("player1_lc\nplayer1_rc", "angel color 0")]
	[InlineData("player1_rc player1_ry=1\n\nplayer1_fire=1\nplayer1_fire=1", "color 1 hits 1 velocity (0.00, 6.00) facing (0.00, 1.00)", 1)]
	[InlineData("player1_fire=1\nwall -1 0\n\n", "hits 0 velocity (-6.00, 0.00) facing (-1.00", 1)]
	[InlineData("player1_fire=1\nwall -1 0\nwall 1 0", "")]
	[InlineData("player1_fire=1\nstay player2", "isdevil color 0 health 3 velocity (0.00, 0.00)", 1)]
	[InlineData("player1_fire=1 player2_rc\nenter player2\n\nplayer1_fire=1\nstay player2\n\nplayer1_fire=1\nenter player2", "level 0 loaded")]
	public void Shows(string frames, string shows, int bullets = 0) {
		var last = Play(frames);
		// Splitting on "bullet" gives one more piece than the word occurs, so this counts the
		// bullet lines in the last frame.
		Assert.Equal(bullets, last.Split("bullet").Length - 1);
		Assert.Contains(shows, last);
	}

	[Fact]
	public void BulletIgnoresPlayer() {
		Play("player1_fire=1");
		// The last object in the scene is the one added most recently, expected to be the fired
		// bullet. Index 0 is player1, because the prefab was removed before the players were
		// created.
		var bullet = GameObject.scene[^1].GetComponent<Bullet>();
		// This test sends a collision with player1's own collider and no contact points, and
		// expects the bullet to keep its one hit.
		bullet.OnCollisionEnter2D(new Collision2D(GameObject.scene[0].GetComponent<Collider2D>(), null));
		Assert.Equal(1, bullet.hits_left);
	}
}
