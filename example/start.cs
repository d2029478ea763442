/*
 * Builds a level scene from blank objects, then drives it from text commands. The constructor
 * fills the slots that mainscript and zumagame read: prefabs, one container per level, and a HUD
 * whose parts go into numbered slots of goInter and goTxt. Main passes each input line to run,
 * which advances Scene one frame per Step. A level change only sets Global.level_select and
 * next_typegame, so it takes effect when mainscript.Update runs in a later frame. show reads the
 * resulting state back out of the same slots and Global.
 */
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;


// The start: does the host's part for one level. It builds in code what the scene would hold (blank
// placeholders for the art), then takes commands from standard input, one a line:
// seed N, frames N, click X Y, level N, show.
public class start {

	public zumagame zuma;
	public mainscript main;
	GameObject prefabs;     // an inactive holder: prefabs are not in play
	/// <summary>
	/// Index i names ball prefab i and its tag, and show uses it to name the colour that matches
	/// cColor[i], so both arrays must keep the same length and order.
	/// </summary>
	string[] colours = { "red", "green", "blue", "yellow" };

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps world position, so x, y,
	/// z are world coordinates, not offsets from the parent.
	/// </summary>
	static GameObject make (string name, Transform parent, float x, float y, float z) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, z);
		g.transform.parent = parent;
		return g;
	}
	/// <summary>
	/// Under the inactive holder, prefabs are inactive in the hierarchy, so FindObjectsOfType and
	/// GetComponentsInChildren pass them by.
	/// </summary>
	GameObject prefab (string name) {
		return make (name, prefabs.transform, 0, 0, 0);
	}
	/// <summary>
	/// Placed at the parent's world position, so the text sits on its counter, panel or button.
	/// </summary>
	static GameObject text (string name, Transform parent) {
		GameObject g = make (name, parent, parent.position.x, parent.position.y, parent.position.z);
		g.AddComponent<TextMeshPro> ();
		return g;
	}
	/// <summary>
	/// Every button sits at height 10 and has a flat box 4 wide and 2 deep in x and z.
	/// </summary>
	static GameObject button (string name, Transform parent, float x, float z) {
		GameObject g = make (name, parent, x, 10, z);
		g.AddComponent<BoxCollider> ().size = new Vector3 (4, 0.2f, 2);
		return g;
	}
	/// <summary>
	/// Gives n empty clips named sound0 to sound(n-1), so every index below n holds a clip.
	/// </summary>
	static AudioClip[] clips (int n) {
		AudioClip[] a = new AudioClip[n];
		for (int i = 0; i < n; i++) {
			a [i] = new AudioClip { name = "sound" + i };
		}
		return a;
	}

	public start () {
		Scene.Reset ();
		prefabs = new GameObject ("prefabs");
		// Only the holder is inactive, and each prefab keeps activeSelf true, so a copy from
		// Instantiate, which has no parent, comes out active.
		prefabs.SetActive (false);

		GameObject camera = make ("camera", null, 0, 20, 0);
		// A +90 turn about x sends +z to -y, so the camera at height 20 looks straight down on the
		// x-z plane.
		camera.transform.rotation = Quaternion.Euler (90, 0, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();

		GameObject menu = make ("menu", null, 0, 0, 0);
		GameObject screen = make ("level", null, 0, 0, 0);
		GameObject map = make ("map", null, 0, 0, 0);
		menu.SetActive (false);
		map.SetActive (false);
		make ("floor", screen.transform, 0, -2.5f, 0).AddComponent<BoxCollider> ().size = new Vector3 (60, 1, 60);

		GameObject mainObject = make ("main", null, 0, 0, 0);
		// setMusic finds its AudioSource on this same object.
		mainObject.AddComponent<AudioSource> ();
		main = mainObject.AddComponent<mainscript> ();
		// The order matters: mainscript.Update keeps only gameScenaObject[Global.typeGame] active,
		// so 1 is the level screen and 2 the map.
		main.gameScenaObject = new GameObject[] { menu, screen, map };
		main.music = clips (4);
		// On its first Update, mainscript shows the level screen and calls initlevel for
		// Global.level_select.
		main.next_typegame = 1;

		zuma = make ("zumagame", screen.transform, 0, 0, 0).AddComponent<zumagame> ();
		main.zuma = zuma;

		// Ball prefabs: one colour each, on layer 9, where the aim line locks on.
		zuma.cColor = new Color[] { new Color (1, 0, 0), new Color (0, 1, 0), new Color (0, 0, 1), new Color (1, 1, 0) };
		GameObject[] balls = new GameObject[colours.Length];
		for (int i = 0; i < balls.Length; i++) {
			balls [i] = prefab ("ball_" + colours [i]);
			balls [i].tag = colours [i];
			balls [i].layer = 9;
			balls [i].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			balls [i].AddComponent<SphereCollider> ().radius = 1;
			make ("sphera", balls [i].transform, 0, 0, 0).AddComponent<scsphera> ().sp = new Sprite[0];
			make ("shadowsphera", balls [i].transform, 0, -0.5f, 0);
			make ("effect", balls [i].transform, 0, 0, 0).AddComponent<SpriteRenderer> ().color = zuma.cColor [i];
		}
		// All three fields hold the same array, so a write through one of them shows through the
		// others.
		zuma.goPrefabZumaHD = zuma.goPrefabZuma = zuma.goPrefabZumaSprite = balls;
		// One count for each of the eight baskets made below.
		zuma.numFruct = new int[8];
		zuma.goPrefabPointPath = prefab ("point");
		zuma.goPrefabPointPath.AddComponent<pathpoint> ();
		zuma.goPrefabDrawPath = new GameObject[] { prefab ("road1"), prefab ("road2") };
		zuma.cells = prefab ("cells");
		zuma.goHeroPrefab = new GameObject[] { prefab ("hero") };
		zuma.goHeroPrefab [0].AddComponent<Animation> ();
		zuma.sUpgradeSprite = new Sprite[] { new Sprite () };
		zuma.Sound = clips (12);
		zuma.soundFire = clips (7);

		// Effects: 0 burst, 1 road light, 2 pick-up, 4 and 9 the power-up shots, 5 to 7 power-ups.
		zuma.gEffect = new GameObject[10];
		for (int i = 0; i < zuma.gEffect.Length; i++) {
			zuma.gEffect [i] = prefab ("effect" + i);
			zuma.gEffect [i].AddComponent<SpriteRenderer> ();
		}
		// Effect 4 gets typeItemFire 1 and effect 9 gets typeItemFire 2.
		int[] shots = { 4, 9 };
		for (int i = 0; i < shots.Length; i++) {
			itemfire f = zuma.gEffect [shots [i]].AddComponent<itemfire> ();
			f.typeItemFire = i + 1;
			// The shot flies along the hero's -y, which faces the aim.
			f.speed = -12;
			// A mask with bit 9 set, the balls' layer: 1 << 9 is 512.
			f.layerSphera = 1 << 9;
			f.effectDestroy = zuma.gEffect [0];
		}
		// Bonuses: 0 star, 1 to 5 power-ups.
		zuma.gBonus = new GameObject[6];
		for (int i = 0; i < zuma.gBonus.Length; i++) {
			zuma.gBonus [i] = prefab ("bonus" + i);
			zuma.gBonus [i].tag = "bonus";
			zuma.gBonus [i].AddComponent<SphereCollider> ();
		}
		zuma.scoretxtsphera = prefab ("scoretxt");
		zuma.scoretxtsphera.AddComponent<TextMeshPro> ();
		zuma.LevelPrefab = prefab ("levelbanner");
		for (int i = 1; i <= 3; i++) {
			GameObject t = make ("txtlevel" + i, zuma.LevelPrefab.transform, 0, 0, 0);
			t.AddComponent<TextMesh> ();
			t.AddComponent<txtbonus> ();
		}

		zuma.goZonaPath = make ("path", screen.transform, 0, 0, 0);
		zuma.goZonaBalls = make ("balls", screen.transform, 0, 0, 0);
		zuma.goZonaRoad = make ("road", screen.transform, 0, 0, 0);
		zuma.zonaBones = make ("bonuses", screen.transform, 0, 0, 0);
		zuma.txtLevel = make ("txtlevel", screen.transform, 0, 10, 6);
		zuma.txtLevel.AddComponent<TextMesh> ();
		make ("shadow", zuma.txtLevel.transform, 0, 10, 6).AddComponent<TextMesh> ();

		// One container a level, all of one layout; the container turns local z to world up, as
		// heroposition needs.
		zuma.gLevelsContainer = new GameObject[Global.levelstar.Length];
		// line_path's guide points after startzuma, as x, z: rows across the screen above the hero.
		float[] guide = { 8, 7, 8, 3, -8, 3, -8, -1, 6, -1 };
		for (int i = 0; i < zuma.gLevelsContainer.Length; i++) {
			GameObject level = make ("level" + i, screen.transform, 0, 0, 0);
			level.transform.rotation = Quaternion.Euler (-90, 0, 0);
			zuma.gLevelsContainer [i] = level;
			// make takes world coordinates, so startzuma sits at world x -9, z 7 however the
			// container is turned, and each child keeps a world rotation of identity.
			make ("startzuma", level.transform, -9, 0, 7);
			// sunlight is nested inside sunlightreal at the same world point, and initlevelobjects
			// reaches it through that parent.
			make ("sunlight", make ("sunlightreal", level.transform, -11, 1.2f, 8).transform, -11, 1.2f, 8).AddComponent<BoxCollider> ().size = new Vector3 (1, 3, 3);
			GameObject hero = make ("heroposition", level.transform, 0, 0.5f, -5);
			hero.AddComponent<CapsuleCollider> ().radius = 0.6f;
			make ("target", hero.transform, 0, 0.3f, -5).AddComponent<SpriteRenderer> ();
			GameObject line = make ("linetarget", hero.transform, 0, 0.3f, -5);
			line.AddComponent<SpriteRenderer> ();
			// The aim line's up faces the aim.
			line.transform.localRotation = Quaternion.Euler (0, 0, 180);
			// One unit to the right of the hero; show reads the colour of its SpriteRenderer.
			make ("colornextball", hero.transform, 1, 0.5f, -5).AddComponent<SpriteRenderer> ();
			GameObject path = make ("line_path", level.transform, 0, 0, 0);
			// k steps by 2, so the ten numbers give five points, guide0 to guide4, with guide0 at
			// x 8, z 7 and guide4 at x 6, z -1.
			for (int k = 0; k < guide.Length; k += 2) {
				make ("guide" + k / 2, path.transform, guide [k], 0, guide [k + 1]);
			}
			level.SetActive (i == 0);
		}
		initlevelobjects (zuma.gLevelsContainer [0].transform);

		// The interface: counters, baskets, collectors, panels and their buttons.
		GameObject hud = make ("hud", screen.transform, 0, 10, 0);
		// Slot numbers are fixed: 0 and 1 are counters, 2 to 9 baskets, 13 victory, 14 defeat, 25
		// and 26 help, 29 upgrade, and the slots around them hold those panels' parts and buttons.
		zuma.goInter = new GameObject[35];
		zuma.goTxt = new GameObject[18];
		zuma.goInter [0] = make ("starcounter", hud.transform, -11, 10, 9);
		zuma.goInter [1] = make ("scorecounter", hud.transform, 11, 10, 9);
		zuma.goTxt [0] = text ("stars", zuma.goInter [0].transform);
		zuma.goTxt [1] = text ("score", zuma.goInter [1].transform);
		// The score text starts at 0; the star counter's text is left null.
		zuma.goTxt [1].GetComponent<TextMeshPro> ().text = "0";
		for (int i = 0; i < 8; i++) {
			// Baskets run from x -7 for i 0 to x 7 for i 7, two units apart.
			zuma.goInter [i + 2] = make ("basket" + i, hud.transform, -7 + 2 * i, 10, 9);
			text ("numfrukt", zuma.goInter [i + 2].transform);
		}
		zuma.goInter [10] = make ("pickedstars", hud.transform, 0, 0, 0);
		zuma.goInter [11] = make ("scorepopups", hud.transform, 0, 0, 0);
		zuma.goInter [12] = make ("burstballs", hud.transform, 0, 0, 0);
		// This reaches slots 0 to 9 only: the two counters and the eight baskets.
		for (int i = 0; i < 10; i++) {
			zuma.goInter [i].AddComponent<Animator> ();
		}

		GameObject victory = zuma.goInter [13] = make ("victory", hud.transform, 0, 10, 0);
		zuma.goTxt [6] = text ("title", victory.transform);
		for (int i = 0; i < 3; i++) {
			zuma.goInter [15 + i] = make ("starplace" + (i + 1), victory.transform, -2 + 2 * i, 10, 2);
		}
		zuma.goInter [24] = make ("victorystars", victory.transform, 0, 10, 0);
		// The victory star is a prefab, so it lives under the inactive holder and not in the
		// victory panel.
		zuma.goInter [23] = prefab ("victorystar");
		zuma.goInter [20] = button ("continue", victory.transform, 0, -3);
		zuma.goTxt [7] = text ("text", zuma.goInter [20].transform);

		GameObject defeat = zuma.goInter [14] = make ("defeat", hud.transform, 0, 10, 0);
		zuma.goTxt [2] = text ("title", defeat.transform);
		zuma.goTxt [3] = text ("question", defeat.transform);
		zuma.goInter [18] = button ("repeat", defeat.transform, -3, -3);
		zuma.goTxt [5] = text ("text", zuma.goInter [18].transform);
		zuma.goInter [19] = button ("map", defeat.transform, 3, -3);
		zuma.goTxt [4] = text ("text", zuma.goInter [19].transform);

		// For help panel i, the title goes to goTxt 8+i, the text to 12+i and the button text to
		// 10+i, and the button to goInter 27+i.
		for (int i = 0; i < 2; i++) {
			GameObject help = zuma.goInter [25 + i] = make ("help" + (i + 1), hud.transform, 0, 10, 0);
			zuma.goTxt [8 + i] = text ("title", help.transform);
			zuma.goTxt [12 + i] = text ("text", help.transform);
			zuma.goInter [27 + i] = button ("continue", help.transform, 0, -3);
			zuma.goTxt [10 + i] = text ("text", zuma.goInter [27 + i].transform);
		}

		GameObject upgrade = zuma.goInter [29] = make ("upgrade", hud.transform, 0, 10, 0);
		zuma.goTxt [14] = text ("title", upgrade.transform);
		zuma.goTxt [15] = text ("chance", upgrade.transform);
		zuma.goTxt [17] = text ("nostar", upgrade.transform);
		for (int i = 0; i < 3; i++) {
			zuma.goInter [31 + i] = make ("star" + (i + 1), upgrade.transform, -2 + 2 * i, 10, 2);
		}
		zuma.goInter [34] = make ("hero", upgrade.transform, 0, 10, 4);
		zuma.goInter [34].AddComponent<SpriteRenderer> ();
		zuma.goInter [30] = button ("continue", upgrade.transform, 0, -3);
		zuma.goTxt [16] = text ("text", zuma.goInter [30].transform);
		// Slot 21 is the object that carries mainscript and the AudioSource, not a HUD part.
		zuma.goInter [21] = mainObject;

		// Power-up buttons: the item, its percent text and shadow, and an Animator on the parent.
		zuma.itemUse = new GameObject[2];
		for (int i = 0; i < zuma.itemUse.Length; i++) {
			// The two slots sit at z -4 and z -6.
			GameObject slot = make ("slot" + (i + 1), hud.transform, 9, 10, -4 - 2 * i);
			slot.AddComponent<Animator> ();
			GameObject g = zuma.itemUse [i] = make ("item", slot.transform, 9, 10, -4 - 2 * i);
			g.AddComponent<SpriteRenderer> ();
			g.AddComponent<item> ().Sound = clips (1);
			make ("text", g.transform, 9, 10, -4 - 2 * i).AddComponent<TextMesh> ();
			make ("shadow", g.transform, 9, 10, -4 - 2 * i).AddComponent<TextMesh> ();
		}

		// The star field behind the level.
		starsky sky = make ("starsky", screen.transform, 0, -3, 0).AddComponent<starsky> ();
		sky.gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (24, 18);
		sky.star = prefab ("star");
		sky.numStar = 10;
	}

	// What the scene sets on zumagame for the first level, before initlevel sets it anew.
	void initlevelobjects (Transform level) {
		// FindChild matches direct children only, so sunlight, target and linetarget are each
		// found through their own parent.
		zuma.goStart = level.FindChild ("startzuma").gameObject;
		zuma.sunlight = level.FindChild ("sunlightreal").FindChild ("sunlight").gameObject;
		zuma.nlo = level.FindChild ("heroposition").gameObject;
		zuma.Target = zuma.nlo.transform.FindChild ("target").gameObject;
		zuma.lineTarget = zuma.nlo.transform.FindChild ("linetarget").gameObject;
		zuma.goZonaLinePath = level.FindChild ("line_path").gameObject;
	}

	public string run (string line) {
		// A null separator array splits on any whitespace, and runs of blanks give no empty words.
		string[] w = line.Split ((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[w.Length];
		for (int i = 1; i < w.Length; i++) {
			// Each argument is parsed in the invariant culture, so 1.5 reads the same under any
			// locale; the first bad word ends the command, as in click 2 x, which gives "not a
			// number: x".
			if (!float.TryParse (w [i], NumberStyles.Float, CultureInfo.InvariantCulture, out n [i])) {
				return "not a number: " + w [i];
			}
		}
		// An empty line has no command and falls through to the usage text.
		string command = w.Length == 0 ? "" : w [0];
		if (command == "show" && w.Length == 1) {
			return show ();
		} else if (command == "seed" && w.Length == 2) {
			// The cast truncates, so seed 3.9 uses 3.
			Random.InitState ((int)n [1]);
		} else if (command == "frames" && w.Length == 2) {
			// The float bound counts up: frames 2.5 runs i = 0, 1 and 2, which is three frames,
			// and zero or a negative count runs none.
			for (int i = 0; i < n [1]; i++) {
				Scene.Step ();
			}
		} else if (command == "click" && w.Length == 3) {
			// Press and release land in separate frames, so the game sees the button held for one
			// frame and let go in the next.
			Input.PressMouse (n [1], n [2]);
			Scene.Step ();
			Input.ReleaseMouse (n [1], n [2]);
			Scene.Step ();
		} else if (command == "level" && w.Length == 2 && n [1] >= 0 && n [1] < zuma.gLevelsContainer.Length) {
			// What the map's level button does.
			Global.level_select = (int)n [1];
			// Nothing changes until the next frame, and since the range check uses the float,
			// level 1.5 passes and selects 1.
			main.next_typegame = 1;
		} else {
			return string.Format ("commands: seed N, frames N, click X Y, level N (0 to {0}), show", zuma.gLevelsContainer.Length - 1);
		}
		return "> " + line.Trim ();
	}

	string show () {
		StringBuilder s = new StringBuilder ();
		foreach (GameObject g in main.gameScenaObject) {
			if (g.activeSelf) {
				s.AppendFormat ("screen: {0}\n", g.name);
			}
		}
		s.AppendFormat ("state {0}\n", zuma.StateGame);
		// The list is depth first and begins with goZonaPath itself, so i starts at 1, and every
		// other transform in the list must carry a pathpoint.
		Transform[] ts = zuma.goZonaPath.GetComponentsInChildren<Transform> ();
		for (int i = 1; i < ts.Length; i++) {
			GameObject ball = ts [i].GetComponent<pathpoint> ().sphera;
			// A point without a ball, or whose ball was destroyed, gives null here and prints
			// nothing.
			if (ball) {
				s.AppendFormat (CultureInfo.InvariantCulture, "point {0}: {1} {2:F2} {3:F2}\n", i, ball.tag, ball.transform.position.x, ball.transform.position.z);
			}
		}
		foreach (Transform t in zuma.zonaBones.transform) {
			s.AppendFormat (CultureInfo.InvariantCulture, "{0}: {1:F2} {2:F2}\n", t.name, t.position.x, t.position.z);
		}
		foreach (Transform t in zuma.nlo.transform) {
			// Children of the hero on layer 9 are balls, listed by their colour tag.
			if (t.gameObject.layer == 9) {
				s.AppendFormat ("loaded: {0}\n", t.tag);
			}
		}
		Color next = zuma.nlo.transform.FindChild ("colornextball").GetComponent<SpriteRenderer> ().color;
		for (int i = 0; i < zuma.cColor.Length; i++) {
			// The match is exact, so a next-ball colour that differs from every cColor entry
			// prints no next line.
			if (zuma.cColor [i].Equals (next)) {
				s.AppendFormat ("next: {0}\n", colours [i]);
			}
		}
		s.Append ("panels:");
		// Victory, defeat, the two help panels and upgrade, by slot.
		int[] panels = { 13, 14, 25, 26, 29 };
		foreach (int i in panels) {
			if (zuma.goInter [i].activeSelf) {
				s.Append (" " + zuma.goInter [i].name);
			}
		}
		s.Append ("\n");
		// Only texts active in the hierarchy are listed, each as parent/name.
		foreach (TextMeshPro t in Object.FindObjectsOfType<TextMeshPro> ()) {
			s.AppendFormat ("{0}/{1}: {2}\n", t.transform.parent.name, t.name, t.text);
		}
		foreach (TextMesh t in Object.FindObjectsOfType<TextMesh> ()) {
			s.AppendFormat ("{0}/{1}: {2}\n", t.transform.parent.name, t.name, t.text);
		}
		s.AppendFormat ("level_open {0}, levelstar {1}, num_upgrade {2}, num_score {3}", Global.level_open, Global.levelstar [Global.level_select], string.Join (" ", Global.num_upgrade), Global.num_score);
		return s.ToString ();
	}

	static void Main () {
		start s = new start ();
		string line;
		// One reply line for each input line, until input ends.
		while ((line = System.Console.ReadLine ()) != null) {
			System.Console.WriteLine (s.run (line));
		}
	}
}
