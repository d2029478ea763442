/*
 * Plays whole levels through a start object's text commands and checks the zumagame and mainscript
 * it builds. The helpers read the chain as the ball on each path point in hierarchy order and find
 * the hero's loaded ball. They also shoot unwanted balls away until a useful colour is loaded, and
 * aim ahead of the moving chain. until steps one frame at a time within a frame budget, and a
 * frame is taken as 1/60 s throughout.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

// Each test plays the level that the start builds, through its commands where a user would.
public class leveltests {

	/// <summary>
	/// The seed goes in before the level command so the level is built from it. Each test uses its
	/// own seed.
	/// </summary>
	static start open (int level, int seed) {
		fresh.scene ();
		start s = new start ();
		s.run ("seed " + seed);
		s.run ("level " + level);
		return s;
	}
	/// <summary>
	/// done is checked before each step and once more for the assert. So a done with side effects,
	/// as in load, runs one extra time.
	/// </summary>
	static void until (System.Func<bool> done, int frames) {
		for (int i = 0; i < frames && !done (); i++) {
			Scene.Step ();
		}
		Assert.True (done ());
	}
	// The ball on each path point, null where none; index 0 is the path's container.
	static GameObject[] chain (start s) {
		// GetComponentsInChildren puts the container's own Transform first, so balls [0] stays
		// null and later indices are read as further along the path.
		Transform[] ts = s.zuma.goZonaPath.GetComponentsInChildren<Transform> ();
		GameObject[] balls = new GameObject[ts.Length];
		for (int i = 1; i < ts.Length; i++) {
			balls [i] = ts [i].GetComponent<pathpoint> ().sphera;
		}
		return balls;
	}
	static int count (start s) {
		return System.Array.FindAll (chain (s), g => g != null).Length;
	}
	/// <summary>
	/// Returns null between a shot and the reload.
	/// </summary>
	static GameObject loaded (start s) {
		foreach (Transform t in s.zuma.nlo.transform) {
			if (t.gameObject.layer == 9) {
				return t.gameObject;
			}
		}
		return null;
	}
	/// <summary>
	/// InvariantCulture keeps a dot as the decimal point on every locale. Only x and z are sent,
	/// since the board lies flat.
	/// </summary>
	static void click (start s, Vector3 at) {
		s.run (string.Format (CultureInfo.InvariantCulture, "click {0} {1}", at.x, at.z));
	}
	static string text (GameObject g) {
		return g.GetComponent<TextMeshPro> ().text;
	}
	/// <summary>
	/// Matches by tag, so the index serves goPrefabZuma and cColor alike. Returns -1 when no prefab
	/// has the tag.
	/// </summary>
	static int colour (start s, GameObject ball) {
		return System.Array.FindIndex (s.zuma.goPrefabZuma, p => p.tag == ball.tag);
	}
	// Fires the loaded ball away from the chain until one that fits is loaded.
	static GameObject load (start s, System.Func<GameObject, bool> fits) {
		until (() => {
			GameObject b = loaded (s);
			if (b && !fits (b)) {
				// Point 1 sits at z 7, so a shot toward z -9 goes the other way, and the next
				// frames wait for the reload.
				s.run ("click 0 -9");
			}
			return b && fits (b);
		}, 3000);
		return loaded (s);
	}
	// Loads a ball for which a chain point, with its neighbours, fits and can be hit: gives the chain
	// then and that point.
	static GameObject load (start s, System.Func<GameObject[], int, string, bool> fits, out GameObject[] before, out int at) {
		GameObject[] balls = null;
		int i = 0;
		// balls and i are captured and rewritten on each check, so after load they hold the chain
		// and index from the check that matched.
		GameObject ball = load (s, b => {
			balls = chain (s);
			// i stops at Length - 3 so fits can read i + 1 and i + 2. At i = 1, i - 1 is the null
			// container slot, which fits must allow.
			for (i = 1; i < balls.Length - 2; i++) {
				if (fits (balls, i, b.tag) && clear (s, balls [i].transform.position)) {
					return true;
				}
			}
			return false;
		});
		before = balls;
		at = i;
		return ball;
	}
	// No other chain ball stands in the way from the hero to the target.
	static bool clear (start s, Vector3 target) {
		// t is how far a ball lies along the aim, and the second term is its distance off the
		// line. A ball blocks when it is ahead, more than 1.5 short of the target and within 1.2
		// of the line. For a target 10 away, a ball 0.8 off at t = 5 blocks, but one at t = 9 does
		// not.
		Vector3 hero = s.zuma.nlo.transform.position;
		Vector3 d = new Vector3 (target.x - hero.x, 0, target.z - hero.z);
		foreach (GameObject g in chain (s)) {
			if (!g) continue;
			Vector3 q = new Vector3 (g.transform.position.x - hero.x, 0, g.transform.position.z - hero.z);
			float t = Vector3.Dot (q, d.normalized);
			if (t > 0 && t < d.magnitude - 1.5f && (q - d.normalized * t).magnitude < 1.2f) {
				return false;
			}
		}
		return true;
	}
	// Where ball i will be when a shot gets there: the slow chain rolls 0.8 units a second, a shot
	// flies 25.
	static Vector3 lead (start s, GameObject[] balls, int i) {
		Vector3 at = balls [i].transform.position;
		Vector3 ahead = (balls [i + 1].transform.position - at).normalized;
		// Flight time is distance over 25, and the chain rolls 0.8 times that toward ball i + 1. A
		// ball 12.5 away is led by 0.4.
		return at + ahead * (0.8f * Vector3.Distance (at, s.zuma.nlo.transform.position) / 25);
	}
	// Places a bonus where a burst ball would drop it.
	static GameObject bonus (start s, int id, float x, float z) {
		GameObject g = (GameObject)Object.Instantiate (s.zuma.gBonus [id], new Vector3 (x, 1.2f, z), Quaternion.identity);
		g.transform.parent = s.zuma.zonaBones.transform;
		// The name matches that of a dropped bonus, so show lists it the same way.
		g.name = "bonus" + id;
		return g;
	}
	/// <summary>
	/// Burst balls stay here until they are gone, about 120 frames after a burst.
	/// </summary>
	static List<GameObject> burst (start s) {
		List<GameObject> balls = new List<GameObject> ();
		foreach (Transform t in s.zuma.goInter [12].transform) {
			balls.Add (t.gameObject);
		}
		return balls;
	}
	// Wins level 1 by bursting the whole chain once it is long; prepare runs just before the burst.
	static start win (System.Action prepare) {
		start s = open (1, 11);
		// Two balls of each colour fill the baskets.
		s.zuma.MaxBalls = 8;
		s.run ("level 1");
		until (() => count (s) > 16, 1000);
		prepare ();
		// StateGame 1 is the win as these tests read it. The extra frame lets the victory screen
		// show.
		s.zuma.DestoyAllSphera ();
		until (() => s.zuma.StateGame == 1, 120);
		s.run ("frames 1");
		return s;
	}

	[Fact]
	public void level_start_lays_the_path_road_hero_baskets_and_texts () {
		fresh.scene ();
		Global.Select_Language = 2;
		start s = new start ();
		s.run ("level 1");
		s.run ("frames 1");
		zumagame z = s.zuma;
		Assert.True (z.gLevelsContainer [1].activeSelf);
		Assert.False (z.gLevelsContainer [0].activeSelf);

		// A point every ball diameter from startzuma, and a road tile under each.
		Transform[] ts = z.goZonaPath.GetComponentsInChildren<Transform> ();
		Transform[] road = z.goZonaRoad.GetComponentsInChildren<Transform> ();
		Assert.Equal (1, Vector3.Distance (z.goStart.transform.position, ts [1].position), 3);
		for (int i = 2; i < ts.Length; i++) {
			Assert.Equal (1, Vector3.Distance (ts [i - 1].position, ts [i].position), 3);
			Assert.True (road [i].position == ts [i].position + new Vector3 (0, -1.2f, 0));
		}
		Assert.Equal (ts.Length, road.Length);
		Assert.True (ts.Length > 40);

		// The hero under heroposition, facing the start.
		Assert.NotNull (z.nlo.transform.FindChild ("hero(Clone)"));
		Vector3 toStart = z.goStart.transform.position - z.nlo.transform.position;
		toStart.y = 0;
		Assert.True (z.lineTarget.transform.up == toStart.normalized);

		for (int i = 0; i < 8; i++) {
			Assert.Equal (i < 4, z.goInter [i + 2].activeSelf);
		}
		Assert.Equal ("0/10", text (z.goInter [2].transform.FindChild ("numfrukt").gameObject));
		Assert.Equal ("0/30", text (z.goTxt [0]));
		Assert.Equal ("NIEDERLAGE", text (z.goTxt [2]));
		Assert.Equal (Global.dialog_help2 [2], text (z.goTxt [12]));
		Assert.Equal (Global.str_continue [2], text (z.goTxt [16]));
		Assert.Equal ("LEVEL: 2", z.txtLevel.GetComponent<TextMesh> ().text);
		Assert.Equal ("LEVEL: 2", z.txtLevel.transform.FindChild ("shadow").GetComponent<TextMesh> ().text);

		// The road lights up one tile every 0.03 s (each frame is 1/60 s) before any ball comes.
		s.run ("frames 20");
		// 20 frames are 0.33 s, room for about 11 tiles, so 9 to 11 allows for where the frames
		// fall.
		SpriteRenderer[] lights = System.Array.FindAll (Object.FindObjectsOfType<SpriteRenderer> (), r => r.name == "effect1(Clone)");
		Assert.InRange (lights.Length, 9, 11);
		Assert.Equal (0, count (s));
		until (() => count (s) > 0, 200);
	}

	[Fact]
	public void level_zero_shows_two_help_panels_before_play () {
		fresh.scene ();
		start s = new start ();
		s.run ("frames 200");
		Assert.True (s.zuma.goInter [25].activeSelf);
		Assert.Equal (0, count (s));
		s.run ("click 0 -3");
		Assert.False (s.zuma.goInter [25].activeSelf);
		Assert.True (s.zuma.goInter [26].activeSelf);
		s.run ("click 0 -3");
		Assert.False (s.zuma.goInter [26].activeSelf);
		until (() => count (s) > 0, 200);
	}

	[Fact]
	public void chain_rolls_from_the_start_and_its_end_is_defeat_then_repeat_or_map () {
		start s = open (1, 2);
		until (() => count (s) > 0, 200);
		GameObject first = chain (s) [1];
		Assert.True (Vector3.Distance (first.transform.position, s.zuma.goStart.transform.position) < 0.1f);
		Assert.True (first.transform.localScale.x < 0.1f);
		s.run ("frames 30");
		Assert.Equal (0.5f, first.transform.localScale.x);
		int point = System.Array.IndexOf (chain (s), first);
		Assert.True (point >= 2);
		s.run ("frames 100");
		Assert.True (System.Array.IndexOf (chain (s), first) > point + 4);

		// Faster balls bring the defeat sooner.
		s.zuma.realScaleSpeed = 4;
		until (() => s.zuma.StateGame == 2, 3000);
		s.run ("frames 1");
		Assert.True (s.zuma.goInter [14].activeSelf);
		Assert.Same (s.main.music [3], s.main.GetComponent<AudioSource> ().clip);
		s.run ("click -3 -3");
		s.run ("frames 1");
		Assert.Equal (0, s.zuma.StateGame);
		Assert.False (s.zuma.goInter [14].activeSelf);
		Assert.Equal (0, count (s));

		until (() => s.zuma.StateGame == 2, 3000);
		s.run ("frames 1");
		s.run ("click 3 -3");
		s.run ("frames 1");
		Assert.True (s.main.gameScenaObject [2].activeSelf);
		Assert.False (s.main.gameScenaObject [1].activeSelf);
		Assert.Equal (2, Global.typeGame);
	}

	[Fact]
	public void aim_turns_the_hero_fires_the_ball_and_the_aim_line_finds_the_first_ball () {
		start s = open (1, 3);
		until (() => count (s) > 12 && loaded (s), 1000);
		GameObject ball = loaded (s);
		Color next = s.zuma.nlo.transform.FindChild ("colornextball").GetComponent<SpriteRenderer> ().color;
		Vector3 at = chain (s) [8].transform.position;
		click (s, at);
		Vector3 aim = at - s.zuma.nlo.transform.position;
		aim.y = 0;
		Assert.True (s.zuma.lineTarget.transform.up == aim.normalized);
		Assert.Same (s.zuma.goZonaBalls.transform, ball.transform.parent);
		s.run ("frames 2");
		Vector3 flown = ball.transform.position - s.zuma.nlo.transform.position;
		flown.y = 0;
		Assert.Equal (1, Vector3.Dot (flown.normalized, aim.normalized), 2);

		// The next ball is the colour that colornextball showed.
		until (() => loaded (s), 200);
		Assert.Equal (next, s.zuma.cColor [colour (s, loaded (s))]);

		// The aim line reaches the first chain ball ahead, and the target sits on it.
		s.run ("frames 60");
		// This is the same test as clear, with 0.45 as the line's half-width, and it picks the
		// nearest ball ahead. The line's y scale is half the distance to the target.
		Vector3 o = s.zuma.lineTarget.transform.position, d = s.zuma.lineTarget.transform.up;
		GameObject first = null;
		float nearest = 100;
		foreach (GameObject g in chain (s)) {
			if (!g) continue;
			Vector3 q = g.transform.position - o;
			q.y = 0;
			float t = Vector3.Dot (q, d);
			if (t > 0 && t < nearest && (q - d * t).magnitude < 0.45f) {
				nearest = t;
				first = g;
			}
		}
		Transform target = s.zuma.Target.transform;
		Assert.Equal (first.transform.position.x, target.position.x, 3);
		Assert.Equal (first.transform.position.z, target.position.z, 3);
		Assert.Equal (Vector3.Distance (o, target.position) / 2, s.zuma.lineTarget.transform.localScale.y, 3);

		// A shot that meets nothing is gone after 1.5 s, and the next ball is loaded.
		ball = loaded (s);
		// At 85 frames (1.42 s) the shot still flies and nothing is loaded. At 92 frames (1.53 s)
		// the shot is gone and a ball is loaded.
		click (s, new Vector3 (0, 0, -9));
		s.run ("frames 85");
		Assert.True (ball != null);
		Assert.Null (loaded (s));
		s.run ("frames 7");
		Assert.True (ball == null);
		Assert.NotNull (loaded (s));
	}

	[Fact]
	public void shot_joins_the_chain_beside_the_ball_it_touches () {
		start s = open (1, 4);
		until (() => count (s) > 20, 2000);
		GameObject[] before;
		int hit;
		GameObject ball = load (s, (balls, i, tag) => balls [i] && balls [i - 1] && balls [i + 1] && balls [i].tag != tag && balls [i - 1].tag != tag && balls [i + 1].tag != tag, out before, out hit);
		GameObject struck = before [hit];
		click (s, lead (s, chain (s), System.Array.IndexOf (chain (s), struck)));
		until (() => System.Array.IndexOf (chain (s), ball) > 0, 100);

		// Beside the struck ball, and every ball from there on one point up.
		GameObject[] after = chain (s);
		int at = System.Array.IndexOf (after, ball), moved = System.Array.IndexOf (after, struck);
		Assert.Equal (1, System.Math.Abs (at - moved));
		for (int i = at; i < before.Length - 1; i++) {
			if (before [i] && before [i] != struck) {
				Assert.Same (before [i], after [i + 1]);
			}
		}
		Assert.Equal (0, Global.num_score);
	}

	[Fact]
	public void three_of_a_colour_burst_into_their_basket_and_score () {
		start s = open (1, 5);
		until (() => count (s) > 20, 2000);
		GameObject[] before;
		int pair;
		GameObject ball = load (s, (balls, i, tag) => balls [i] && balls [i + 1] && balls [i].tag == tag && balls [i + 1].tag == tag && (!balls [i + 2] || balls [i + 2].tag != tag) && balls [i - 1] && balls [i - 1].tag != tag, out before, out pair);
		int basket = colour (s, ball);
		click (s, lead (s, before, pair));
		until (() => burst (s).Count > 0, 200);
		Assert.Equal (3, burst (s).Count);
		Assert.Contains (before [pair], burst (s));
		Assert.Contains (ball, burst (s));
		Assert.Equal (15, Global.num_score);
		TextMeshPro popup = s.zuma.goInter [11].GetComponentsInChildren<TextMeshPro> () [0];
		Assert.Equal ("15", popup.text);
		Assert.Equal (s.zuma.cColor [basket], popup.color);

		s.run ("frames 120");
		Assert.Empty (burst (s));
		Assert.Equal ("3/10", text (s.zuma.goInter [basket + 2].transform.FindChild ("numfrukt").gameObject));
		Assert.Equal ("15", text (s.zuma.goTxt [1]));
	}

	[Fact]
	public void gap_with_one_colour_at_both_ends_closes_and_bursts () {
		start s = open (1, 6);
		int gap = 0;
		GameObject[] balls = null;
		until (() => {
			balls = chain (s);
			// A A x y A, with no A just outside.
			for (gap = 3; gap < balls.Length - 3; gap++) {
				GameObject a = balls [gap - 2], b = balls [gap - 1], c = balls [gap + 2];
				if (balls [gap] && balls [gap + 1] && a && b && c && a.tag == b.tag && b.tag == c.tag && balls [gap].tag != c.tag && balls [gap + 1].tag != c.tag && (!balls [gap + 3] || balls [gap + 3].tag != c.tag) && balls [gap - 3] && balls [gap - 3].tag != c.tag) {
					return true;
				}
			}
			return false;
		}, 3000);
		s.zuma.DestroySelectSphera (balls [gap].transform, 0);
		s.zuma.DestroySelectSphera (balls [gap + 1].transform, 0);
		until (() => Global.num_score > 0, 600);
		Assert.Equal (15, Global.num_score);
		Assert.Contains (balls [gap - 2], burst (s));
		Assert.Contains (balls [gap - 1], burst (s));
		Assert.Contains (balls [gap + 2], burst (s));
	}

	[Fact]
	public void dropped_bonus_drifts_to_sunlight_and_a_clicked_star_is_collected () {
		start s = open (1, 7);
		until (() => count (s) > 10, 1000);
		// Every burst ball drops a star.
		s.zuma.chanceBonus = 100;
		s.zuma.DestroySelectSphera (chain (s) [5].transform, 0);
		s.zuma.DestroySelectSphera (chain (s) [9].transform, 0);
		Transform[] stars = s.zuma.zonaBones.GetComponentsInChildren<Transform> ();
		Assert.Equal (3, stars.Length);
		Transform drifting = stars [1], star = stars [2];
		Assert.Equal ("bonus0", star.name);

		Vector3 sun = s.zuma.sunlight.transform.position;
		float far = Vector3.Distance (drifting.position, sun);
		click (s, star.position);
		Assert.Equal (1, Global.numPickUpStar);
		Assert.Same (s.zuma.goInter [10].transform, star.parent);
		Assert.Equal (far - 8f / 60, Vector3.Distance (drifting.position, sun), 3);
		s.run ("frames 60");
		Assert.True (star == null);
		Assert.Equal ("1/30", text (s.zuma.goTxt [0]));
		until (() => drifting == null, (int)(far / 4 * 60) + 10);
		Assert.Equal (1, Global.numPickUpStar);
	}

	[Fact]
	public void bonus5_bursts_all_and_bonus4_the_loaded_colour () {
		start s = open (1, 8);
		until (() => count (s) > 16 && loaded (s), 1000);
		string tag = loaded (s).tag;
		GameObject[] balls = chain (s);
		click (s, bonus (s, 4, -4, -3).transform.position);
		foreach (GameObject g in balls) {
			Assert.True (!g || (g.tag == tag) == burst (s).Contains (g));
		}
		Assert.NotNull (loaded (s));

		balls = chain (s);
		click (s, bonus (s, 5, -4, -3).transform.position);
		foreach (GameObject g in balls) {
			Assert.True (!g || burst (s).Contains (g));
		}
	}

	// Radius 0.4 puts the points closer than a ball's size, so a ball settles on point 2 before it
	// shrinks away, with point 1 empty below it.
	[Theory]
	[InlineData (1)]
	[InlineData (0.4f)]
	public void bonus3_sends_the_chain_back_for_ten_seconds (float radius) {
		start s = open (1, 9);
		foreach (GameObject ball in s.zuma.goPrefabZuma) {
			ball.GetComponent<SphereCollider> ().radius = radius;
		}
		until (() => count (s) > 16, 1000);
		// With the chain packed from point 1, the ball at index count is the front one. By 580
		// frames (9.7 s) no ball has come, and by 680 frames balls come again.
		GameObject head = chain (s) [count (s)];
		int from = System.Array.IndexOf (chain (s), head);
		click (s, bonus (s, 3, -4, -3).transform.position);
		s.run ("frames 60");
		Assert.True (System.Array.IndexOf (chain (s), head) < from - 1);
		// No ball comes for ten seconds while the chain goes back into the start.
		s.run ("frames 520");
		Assert.Equal (0, count (s));
		s.run ("frames 100");
		Assert.True (count (s) > 0);
	}

	[Theory]
	[InlineData (2, 3, true)]
	[InlineData (1, 2, false)]
	public void power_up_shots_burst_the_balls_around_the_one_they_meet (int id, int radius, bool fliesOn) {
		// The shot at 0 7 aims the hero at the top row first. Id 2 bursts seven balls and leaves
		// an itemfire; id 1 bursts five and leaves none.
		start s = open (1, 10);
		until (() => count (s) > 16 && loaded (s), 1000);
		// Aim up the screen, at the top row.
		click (s, new Vector3 (0, 0, 7));
		s.run ("frames 120");
		int before = count (s);
		click (s, bonus (s, id, -4, -3).transform.position);
		until (() => burst (s).Count > 0, 120);
		Assert.Equal (2 * radius + 1, before - count (s));
		Assert.Equal (fliesOn, Object.FindObjectsOfType<itemfire> ().Length > 0);
	}

	[Fact]
	public void victory_gives_stars_opens_the_next_level_and_upgrades_then_saves () {
		// 25 stars give levelstar 2, open level 2 and play music [2]. goInter [24] holds itself
		// and one star up to 60 frames, and a second star by 80 frames. The first click raises
		// num_upgrade [0] by 2. The second goes to the map, and a new run reads the same values
		// back.
		start s = win (() => Global.numPickUpStar = 25);
		Assert.True (s.zuma.goInter [13].activeSelf);
		Assert.Equal (2, Global.level_open);
		Assert.Equal (2, Global.levelstar [1]);
		Assert.Same (s.main.music [2], s.main.GetComponent<AudioSource> ().clip);
		// The stars come 1.2 s apart.
		Assert.Equal (2, s.zuma.goInter [24].GetComponentsInChildren<Transform> ().Length);
		s.run ("frames 60");
		Assert.Equal (2, s.zuma.goInter [24].GetComponentsInChildren<Transform> ().Length);
		s.run ("frames 20");
		Assert.Equal (3, s.zuma.goInter [24].GetComponentsInChildren<Transform> ().Length);

		s.run ("click 0 -3");
		s.run ("frames 1");
		Assert.True (s.zuma.goInter [29].activeSelf);
		Assert.True (s.zuma.goInter [32].activeSelf);
		Assert.False (s.zuma.goInter [33].activeSelf);
		Assert.False (s.zuma.goTxt [17].activeSelf);
		Assert.Equal (2, Global.num_upgrade [0]);
		Assert.Equal ("CHANCE: 2 <#ffff10>+2</color>", text (s.zuma.goTxt [15]));

		s.run ("click 0 -3");
		s.run ("frames 1");
		Assert.True (s.main.gameScenaObject [2].activeSelf);
		fresh.newrun ();
		new start ().run ("frames 1");
		Assert.Equal (2, Global.level_open);
		Assert.Equal (2, Global.levelstar [1]);
		Assert.Equal (2, Global.num_upgrade [0]);
	}

	[Fact]
	public void victory_on_an_older_level_keeps_the_best_stars_and_caps_upgrades () {
		// Level 5 open and 3 stars stay. An upgrade already at 100 gains +0 and shows goTxt [17].
		start s = win (() => {
			Global.level_open = 5;
			Global.levelstar [1] = 3;
			Global.num_upgrade [0] = 100;
		});
		Assert.Equal (5, Global.level_open);
		Assert.Equal (3, Global.levelstar [1]);
		s.run ("click 0 -3");
		s.run ("frames 1");
		Assert.Equal (100, Global.num_upgrade [0]);
		Assert.True (s.zuma.goTxt [17].activeSelf);
		Assert.Equal ("CHANCE: 100 <#ffff10>+0</color>", text (s.zuma.goTxt [15]));
	}

	[Fact]
	public void star_victory_falls_as_the_chain_comes_further () {
		start s = open (1, 12);
		s.zuma.realScaleSpeed = 3;
		s.run ("level 1");
		List<int> seen = new List<int> ();
		until (() => {
			int stars = s.zuma.getStarVictory ();
			GameObject[] balls = chain (s);
			int length = balls.Length;
			int head = System.Array.FindLastIndex (balls, g => g);
			Assert.Equal (head > length * 0.6f ? 1 : head > length * 0.3f ? 2 : 3, stars);
			if (!seen.Contains (stars)) seen.Add (stars);
			return s.zuma.StateGame == 2;
		}, 3000);
		Assert.Equal (new[] { 3, 2, 1 }, seen);
	}

	[Fact]
	public void destroy_calls_burst_by_radius_by_colour_and_all () {
		start s = open (1, 13);
		until (() => count (s) > 16, 1000);
		GameObject[] balls = chain (s);
		s.zuma.DestroySelectSphera (balls [8].transform, 2);
		for (int i = 5; i <= 11; i++) {
			Assert.Equal (i >= 6 && i <= 10, burst (s).Contains (balls [i]));
		}

		string tag = balls [2].tag;
		s.zuma.DestoyColorSphera (balls [2].transform);
		Assert.All (chain (s), g => Assert.True (!g || g.tag != tag));
		Assert.True (count (s) > 0);
		s.zuma.DestoyAllSphera ();
		Assert.Equal (0, count (s));
	}

	[Fact]
	public void level_title_and_banner_that_fades_and_is_gone () {
		start s = open (1, 14);
		s.run ("frames 1");
		s.zuma.setTxtLevel ("LEVEL: 9");
		Assert.Equal ("LEVEL: 9", s.zuma.txtLevel.GetComponent<TextMesh> ().text);
		Assert.Equal ("LEVEL: 9", s.zuma.txtLevel.transform.FindChild ("shadow").GetComponent<TextMesh> ().text);
		TextMesh[] banner = System.Array.FindAll (Object.FindObjectsOfType<TextMesh> (), t => t.transform.parent.name == "levelbanner(Clone)" && t.text == "LEVEL: 9");
		Assert.Equal (3, banner.Length);
		s.run ("frames 60");
		Assert.Equal (0.7f, banner [0].color.a, 2);
		GameObject g = banner [0].transform.parent.gameObject;
		s.run ("frames 240");
		Assert.True (g == null);
	}

	[Fact]
	public void beam_grows_and_bursts_what_its_ray_meets () {
		start s = open (1, 15);
		until (() => count (s) > 20, 2000);
		GameObject target = chain (s) [8];
		target.AddComponent<BoxCollider2D> ().size = new Vector2 (3, 1);
		GameObject g = new GameObject ("beam");
		g.transform.position = target.transform.position + new Vector3 (0, -3, 0);
		itemfire beam = g.AddComponent<itemfire> ();
		beam.speed = 10;
		beam.Distance = 5;
		beam.layerSphera = 1 << 9;
		beam.setfireitem (s.zuma.gameObject, null, 1);
		// The ball's box starts 2.75 above the beam, which grows 10 a second and lives until 10.
		s.run ("frames 12");
		Assert.Equal (2, g.transform.localScale.y, 2);
		Assert.Empty (burst (s));
		s.run ("frames 6");
		Assert.Equal (3, burst (s).Count);
		Assert.Contains (target, burst (s));
		s.run ("frames 42");
		Assert.True (g != null);
		s.run ("frames 2");
		Assert.True (g == null);
	}

	[Fact]
	public void item_buttons_are_ready_again_at_each_level_start () {
		start s = open (1, 16);
		s.run ("frames 1");
		item it = s.zuma.itemUse [0].GetComponent<item> ();
		it.SetFireReload (1);
		s.run ("frames 10");
		Assert.False (it.yesFire);
		s.run ("level 2");
		s.run ("frames 1");
		Assert.True (it.yesFire);
		Assert.False (it.transform.FindChild ("text").gameObject.activeSelf);
	}

	[Fact]
	public void show_prints_the_level () {
		start s = open (1, 17);
		until (() => count (s) > 3 && loaded (s), 1000);
		string shown = s.run ("show");
		Assert.Contains ("state 0\n", shown);
		Assert.Matches ("point 1: (red|green|blue|yellow) -?[0-9.]+ 7.00\n", shown);
		Assert.Contains ("loaded: " + loaded (s).tag + "\n", shown);
		Assert.Contains ("basket3/numfrukt: 0/10\n", shown);
		Assert.Contains ("level_open 1, levelstar 0, num_upgrade 0 0 0 0 0, num_score 0", shown);
		Assert.StartsWith ("commands:", s.run ("jump"));
		Assert.StartsWith ("screen: level\n", shown);

		// A dropped star is shown where a click picks it up.
		s.zuma.chanceBonus = 100;
		s.zuma.DestroySelectSphera (chain (s) [2].transform, 0);
		Match star = Regex.Match (s.run ("show"), "\nbonus0: (-?[0-9.]+ -?[0-9.]+)\n");
		Assert.True (star.Success);
		s.run ("click " + star.Groups [1].Value);
		Assert.Equal (1, Global.numPickUpStar);

		// What zumagame's map button does.
		s.main.next_typegame = 2;
		s.run ("frames 1");
		Assert.StartsWith ("screen: map\n", s.run ("show"));
	}
}
