using UnityEngine;


public class mainscript : MonoBehaviour {

	public zumagame zuma;               //уровень
	public GameObject[] gameScenaObject; //экраны по типу игры: 1 уровень, 2 карта
	public AudioClip[] music;           //музыка по номеру трека
	public int next_typegame = 0;       //какой экран открыть: 1 уровень, 2 карта, 0 ничего

	// Use this for initialization
	void Start () {
		// Progress saved by save_game is read back into Global.
		Global.level_open = PlayerPrefs.GetInt ("level_open", Global.level_open);
		// Keys match save_game; a missing key keeps the current Global value.
		for (int i = 0; i < Global.levelstar.Length; i++) {
			Global.levelstar [i] = PlayerPrefs.GetInt (string.Format ("levelstar{0}", i), Global.levelstar [i]);
		}
		for (int i = 0; i < Global.num_upgrade.Length; i++) {
			Global.num_upgrade [i] = PlayerPrefs.GetInt (string.Format ("num_upgrade{0}", i), Global.num_upgrade [i]);
		}
		Global.num_score = PlayerPrefs.GetInt ("num_score", Global.num_score);
	}

	// Update is called once per frame
	void Update () {
		if (next_typegame == 0) {
			return;
		}
		// Only the screen of the new game type stays active.
		Global.typeGame = next_typegame;
		for (int i = 0; i < gameScenaObject.Length; i++) {
			// gameScenaObject is indexed by typeGame, so only one screen stays active.
			gameScenaObject [i].SetActive (i == Global.typeGame);
		}
		if (Global.typeGame == 1) {
			// initlevel gets zumagame's current Difficulty, MaxBalls and realScaleSpeed;
			// level_select 0 is shown as level 1.
			zuma.initlevel (Global.level_select, zuma.Difficulty, zuma.MaxBalls, zuma.realScaleSpeed);
			zuma.setTxtLevel (string.Format (Global.dialog_level [Global.Select_Language], Global.level_select + 1));
		}
		// Cleared so the switch runs once per request.
		next_typegame = 0;
	}

	public void save_game () {
		PlayerPrefs.SetInt ("level_open", Global.level_open);
		for (int i = 0; i < Global.levelstar.Length; i++) {
			PlayerPrefs.SetInt (string.Format ("levelstar{0}", i), Global.levelstar [i]);
		}
		for (int i = 0; i < Global.num_upgrade.Length; i++) {
			PlayerPrefs.SetInt (string.Format ("num_upgrade{0}", i), Global.num_upgrade [i]);
		}
		PlayerPrefs.SetInt ("num_score", Global.num_score);
		PlayerPrefs.Save ();
	}

	public void setMusic (int id) {
		if (Global.music_onoff) {
			AudioSource audio = GetComponent<AudioSource> ();
			// id must index music; nothing plays while music is off.
			audio.clip = music [id];
			audio.Play ();
		}
	}
}
