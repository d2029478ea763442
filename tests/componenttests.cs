/*
 * Checks single components and the FastAction callback lists without a full level. Each test
 * builds bare GameObjects, adds the component under test, advances frames with fresh.frames, then
 * reads back sprites, texts, transforms, colours and the Global fields. A frame is read as 1/60 s,
 * so 30 frames are half a second. The sprite asset event and Global are static and shared between
 * tests.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class componenttests {

	/// <summary>
	/// xUnit makes a new instance for every test, so fresh.scene runs before each one.
	/// </summary>
	public componenttests () {
		fresh.scene ();
	}

	/// <summary>
	/// Trace: the list is a, once, b, c, because the second Add of a is skipped. Removing b twice
	/// leaves a, once, c. Once takes itself out during the first Call, so the second Call gives
	/// only a and c.
	/// </summary>
	[Fact]
	public void fastaction_calls_in_the_order_first_added_skips_duplicates_and_removed () {
		List<string> calls = new List<string> ();
		System.Action a = () => calls.Add ("a"), b = () => calls.Add ("b"), c = () => calls.Add ("c");
		FastAction action = new FastAction ();
		// A callback that removes itself during Call leaves the later ones their turn.
		System.Action once = null;
		once = () => { calls.Add ("once"); action.Remove (once); };
		action.Add (a);
		action.Add (once);
		action.Add (b);
		action.Add (c);
		action.Add (a);
		action.Remove (b);
		action.Remove (b);
		action.Call ();
		action.Call ();
		Assert.Equal (new[] { "a", "once", "c", "a", "c" }, calls);
	}

	/// <summary>
	/// A bool argument concatenates as True.
	/// </summary>
	[Fact]
	public void fastaction_forms_pass_their_arguments () {
		List<string> calls = new List<string> ();
		FastAction<int> one = new FastAction<int> ();
		FastAction<int, string> two = new FastAction<int, string> ();
		FastAction<int, string, bool> three = new FastAction<int, string, bool> ();
		one.Add (x => calls.Add ("one " + x));
		two.Add ((x, y) => calls.Add ("two " + x + y));
		three.Add ((x, y, z) => calls.Add ("three " + x + y + z));
		one.Call (1);
		two.Call (2, "b");
		three.Call (3, "c", true);
		Assert.Equal (new[] { "one 1", "two 2b", "three 3cTrue" }, calls);
	}

	/// <summary>
	/// The event lists are static, so the listener is removed before the assert. The asserted list
	/// shows that it heard this asset change exactly once.
	/// </summary>
	[Fact]
	public void sprite_asset_change_reaches_the_event_managers_listeners () {
		SpriteAsset asset = new SpriteAsset ();
		List<Object> heard = new List<Object> ();
		System.Action<bool, Object> listener = (changed, obj) => { if (changed) heard.Add (obj); };
		// A listener that removes itself on hearing leaves the later ones their turn.
		System.Action<bool, Object> once = null;
		once = (changed, obj) => TMPro_EventManager.SPRITE_ASSET_PROPERTY_EVENT.Remove (once);
		TMPro_EventManager.SPRITE_ASSET_PROPERTY_EVENT.Add (once);
		TMPro_EventManager.SPRITE_ASSET_PROPERTY_EVENT.Add (listener);
		// As the editor calls it after an Inspector change.
		typeof(SpriteAsset).GetMethod ("OnValidate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (asset, null);
		TMPro_EventManager.SPRITE_ASSET_PROPERTY_EVENT.Remove (listener);
		Assert.Equal (new Object[] { asset }, heard);
	}

	/// <summary>
	/// One frame after Start the countdown text is hidden. At 50 percent a second, 30 frames give
	/// 24 or 25 percent, allowing for frame rounding, and alpha follows 0.5 + 0.005 × timeReload.
	/// The 122 frames in all cover 100 percent, after which the item can fire at full alpha with
	/// both texts hidden.
	/// </summary>
	[Fact]
	public void item_reload_counts_up_then_the_button_is_ready () {
		GameObject slot = new GameObject ("slot");
		slot.AddComponent<Animator> ();
		GameObject g = new GameObject ("item");
		g.transform.parent = slot.transform;
		SpriteRenderer sr = g.AddComponent<SpriteRenderer> ();
		item it = g.AddComponent<item> ();
		it.Sound = new AudioClip[] { new AudioClip () };
		TextMesh text = new GameObject ("text").AddComponent<TextMesh> ();
		TextMesh shadow = new GameObject ("shadow").AddComponent<TextMesh> ();
		text.transform.parent = g.transform;
		shadow.transform.parent = g.transform;
		fresh.frames (1);
		Assert.False (text.gameObject.activeSelf);

		// 50 percent a second.
		it.SetFireReload (50);
		Assert.False (it.yesFire);
		fresh.frames (30);
		int first = int.Parse (text.text.TrimEnd ('%'));
		float alpha = sr.color.a;
		Assert.InRange (first, 24, 25);
		Assert.Equal (text.text, shadow.text);
		Assert.Equal (0.5f + 0.005f * it.timeReload, alpha, 3);
		fresh.frames (30);
		Assert.InRange (int.Parse (shadow.text.TrimEnd ('%')), 49, 50);
		Assert.True (sr.color.a > alpha);

		fresh.frames (62);
		Assert.True (it.yesFire);
		Assert.False (text.gameObject.activeSelf);
		Assert.False (shadow.gameObject.activeSelf);
		Assert.Equal (1, sr.color.a);
	}

	/// <summary>
	/// Speed 10 moves frame by 0.7, and speedRotate is 0 after a step, so it is set again each
	/// time. Frame 0.7 shows sprite 0 and 1.4 shows sprite 1. Speed -40 takes frame to 1.4 - 2.8 =
	/// -1.4, shown as sprite 0. With no sprites, speed 90 turns forward onto x.
	/// </summary>
	[Fact]
	public void scsphera_steps_frames_by_speed_and_turns_without_sprites () {
		GameObject g = new GameObject ("sphera");
		SpriteRenderer sr = g.AddComponent<SpriteRenderer> ();
		scsphera sp = g.AddComponent<scsphera> ();
		sp.sp = new Sprite[] { new Sprite (), new Sprite (), new Sprite () };
		fresh.frames (1);
		// Each speed unit is 0.07 of a sprite frame.
		sp.speedRotate = 10;
		fresh.frames (1);
		Assert.Same (sp.sp [0], sr.sprite);
		sp.speedRotate = 10;
		fresh.frames (1);
		Assert.Same (sp.sp [1], sr.sprite);
		Assert.Equal (0, sp.speedRotate);
		// A negative frame falls back to the first sprite.
		sp.speedRotate = -40;
		fresh.frames (1);
		Assert.True (sp.frame < 0);
		Assert.Same (sp.sp [0], sr.sprite);

		sp.sp = new Sprite[0];
		sp.speedRotate = 90;
		fresh.frames (1);
		Assert.True (g.transform.rotation * Vector3.forward == Vector3.right);
	}

	/// <summary>
	/// numStar 2 gives six children, and star i moves at speed [i % 3]. Every y lies within the
	/// box's half-height of 2. One frame takes a star at -4.95 past the left edge at -5, so it
	/// starts again at x 5.
	/// </summary>
	[Fact]
	public void starsky_stars_drift_left_by_size_and_wrap_to_the_right_edge () {
		GameObject prefabs = new GameObject ("prefabs");
		prefabs.SetActive (false);
		GameObject star = new GameObject ("star");
		star.transform.parent = prefabs.transform;
		starsky sky = new GameObject ("sky").AddComponent<starsky> ();
		sky.gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (10, 4);
		sky.star = star;
		sky.numStar = 2;
		fresh.frames (1);
		List<Transform> stars = new List<Transform> ();
		foreach (Transform t in sky.transform) {
			stars.Add (t);
			Assert.InRange (t.position.y, -2, 2);
		}
		Assert.Equal (6, stars.Count);

		float[] x = new float[6];
		for (int i = 0; i < 6; i++) {
			x [i] = stars [i].position.x;
		}
		fresh.frames (1);
		// Sizes 0.09, 0.15 and 0.2 move at 4, 6 and 12 units a second.
		float[] speed = { 4, 6, 12 };
		for (int i = 0; i < 6; i++) {
			Assert.Equal (x [i] - speed [i % 3] / 60, stars [i].position.x, 3);
		}

		// The box's left edge is at -5; a star that reaches it starts again at the right edge.
		stars [0].position = new Vector3 (-4.95f, 0, 0);
		fresh.frames (1);
		Assert.Equal (5, stars [0].position.x, 3);
	}

	[Fact]
	public void txtbonus_fades_then_is_gone () {
		TextMesh text = new GameObject ("txtlevel1").AddComponent<TextMesh> ();
		text.gameObject.AddComponent<txtbonus> ();
		fresh.frames (60);
		// 0.3 of alpha a second.
		Assert.Equal (0.7f, text.color.a, 2);
		fresh.frames (170);
		Assert.True (text.gameObject == null);
	}

	[Fact]
	public void mainscript_saves_progress_for_start_to_read_back_and_plays_music_by_track () {
		Global.level_open = 5;
		Global.levelstar [3] = 2;
		Global.num_upgrade [1] = 7;
		Global.num_score = 120;
		new GameObject ("main").AddComponent<mainscript> ().save_game ();

		// A new run: the saved progress is read back at Start.
		fresh.newrun ();
		GameObject g = new GameObject ("main");
		AudioSource audio = g.AddComponent<AudioSource> ();
		mainscript main = g.AddComponent<mainscript> ();
		main.music = new AudioClip[] { new AudioClip (), new AudioClip (), new AudioClip (), new AudioClip () };
		Assert.Equal (1, Global.level_open);
		fresh.frames (1);
		Assert.Equal (5, Global.level_open);
		Assert.Equal (2, Global.levelstar [3]);
		Assert.Equal (7, Global.num_upgrade [1]);
		Assert.Equal (120, Global.num_score);

		main.setMusic (2);
		Assert.Same (main.music [2], audio.clip);
		Global.music_onoff = false;
		main.setMusic (3);
		Assert.Same (main.music [2], audio.clip);
	}
}
