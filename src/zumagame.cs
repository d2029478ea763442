/*
 * Runs one level of a ball-chain shooter. initlevel activates one level container and reads its
 * start point, shooter position, aiming line and guide lines; initall then resets counters, HUD
 * text and the path, and initPath lays evenly spaced path points along the guide lines. Each frame
 * Update dispatches on StateGame and statemenulevel to run the victory, defeat or tutorial panels,
 * or, during play, the start effect followed by spawning, moving, shooting and bonuses. Balls are
 * held by path points (pathpoint.sphera): moveSphera eases each ball onto its point, and
 * moveAllSphera shifts whole groups forward or back, checks for matches and declares defeat when
 * the last point fills. Destroyed balls, score texts and picked stars fly to HUD counters in
 * MoveBonus, which sets victory once the colour counters are full, while score, stars, upgrades
 * and open levels are shared through Global.
 */
using UnityEngine;
using TMPro;


public class zumagame : MonoBehaviour {

	/// <summary>
	/// The values select which prefab set getBall draws from; QualityGame stores one of them as an
	/// int.
	/// </summary>
	enum Quality {				//вариант графики сфер
		GeometryHD, 			//игровая графика геометрия ,а сцена без луча
		Geometry, 				//игровая графика геометрия а сцена 2d, устанавливать скрипт
		Sprite64,				//2d спрайты 64
	};

	/// <summary>
	/// Indexed by Global.hero_select in initPath, as is sUpgradeSprite on the result panel.
	/// </summary>
	public GameObject[] goHeroPrefab;
	public GameObject[] goVictoryDefaut;
	public Sprite[] sUpgradeSprite;

	/// <summary>
	/// Indexed by the colour index from GetColor; tints score texts and the next-ball indicator.
	/// </summary>
	public Color[] cColor;
	/// <summary>
	/// Per-colour count of collected balls. initall resets eight entries, so the array needs at
	/// least eight.
	/// </summary>
	public int[] numFruct;

	/// <summary>
	/// HUD objects addressed by fixed index: 0 star counter, 1 score animator, 2 to 9 colour
	/// counters, 10, 11 and 12 containers for flying stars, score texts and destroyed balls, 13
	/// victory panel, 14 defeat panel, 21 holder of mainscript, 29 result panel, 31 to 33 result
	/// stars.
	/// </summary>
	public GameObject[] goInter;

	/// <summary>
	/// Text objects addressed by fixed index: 0 is the star count shown as n/30, 1 the score, and
	/// most of the rest take localized labels in initall.
	/// </summary>
	public GameObject[] goTxt;

	public AudioClip[] soundFire;

	private GameObject pHero; // герой

	/// <summary>
	/// The three prefab arrays are indexed by colour and must line up; GetColor compares tags
	/// against the HD set and scaleSpheraUp takes goPrefabZuma[0]'s scale as full size.
	/// </summary>
	public GameObject[]     goPrefabZumaHD;
	public GameObject[] 	goPrefabZuma;
	public	GameObject[] 	goPrefabZumaSprite;
	public GameObject[]     gEffect;
	public GameObject[]     gBonus;
	public GameObject[] 	gStarEndPrefab;
	/// <summary>
	/// Only one container is active at a time; initlevel switches the others off.
	/// </summary>
	public GameObject[] 	gLevelsContainer;// контейнер уровней.
	public GameObject       shadow;
	public GameObject       sunlight;
	public GameObject 		nlo;
	public GameObject 		cells;
	/// <summary>
	/// Children are the guide line points, read in child order by initPath; the object is hidden
	/// once the path is built.
	/// </summary>
	public GameObject       goZonaLinePath;
	/// <summary>
	/// Parent of the generated path points. Child order is path order from the start, and a ball on
	/// the last point means defeat.
	/// </summary>
	public GameObject       goZonaPath;
	/// <summary>
	/// Parent for chain balls and for the fired ball once it leaves the shooter; testInsert relies
	/// on that shared parent.
	/// </summary>
	public GameObject       goZonaBalls;
	public GameObject 		goZonaRoad;
	public GameObject       goPrefabPointPath;
	public GameObject[] 	goPrefabDrawPath;
	public GameObject       goStart;
	public GameObject       lineTarget;
	public GameObject       Target;
	public AudioClip[]      Sound;
	public int              QualityGame = 0;
	public GameObject       zonaBones;
	public GameObject       showBones;
	public int              bonusNum    = 0;
	public GameObject       scoretxtsphera;
	public GameObject       scoretxtinter;
	public int              score;    //количество очков лолжно выводиься через Global.num_score
	public GameObject linesphera;
	/// <summary>
	/// Multiplies both ScaleSteep and the per-frame step in moveSphera, so ball speed grows with
	/// its square: with itemTime 0 a value of 1 gives 4.3 per second on the opening spawns, and 2
	/// gives 4.3*2*2 = 17.2, four times faster.
	/// </summary>
	public float realScaleSpeed           = 1;  //скорость сфер фактическая
	/// <summary>
	/// 0 is play, 1 victory, 2 defeat; Update also skips play for 3.
	/// </summary>
	public int StateGame        = 0;
	/// <summary>
	/// Divided by Difficulty with integer division to get each colour's goal: 40/4 gives 10, while
	/// 40/3 gives 13, so the total goal becomes 39.
	/// </summary>
	public int MaxBalls         = 40;          //количество сфер в игре
	/// <summary>
	/// Random colour draws use Random.Range(0, Difficulty), whose upper bound is exclusive, so
	/// colours run from 0 to Difficulty-1.
	/// </summary>
	public int Difficulty       = 4;          //количество цветов сфер
	[Range(0,100)]
	public int chanceBonus      = 10;
	public int bonusAdd         = 2;
	public int addscore         = 5;        //добавление очков при одной уничтоженой сфере.

	/// <summary>
	/// Counts spawned balls in the round; the first 18 use the fast step in creatSphera. Reset in
	/// RepeatGame.
	/// </summary>
	private int nBalls = 0;			//номер по порядку создоной сферы
	private int nBallsDestroy = 0; //количество уничтоженных сфер
	private int nBallsInsert = 0; //количество вставленых сфер.
	/// <summary>
	/// A ball carrying this name has just been inserted or is being rejoined: moveAllSphera runs
	/// the match check on it, and nlo_control treats the shot as finished.
	/// </summary>
	private string nameinsert = "insertsphera"; //имя того, кого вставили
	public GameObject txtnumVictory;
	public GameObject txtLevel;
	public GameObject LevelPrefab;
	public GameObject[] itemUse;
	public GameObject[] itemFire;
	/// <summary>
	/// -1 means no next colour is chosen yet, so the next reload draws both the current and the
	/// next colour.
	/// </summary>
	private int nextBall        = -1;           //цвет следующего шара.
	/// <summary>
	/// Set in Start from the prefab collider radius; drives both path spacing and shot collision.
	/// </summary>
	private float Radius        = 1f;   //вычисляемый радиус сферы.расчитывается в старте.
	private float RadiusX2      = 2f;   //вычисляемый диаметр сферы
	private float ScaleSteep    = 1;
	/// <summary>
	/// Invisible target the shot flies toward; it is destroyed after 1.5 s, and its disappearance
	/// ends a shot that hit nothing.
	/// </summary>
	private GameObject yesCells;        //цель выстрела
	private GameObject yesBall;         //шар, которым стреляем
	/// <summary>
	/// Added to realScaleSpeed wherever ball speed is computed.
	/// </summary>
	private float itemTime      = 0;
	private float time_one_effect = 0.03f; //время для одного эффекта
	/// <summary>
	/// While true, no new balls spawn and every ball is marked to move backward; deActivateItem
	/// ends it after 10 s.
	/// </summary>
	private bool backMove = false;
	/// <summary>
	/// Scratch values reused by the vSet helpers to build a Vector3, Quaternion or Color without a
	/// constructor call.
	/// </summary>
	private Vector3 v3Temp;
	private Quaternion qTemp;
	private Color cTemp;
	/// <summary>
	/// Non-zero while the start effect runs; holds the index of the road piece last lit.
	/// </summary>
	private int pre_effect = 0; //эффект в начале уровня
	private float time_pre_effect = 0;

	private float time_star_creat = 0; //время через которое создаются звезды в конце уровня.
	private int numCreatStar = 0; //количество создаваемых звезд
	private int CreatStar = 0; //число уже созданных звезд
	/// <summary>
	/// Its meaning depends on the state: during victory 0 is the star panel, 1 the result panel and
	/// 2 done; on level 0 it steps through the tutorial panels.
	/// </summary>
	private int statemenulevel = 0; //в уровне какое меню активо
	private int numStar = 0; //число звезд в коце игры.
	private float timeBackMove = 0;  //время движения сфер назад.
	/// <summary>
	/// Set when a press lands on a bonus so that the following release does not fire the loaded
	/// ball.
	/// </summary>
	private bool click_bonus = false;


	/// <summary>
	/// Returns true while the start effect runs, which blocks play in Update. Each time
	/// time_one_effect has built up, it steps to the next transform under goZonaRoad and spawns
	/// gEffect[1] one unit above it for 0.8 s. pre_effect starts at 1 and is incremented before
	/// use, so the first effect lands on ts[2]; with 100 road pieces this takes at least 99 steps
	/// of 0.03 s, about 3 s.
	/// </summary>
	bool preEffectStart() {
		if (pre_effect == 0) {
			return false;
		}
		time_pre_effect += Time.deltaTime;
		if (time_pre_effect >= time_one_effect) {
			time_pre_effect = 0;
		} else {
			return true;
		}
		Transform[] ts = goZonaRoad.GetComponentsInChildren<Transform>();
		pre_effect++;
		// The frame that ends the effect still returns true, so play starts on the next frame.
		if (pre_effect >= ts.Length) {
			pre_effect = 0;
			return true;
		}
		GameObject g = (GameObject)Instantiate (gEffect[1], vSetGetVector3(ts[pre_effect].transform.position.x, ts[pre_effect].transform.position.y + 1, ts[pre_effect].transform.position.z), Quaternion.identity);
		Destroy (g, 0.8f);
		return true;
	}



	/// <summary>
	/// An out-of-range id_level returns without changing anything. Difficulty is capped at
	/// goPrefabZuma.Length so random colours stay inside the prefab arrays. The level must contain
	/// children named startzuma, sunlightreal/sunlight, heroposition, line_path, and target and
	/// linetarget under heroposition, since each lookup is dereferenced at once.
	/// </summary>
	public void initlevel(int id_level, int difficulty, int maxBalls, float speed) {
		if (id_level >= gLevelsContainer.Length) {
			return;
		}
		if (difficulty > goPrefabZuma.Length) {
			difficulty = goPrefabZuma.Length;
		}

		for (int i = 0; i < gLevelsContainer.Length; i++) {
			gLevelsContainer [i].SetActive (false);
		}
		gLevelsContainer[id_level].SetActive (true);
		goStart 		= gLevelsContainer[id_level].transform.FindChild ("startzuma").gameObject;
		sunlight 		= gLevelsContainer[id_level].transform.FindChild ("sunlightreal").gameObject.transform.FindChild("sunlight").gameObject;
		nlo 			= gLevelsContainer[id_level].transform.FindChild ("heroposition").gameObject;
		// Cleared before initPath aims the shooter at the start point.
		nlo.transform.localRotation = Quaternion.identity;
		Target 			= nlo.transform.FindChild("target").gameObject;
		lineTarget 	= nlo.transform.FindChild("linetarget").gameObject;
		goZonaLinePath = gLevelsContainer[id_level].transform.FindChild ("line_path").gameObject;
		// Reactivated because initPath hides the guide lines after building the path.
		goZonaLinePath.SetActive (true);
		Difficulty = difficulty;
		MaxBalls = maxBalls;
		realScaleSpeed  = speed;
		initall ();
	}

	/// <summary>
	/// Resets a round. RepeatGame runs first so old balls and bonuses are cleared before initPath
	/// rebuilds the path, and pre_effect = 1 starts the intro effect for the first frames of play.
	/// </summary>
	private void initall()
	{
		pre_effect = 1;
		nextBall = -1; 
		nBallsDestroy= 0; 
		nBallsInsert = 0;
		itemTime = 0;
		backMove = false;
		RepeatGame();
		StateGame = 0;
		Global.numPickUpStar = 0;

		goTxt [0].GetComponent<TextMeshPro>().text = string.Format ("{0}/30", Global.numPickUpStar);
		initPath();
		setBonesNum();
		setLineSphera();
		lineTarget.SetActive (true);
		goInter[13].SetActive(false);
		goInter[14].SetActive(false);
		goInter[25].SetActive(false);
		goInter[26].SetActive(false);
		goInter[29].SetActive(false);
		// An untagged shooter makes nlo_control load a fresh ball.
		nlo.tag = "Untagged";
		click_bonus = false;

		if (yesBall) {
			Destroy(yesBall);
		}
		if (yesCells) {
			Destroy(yesCells);
		}
		statemenulevel = 0;
		numStar = 0;
		// Shows the first Difficulty of the eight colour counters (goInter[2] to [9]) with
		// "0/goal"; MaxBalls 40 and Difficulty 4 give "0/10". All eight numFruct entries are
		// zeroed whether shown or not.
		for (int i=0; i<8; i++) {
			if (i < Difficulty) {
				goInter[i+2].SetActive(true);
				goInter [i + 2].transform.FindChild ("numfrukt").gameObject.GetComponent<TextMeshPro> ().text = string.Format ("0/{0}", MaxBalls / Difficulty);
			} else {
				goInter[i+2].SetActive(false);
			}
			numFruct[i] = 0;
		}
		// Labels are looked up by Global.Select_Language; goTxt[15] is left out because the result
		// panel fills it.
		goTxt [2].GetComponent<TextMeshPro> ().text = Global.str_defaut[Global.Select_Language];
		goTxt [3].GetComponent<TextMeshPro> ().text = Global.str_startagain[Global.Select_Language];
		goTxt [4].GetComponent<TextMeshPro> ().text = Global.str_no[Global.Select_Language];
		goTxt [5].GetComponent<TextMeshPro> ().text = Global.str_yes[Global.Select_Language];
		goTxt [6].GetComponent<TextMeshPro> ().text = Global.str_victory[Global.Select_Language];
		goTxt [7].GetComponent<TextMeshPro> ().text = Global.str_continue[Global.Select_Language];
		goTxt [8].GetComponent<TextMeshPro> ().text = Global.dialog_help [Global.Select_Language];
		goTxt [9].GetComponent<TextMeshPro> ().text = Global.dialog_help [Global.Select_Language];
		goTxt [10].GetComponent<TextMeshPro> ().text = Global.str_continue[Global.Select_Language];
		goTxt [11].GetComponent<TextMeshPro> ().text = Global.str_continue[Global.Select_Language];
		goTxt [12].GetComponent<TextMeshPro> ().text = Global.dialog_help2 [Global.Select_Language];
		goTxt [13].GetComponent<TextMeshPro> ().text = Global.dialog_help3 [Global.Select_Language];
		goTxt [14].GetComponent<TextMeshPro> ().text = Global.dialog_upgrade [Global.Select_Language];
		goTxt [16].GetComponent<TextMeshPro> ().text = Global.str_continue[Global.Select_Language];
		goTxt [17].GetComponent<TextMeshPro> ().text = Global.dialog_nostar[Global.Select_Language];
	}

	void OnEnable()
	{
	}

	// Use this for initialization
	void Start () {
		// For example, collider radius 0.5, prefab scale 2 and own scale 1 give Radius 1 and
		// RadiusX2 2. This runs before initall because initPath spaces points by RadiusX2.
		Radius = goPrefabZumaHD [0].GetComponent<SphereCollider> ().radius * goPrefabZumaHD [0].transform.localScale.x * transform.localScale.x;
		RadiusX2 = Radius * 2;
		initall ();
	}

	/// <summary>
	/// True only on the frame the left button goes down and the nearest collider under the pointer
	/// belongs to goInter[id] itself, so each button object needs its own collider.
	/// </summary>
	private bool test_button(int id) {
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
				if (hit.transform == goInter[id].transform) {
					return true;
				}
			}
		}
		return false;
	}

	private void setStar(bool star1, bool star2, bool star3) {
		goInter [31].SetActive (star1);
		goInter [32].SetActive (star2);
		goInter [33].SetActive (star3);
	}
	// Update is called once per frame
	void Update () {
		if (StateGame == 1) {
			if (statemenulevel == 2) {
				return;
			}
			// The result panel: on its first frame it shows the earned stars, adds them to the
			// hero's upgrade points and plays a sound if any were earned.
			if (statemenulevel == 1) {
				if (goInter [29].activeSelf == false) {
					goInter [29].SetActive (true);
					lineTarget.SetActive (false);
					if (numStar > 0) {
						goTxt [17].SetActive (false);
					}
					if (numStar == 1) {
						setStar (true, false, false);
					} else if (numStar == 2) {
						setStar (true, true, false);
					} else if (numStar == 3) {
						setStar (true, true, true);
					} else {
						goTxt [17].SetActive (true);
                        setStar(false, false, false);
                    }
					// Points are capped at 100: 99 plus 2 stars gives 101, stored as 100, with the
					// max text shown.
					Global.num_upgrade [Global.hero_select] += numStar;
					if (Global.num_upgrade [Global.hero_select] > 100) {
						Global.num_upgrade[Global.hero_select] = 100;
						goTxt [15].GetComponent<TextMeshPro> ().text = Global.dialog_max [Global.Select_Language];
					} else {
						goTxt [15].GetComponent<TextMeshPro> ().text = string.Format (Global.dialog_chance[Global.Select_Language], Global.num_upgrade [Global.hero_select], numStar);
					}
					goInter [34].GetComponent<SpriteRenderer> ().sprite = sUpgradeSprite [Global.hero_select];
					if (numStar > 0) {
						AudioSource.PlayClipAtPoint (soundFire [5], transform.position);
					}
				}
				// The continue button saves through mainscript and sets statemenulevel 2, after
				// which Update returns at once for this state.
				if (test_button(30)) {
					statemenulevel = 2;
					goInter[21].GetComponent<mainscript>().next_typegame = 2;
					goInter [21].GetComponent<mainscript>().gameScenaObject [2].SetActive (true);
					AudioSource.PlayClipAtPoint (soundFire[6], transform.position);
					goInter[21].GetComponent<mainscript> ().save_game ();
					Global.star_send = true;
					goInter [29].SetActive (false);
				}
				return;
			}
			// First victory frame: stars earned are picked-up stars divided by 10 and capped at 3,
			// so 27 stars give 2 and 35 give 3. The level's best star count is kept, and the next
			// level opens when this is the highest open one, up to 75.
			if (goInter [13].activeSelf == false) {
				statemenulevel = 0;
				goInter [13].SetActive (true);
				lineTarget.SetActive (false);
				time_star_creat = 0;
				CreatStar = 0;
				numCreatStar = Global.numPickUpStar / 10;
				// For example, level_select 4 with level_open 5 satisfies 4+1 >= 5, so level_open
				// becomes 6.
				if (Global.level_select+1 >= Global.level_open) {
                    Global.level_open += 1;
                }
				if (Global.level_open >= 75) {
					Global.level_open = 75;
				}
				if (numCreatStar > 3) {
					numCreatStar = 3;
				}
				if (Global.levelstar[Global.level_select] < numCreatStar) {
					Global.levelstar[Global.level_select] = numCreatStar;
				}
				Global.refreshstar = true;
				goInter[21].GetComponent<mainscript>().setMusic (2);
				numStar = numCreatStar;
			}
			// Stars appear one at a time, the first at once (CreatStar 0) and then every 1.2 s, at
			// goInter[15], [16] and [17]. They are parented to goInter[24] so the continue button
			// can clear them.
			time_star_creat += Time.deltaTime;
			if (time_star_creat > 1.2f || CreatStar == 0) {
				if (numCreatStar > 0) {
					GameObject g2 = (GameObject)Instantiate(goInter[23], vSetGetVector3(goInter[15+CreatStar].transform.position.x, goInter[15+CreatStar].transform.position.y+0.04f, goInter[15+CreatStar].transform.position.z), goInter[15+CreatStar].transform.rotation);
					g2.transform.parent = goInter[24].transform;
					time_star_creat = 0;
					CreatStar += 1;
					numCreatStar -= 1;
					AudioSource.PlayClipAtPoint (soundFire [5], transform.position);
				}
			}
			if (test_button(20)) {
				statemenulevel = 1;
				goInter[13].SetActive (false);

				AudioSource.PlayClipAtPoint (soundFire[6], transform.position);
				foreach (Transform tg in goInter[24].transform) {
					Destroy (tg.gameObject);
				}
			}
			return;
		}
		// The defeat panel is shown once with music track 3; button 18 sets next_typegame 1 and
		// button 19 next_typegame 2 through mainscript.
		if (StateGame == 2) {
			if (goInter [14].activeSelf == false) {
				goInter [14].SetActive (true);
				lineTarget.SetActive (false);
				goInter[21].GetComponent<mainscript>().setMusic (3);
			}
			if (test_button(18)) {
				goInter[21].GetComponent<mainscript>().next_typegame = 1;
				goInter [21].GetComponent<mainscript>().gameScenaObject [1].SetActive (true);
				goInter [21].GetComponent<mainscript>().gameScenaObject [2].SetActive (true);
				AudioSource.PlayClipAtPoint (soundFire[6], transform.position);
			}
			if (test_button(19)) {
				goInter[21].GetComponent<mainscript>().next_typegame = 2;
				AudioSource.PlayClipAtPoint (soundFire[6], transform.position);
				goInter [21].GetComponent<mainscript>().gameScenaObject [2].SetActive (true);
			}
		} else if (Global.level_select == 0 && statemenulevel < 2) {
			if (statemenulevel == 0) {
				if (goInter [25].activeSelf == false) {
					goInter [25].SetActive (true);
					lineTarget.SetActive (false);
				}
				if (test_button (27)) {
					statemenulevel = 1;
					goInter [25].SetActive (false);
					AudioSource.PlayClipAtPoint (soundFire [6], transform.position);
				}
			} else if (statemenulevel == 1) {
				if (goInter [26].activeSelf == false) {
					goInter [26].SetActive (true);
					lineTarget.SetActive (false);
				}
				if (test_button (28)) {
					statemenulevel = 2;
					goInter [26].SetActive (false);
					AudioSource.PlayClipAtPoint (soundFire [6], transform.position);
					lineTarget.SetActive (true);
				}
			}
			return;
		}
		if (StateGame == 3 || StateGame == 2) {      //выиграли или проиграли - не обрабатываем
           return;
		}
    	// The intro effect holds off spawning, movement and shooting until it finishes.
    	if (preEffectStart()) {
    		return;
    	}
		creatSphera(); //создать шар
		moveSphera(); //передвинуть шар
		nlo_control(); //управление нло
		bonus();
	}

	/// <summary>
	/// Vector3 is a struct, so the caller gets its own copy even though v3Temp is reused.
	/// </summary>
	private Vector3 vSetGetVector3 (float x, float y, float z) {
		v3Temp.x = x;
		v3Temp.y = y;
		v3Temp.z = z;
		return v3Temp;
	}
	/// <summary>
	/// Components are written as given and not normalized; callers use this to zero chosen
	/// components of an existing rotation.
	/// </summary>
	private Quaternion vSetGetQuaternion (float x, float y, float z, float w) {
		qTemp.x = x;
		qTemp.y = y;
		qTemp.z = z;
		qTemp.w = w;
		return qTemp;
	}
	private Color vSetColor (float r, float g, float b, float a) {
		cTemp.r = r;
		cTemp.g = g;
		cTemp.b = b;
		cTemp.a = a;
		return cTemp;
	}

	/// <summary>
	/// With rand the id is drawn from 0 to Difficulty-1 and falls back to 0 past goPrefabZuma's
	/// length. The prefab set follows QualityGame, and any unknown value uses the HD set.
	/// </summary>
	GameObject getBall(int id, bool rand) {
		if (rand) {
			id = Random.Range (0, Difficulty);
            if (id >= goPrefabZuma.Length) {
            	id = 0;
            }
		}
		switch (QualityGame) {
			case (int)Quality.GeometryHD:
				return goPrefabZumaHD [id];
			case (int)Quality.Geometry:
				return goPrefabZuma [id];
			case (int)Quality.Sprite64:
				return goPrefabZumaSprite [id];
			default:
				return goPrefabZumaHD [id];
		}
	}
	/// <summary>
	/// Replaces the hero under the shooter, aims the shooter at the start point, clears the old
	/// points and road pieces, then walks the guide lines from goStart. Points are named by their
	/// order, "0", "1" and so on.
	/// </summary>
	void initPath() {
		if (pHero) {
			Destroy(pHero);
		}
		pHero = (GameObject)Instantiate (goHeroPrefab[Global.hero_select], nlo.transform.position, Quaternion.identity);
		pHero.transform.localRotation = vSetGetQuaternion(0f, 1, 0, pHero.transform.localRotation.w);
		pHero.transform.parent = nlo.transform;
		nlo.transform.LookAt (goStart.transform.position);
		nlo.transform.localRotation = vSetGetQuaternion(0f, 0f, nlo.transform.localRotation.z, nlo.transform.localRotation.w);
		Vector3 vPrevPoint = goStart.transform.position;
		int counter=0;
		foreach (Transform tp in goZonaPath.transform) {
			Destroy(tp.gameObject);
		}
		foreach (Transform tp in goZonaRoad.transform) {
			Destroy(tp.gameObject);
		}
		foreach (Transform tr in goZonaLinePath.transform) { 			
			// Path points are laid every RadiusX2 along each guide segment, so one point holds
			// exactly one ball; any leftover shorter than a diameter carries over to the next
			// segment. The path is capped at 102 points, even if the guide lines are longer.
			while (counter <= 101 && RadiusX2 < Vector3.Distance(vPrevPoint, tr.position)) {
				vPrevPoint = Vector3.MoveTowards(vPrevPoint, tr.position, RadiusX2);
				//обьекты направляющей
				GameObject g = (GameObject)Instantiate(goPrefabPointPath, vPrevPoint, tr.transform.rotation);
				g.transform.parent = goZonaPath.transform;
				// Scaled by this object's scale so the points match balls sized by the same
				// factor.
				g.transform.localScale = vSetGetVector3(g.transform.localScale.x*transform.localScale.x, g.transform.localScale.y*transform.localScale.y, g.transform.localScale.z*transform.localScale.z);
				g.name = counter.ToString ();
				// Each point faces along its segment, with the x rotation component then zeroed.
				g.transform.rotation = Quaternion.LookRotation (tr.position - vPrevPoint, Vector3.forward);
				g.transform.rotation = vSetGetQuaternion(0f, g.transform.rotation.y, g.transform.rotation.z, g.transform.rotation.w);
				//обьекты дороги
				g = (GameObject)Instantiate(goPrefabDrawPath[Random.Range(0, goPrefabDrawPath.Length)], vSetGetVector3(vPrevPoint.x, vPrevPoint.y - 1.2f, vPrevPoint.z), tr.rotation);
				g.transform.localScale = vSetGetVector3(g.transform.localScale.x*transform.localScale.x, g.transform.localScale.y*transform.localScale.y, g.transform.localScale.z*transform.localScale.z);
				g.transform.parent = goZonaRoad.transform;
				counter++;
			}
		}
		//линии нужны для построения пути (потом отключаем)
		goZonaLinePath.SetActive (false);

	}
	//создаем сферы
	void creatSphera () {
		Transform[] ts = goZonaPath.GetComponentsInChildren<Transform>();
		Transform tr1 = ts[1];
		if (backMove == true) {
			return;
		}
        if (!tr1) return;
        if (tr1.GetComponent<pathpoint>().sphera) return;
		GameObject go1 = (GameObject)Instantiate(getBall(0, true), goStart.transform.position, Quaternion.identity);
		go1.transform.parent = goZonaBalls.transform;
		go1.transform.localScale = Vector3.zero;
		go1.name = nBalls.ToString ();
		tr1.GetComponent<pathpoint> ().sphera = go1;
		// Opening balls move faster: with speed 1 and itemTime 0 the factor is 4.3 for the first
		// 18 and 0.8 afterwards, about 5.4 times slower.
		if (nBalls < 18) {
			ScaleSteep = 4.3f*(realScaleSpeed+itemTime);
		} else {
			ScaleSteep = 0.8f*(realScaleSpeed+itemTime);
		}
		if (nBalls == 0) {
			AudioSource.PlayClipAtPoint(Sound[0], goZonaPath.transform.position);
		}
		nBalls++;
	}

	//скалирование.
	void scaleSpheraUp (Transform scale, float speed) {
		if (scale.localScale.x < goPrefabZuma [0].transform.localScale.x) {
			scale.localScale = vSetGetVector3(scale.localScale.x+speed, scale.localScale.y+speed, scale.localScale.z+speed);
		}
		if (scale.localScale.x > goPrefabZuma [0].transform.localScale.x) {
			scale.localScale = vSetGetVector3(goPrefabZuma [0].transform.localScale.x, goPrefabZuma [0].transform.localScale.y, goPrefabZuma [0].transform.localScale.z);
		}
	}
	/// <summary>
	/// Once the x scale is at or below zero it is set to exactly zero; moveSphera tests for == 0
	/// before destroying the ball, so this clamp is what lets that test pass.
	/// </summary>
	void scaleSpheraDown (Transform scale, float speed) {
		if (scale.localScale.x > 0) {
			scale.localScale = vSetGetVector3(scale.localScale.x-speed, scale.localScale.y-speed, scale.localScale.z-speed);
		} else {
			scale.localScale = Vector3.zero;
		}
	}

	//вставка в нужное место
	void insertSphera (Transform tr1, Transform tr2, int index, Transform[] ts){
		int f = ts.Length - 1;
		if (Vector3.Distance (ts [index + 1].position, tr1.position) < Vector3.Distance (ts [index + 1].position, tr2.position)) {
			index += 1;
		}
		for (int i = index; i < ts.Length-1; i++) {
			if (ts [i].GetComponent<pathpoint> ().sphera == null) {
				f = i;
				break;
			}
		}
		for (int i=f; i > index; i --) {
			ts[i].GetComponent<pathpoint> ().sphera = ts[i-1].GetComponent<pathpoint> ().sphera;
			// mSpeed multiplies the step in moveSphera, so shifted balls close the gap six times
			// faster.
			ts[i].GetComponent<pathpoint> ().mSpeed = 6;
		}
		// The name makes moveAllSphera run the match check here and tells nlo_control the shot is
		// done.
		tr1.gameObject.name = nameinsert;
		tr1.parent = goZonaBalls.transform;
		ts[index].GetComponent<pathpoint> ().sphera = tr1.gameObject;
		ts[index].GetComponent<pathpoint> ().mSpeed = 5;
		yesBall = null;
		nBallsInsert ++;
	}

	//вращение
	void rotateSphera (Transform tr, float Rotate) {
		Transform t = tr.FindChild ("sphera");
		t.GetComponent<scsphera> ().speedRotate = Rotate;
	}

	/// <summary>
	/// True when g1, g2 and g3 all exist and each has g4's tag. If g4's collider is a trigger, any
	/// three existing balls count as a match.
	/// </summary>
	bool testDestroy(GameObject g1, GameObject g2, GameObject g3, GameObject g4) {
		if (g1 == null || g2 == null || g3 == null) {
    			return false;
    		}
    		if (g1.tag == g4.tag || g4.GetComponent<SphereCollider>().isTrigger) {
    			if (g2.tag == g4.tag || g4.GetComponent<SphereCollider>().isTrigger) {
    				if (g3.tag == g4.tag || g4.GetComponent<SphereCollider>().isTrigger) {
    					return true;
    				}
    			}
    		}
    		return false;
	}

	/// <summary>
	/// The bonus is placed 1.2 above the ball under zonaBones and removed after 10 s. Its name
	/// "bonusN" is what nlo_control and bonus() dispatch on.
	/// </summary>
	void creatOneBonus(int id_creat, pathpoint p) { 
		GameObject g = (GameObject)Instantiate (gBonus [id_creat], vSetGetVector3(p.sphera.transform.position.x, p.sphera.transform.position.y+1.2f, p.sphera.transform.position.z), gBonus [id_creat].transform.rotation);
		g.transform.parent = zonaBones.transform;
		g.transform.name = string.Format("bonus{0}", id_creat);
		Destroy (g, 10);
	}

	//при уничтожении мы также можем создать бонус
    void oneDestroySphera (pathpoint p) {   //уничтожение одной сферы
		Instantiate (gEffect[0], vSetGetVector3(p.sphera.transform.position.x-1, p.sphera.transform.position.y, p.sphera.transform.position.z), Quaternion.identity);
        if (Random.Range(0, 100) <= chanceBonus && Global.numPickUpStar < 30) {
			creatOneBonus (0, p);
		} else if (Random.Range(0, 1000) < (Global.num_upgrade[0] + 10)) {
			creatOneBonus (1, p);
		} else if (Random.Range(0, 1100) < Global.num_upgrade[1]) {
			creatOneBonus (2, p);
		} else if (Random.Range(0, 1200) < Global.num_upgrade[2]) {

			creatOneBonus (3, p);
		} else if (Random.Range(0, 1200) < Global.num_upgrade[3]) {
			creatOneBonus (4, p);
		} else if (Random.Range(0, 1500) < Global.num_upgrade[4]) {
			creatOneBonus (5, p);
		}
		nBallsDestroy ++;
		p.sphera.transform.parent = goInter[12].transform; 
		p.Init();
    }

	/// <summary>
	/// Removes every ball that shares tr's tag; bonus4 passes the loaded ball.
	/// </summary>
	public void DestoyColorSphera (Transform tr) { //уничтожить сферу определенного цвета
		foreach (Transform children in goZonaPath.transform) {
			pathpoint pt = children.GetComponent<pathpoint> ();
			if (pt.sphera && pt.sphera.tag == tr.tag) {
				oneDestroySphera(pt);
			}
		}
	}

	/// <summary>
	/// Used by bonus5.
	/// </summary>
	public void DestoyAllSphera() { //уничтожить все сферы
		foreach (Transform children in goZonaPath.transform) {
			pathpoint pt = children.GetComponent<pathpoint> ();
			if (pt.sphera) {
				oneDestroySphera(pt);
			}
		}
	}

	/// <summary>
	/// The floating text takes the ball's colour and is parented to goInter[11] for MoveBonus to
	/// fly. Global.num_score rises at once, while the shown score updates only when the text
	/// arrives.
	/// </summary>
	void setScoreNum(int add, GameObject position) {
		GameObject g = (GameObject)Instantiate (scoretxtsphera, position.transform.position, scoretxtsphera.transform.rotation);
		g.GetComponent<TextMeshPro> ().text = add.ToString ();
		g.GetComponent<TextMeshPro> ().color = cColor[GetColor(position)];
		g.transform.parent = goInter [11].transform;
		Global.num_score += add;
	}

	/// <summary>
	/// Finds the point holding destroy, then removes it and up to radius occupied points on each
	/// side within the path: radius 2 at index 10 covers 8 to 12. Because i-j must stay above 0,
	/// ts[0], the path parent, is never touched.
	/// </summary>
	public void DestroySelectSphera( Transform destroy, int radius) { //уничтожение сферы и соседних в радиусе.
		Transform[] ts = goZonaPath.GetComponentsInChildren<Transform>();
		for (int i = 1; i < ts.Length; i++) {
			pathpoint p = ts [i].GetComponent<pathpoint> ();
			if (p && p.sphera && p.sphera.transform == destroy) {
				Instantiate(gEffect[2], vSetGetVector3(p.sphera.transform.position.x, p.sphera.transform.position.y, -200), Quaternion.identity);
				oneDestroySphera(p);
				for (int j=1; j <= radius; j++) {
					if ((i+j) < ts.Length) {
						p = ts [i + j].GetComponent<pathpoint>();
						if (p && p.sphera) {
							oneDestroySphera(p);
						}
					}
					if ((i-j) > 0) {
						p = ts [i - j].GetComponent<pathpoint>();
						if (p && p.sphera) {
							oneDestroySphera(p);
						}
					}
				}
			}
		}
	}

	void getColor() {
		
	}
	//уничтожаем шары
	void DestroySphera(Transform[] ts, int index, GameObject tag) {
		bool test_exit = false;
		GameObject g1 = null, g2 = null, g3 = null;
		int numDestroy = 1;
		if (index < ts.Length-1) {
			g1 = ts[index+1].GetComponent<pathpoint> ().sphera;
		}
		if (index > 1) {
			g2 = ts[index-1].GetComponent<pathpoint> ().sphera;
		}
		g3 = ts [index].GetComponent<pathpoint> ().sphera;
		test_exit = testDestroy (g1, g2, g3, tag);
		//если шар вставился не по середине
		if (test_exit == false && index+2 < ts.Length) {
			// Covers a ball placed at the end of a run rather than in its middle.
			test_exit = testDestroy (g3, g1, ts[index+2].GetComponent<pathpoint> ().sphera, tag);
		}
		if (test_exit == false && index-2 > 0) {
			test_exit = testDestroy (g3, g2, ts[index-2].GetComponent<pathpoint> ().sphera, tag);
		}
		if (test_exit == false) {
			return;
		}
		AudioSource.PlayClipAtPoint(Sound[2], goZonaPath.transform.position);
		// oneDestroySphera clears the path point, so the score text is placed at g3, read before
		// it.
		if (g3) {
			oneDestroySphera(ts [index].GetComponent<pathpoint> ());
		}
		//проверить до конца
		for (int i=index+1; i < ts.Length-1; i ++) {
			pathpoint p = ts [i].GetComponent<pathpoint>();
			if (p.sphera && p.sphera.tag == tag.tag) {
				oneDestroySphera(p);
				numDestroy ++;
			} else {
				break;
			}
		}
		for (int i=index-1; i > 0; i --) {
			pathpoint p = ts [i].GetComponent<pathpoint>();
			if (p.sphera && p.sphera.tag == tag.tag) {
				oneDestroySphera(p);
				numDestroy ++;
			} else {
				break;
			}
		}
		setScoreNum(addscore*numDestroy, g3);
	}
	//двигаемся
	void setMove(pathpoint path1,pathpoint path2) {
		path2.sphera = path1.sphera;
		if (path1.direction == true) {
			path2.mSpeed = path1.mSpeed;
		} else {
			path2.mSpeed = 0;
		}
		path2.direction = path1.direction;
		path1.direction = false;
		path1.Init();
	}
	//проверяем может быть сдвинуть шары вперед (к финишу)
	bool testMoveForward(Transform[] ts) {
		bool directBack = false;
		for (int i = 1; i < ts.Length-1; i++) {
			GameObject sp = ts [i].GetComponent<pathpoint> ().sphera;
			if (sp && ts [i].GetComponent<pathpoint> ().direction == false && ts [i].position != sp.transform.position) {
				return false;
			}
			if (ts [i].GetComponent<pathpoint> ().direction == false) {
				directBack = true;
			}
		}
		return directBack;
	}

	/// <summary>
	/// Mirrors testMoveForward for points marked direction true, which mark balls moving back
	/// toward the start.
	/// </summary>
	bool testMoveBack(Transform[] ts) {
		bool directBack = false;
		for (int i = 1; i < ts.Length-1; i++) {
			GameObject sp = ts [i].GetComponent<pathpoint> ().sphera;
			if (sp && ts [i].GetComponent<pathpoint> ().direction == true && ts [i].position != sp.transform.position) {
				return false;
			}
			if (ts [i].GetComponent<pathpoint> ().direction == true) {
				directBack = true;
			}
		}
		return directBack;
	}

	/// <summary>
	/// First point holding a ball that moves forward, or 1 when none is found.
	/// </summary>
	int getMoveStartForward(Transform[] ts) {
		for (int i=1; i < ts.Length; i++) {
			pathpoint p = ts [i].GetComponent<pathpoint> ();
			if (p.sphera && p.direction == false) {
				return i;
			}
		}
		return 1;
	}

	/// <summary>
	/// Scans from the finish for the last ball moving back, or returns the last index.
	/// </summary>
	int getMoveStartBack(Transform[] ts) {
		for (int i = ts.Length-1; i > 1; i--) {
			pathpoint p = ts [i].GetComponent<pathpoint> ();
			if (p.sphera && p.direction == true) {
				return i;
			}
		}
		return ts.Length-1;
	}

	/// <summary>
	/// Returns the point just before the first gap at or after index, which is the end of the
	/// group, or 0 when the gap is point 1 or there is no gap. Example: balls on 1 to 5 with 6
	/// empty return 5, and moveAllSphera shifts 5 to 6 down to 1 to 2, freeing point 1 for
	/// creatSphera. Only this first group is pushed.
	/// </summary>
	int numMoveForward(Transform[] ts, int index) {
		for (int i = index; i < ts.Length; i++) {
			pathpoint p = ts [i].GetComponent<pathpoint> ();
			if (!p.sphera) {
				if (i > 1) {
					return i-1;
				}
				break;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the point after the first gap below index, or the last index if there is none.
	/// Example: a group on 7 to 12 with 6 empty gives 7, then moves 7 to 6 up through 12 to 11, so
	/// each target is already free.
	/// </summary>
	int numMoveBack(Transform[] ts, int index) {
		for (int i = index; i > 0; i--) {
			pathpoint p = ts [i].GetComponent<pathpoint> ();
			if (!p.sphera) {
				return i+1;
			}
		}
		return ts.Length-1;
	}

	/// <summary>
	/// Finds the first gap: a ball followed by an empty point. At the next ball after the gap, if
	/// its colour matches the ball before the gap, both are renamed nameinsert and every ball from
	/// there to the finish is set moving back at speed 5. A different colour resets the search, and
	/// the loop stops after the first join.
	/// </summary>
	void fastenSphera(Transform[] ts) {
		int startTwo= 0;
		for (int i = 1; i < ts.Length-2; i++) {
			pathpoint p1 = ts [i].GetComponent<pathpoint> ();
			pathpoint p2 = ts [i+1].GetComponent<pathpoint> ();
			if (!p1.sphera) {
				continue;
			}
			if (p1.sphera && !p2.sphera && startTwo == 0) {
				startTwo = i;
			} else if (startTwo > 0) {
				pathpoint pt = ts [startTwo].GetComponent<pathpoint> ();
				if (p1.sphera.tag == pt.sphera.tag) {
					p1.sphera.name = nameinsert;
					pt.sphera.name = nameinsert;
					for (int j = i; j < ts.Length-1; j++) {
						pathpoint p3 = ts [j].GetComponent<pathpoint> ();
						if (p3.sphera) {
							p3.direction = true;
							p3.mSpeed = 5;
						}
					}
					break;
				}
				startTwo = 0;
			}
		}
	}

	/// <summary>
	/// A ball on the last point is defeat. A forward step shifts the first group one point,
	/// iterating from its end so no ball overwrites another, then match-checks each renamed ball
	/// past point 1 and looks for groups to rejoin. A backward step first stops pull-back on
	/// contact, then shifts the back group toward the start.
	/// </summary>
	void moveAllSphera(Transform[] ts) {
		if (ts [ts.Length - 1].GetComponent<pathpoint> ().sphera) {
			StateGame = 2;
			return;
		}
		if (testMoveForward(ts)) { //если можно двигаться вперед
			int numStart = getMoveStartForward (ts);
			int numEnd = numMoveForward (ts, numStart);
			for (int i=numEnd; i>=numStart; i --) {
				setMove(ts[i].GetComponent<pathpoint>(), ts[i+1].GetComponent<pathpoint>());
			}
			for (int i=1; i < ts.Length; i++) {
				pathpoint pt = ts [i].GetComponent<pathpoint> ();
				if (pt.sphera && pt.sphera.name == nameinsert && i > 1) {
					DestroySphera(ts, i, pt.sphera);
				}
			}
			fastenSphera(ts);
		}
		if (testMoveBack (ts)) { //если можно двигаться назад
			for (int i=1; i < ts.Length-1; i ++) {
				pathpoint p1 = ts [i].GetComponent<pathpoint> ();
				pathpoint p2 = ts [i + 1].GetComponent<pathpoint> ();
				// Where a forward ball is directly followed by a backward one, that backward run
				// is switched to forward with speed 0, so a pulled-back group halts when it meets
				// the chain.
				if (p1.sphera && p2.sphera && p1.direction != p2.direction) {
					for (int j=i+1; j < ts.Length; j++) {
						pathpoint p3 = ts [j].GetComponent<pathpoint> ();
						if (p3.sphera && p3.direction == true) {
							p3.direction = false;
							p3.mSpeed = 0;
						} else {
							break;
						}
					}
				}
			}
			int numStart = getMoveStartBack (ts);
			int numEnd = numMoveBack (ts, numStart);
			for (int i=numEnd; i<=numStart; i++) {
				setMove(ts[i].GetComponent<pathpoint>(), ts[i-1].GetComponent<pathpoint>());
			}
		}

	}
	//проверяем соединены ли шары снизу
	bool testConnection (Transform[] ts, int index) {
		for (int i = index; i > 0; i--) {
			if (!ts[i].GetComponent<pathpoint> ().sphera) {
				return true;
			}
		}
		return false;
	}
	//проверяем могут ли двигаться шары
	bool testMove(pathpoint path,Transform t, Transform[] ts, int index) {
		if (!path.sphera) {
			return false;
		}
		if (path.sphera.transform.position == t.position) {
			return false;
		}
		return true;
	}
	//проверяем надо ли вставить шар
	bool testInsert(GameObject go1, GameObject go2) {
		if (go1 == null || go2 == null) {
			return false;
		}
		if (go1.transform.parent != go2.transform.parent) {
			return false;
		}
		if (circlesColliding ( go1.transform.position.x, go1.transform.position.z, Radius, go2.transform.position.x, go2.transform.position.z, Radius)) {
			return true;
		}
		return false;
	}
	//устанавливаем направление всем шарам
	void setMoveAll(bool direction) {
		foreach (Transform children in goZonaPath.transform) {
			pathpoint pt = children.GetComponent<pathpoint>();
			if (pt.sphera) {
				pt.direction = direction;
				pt.mSpeed = 0;
			}
		}
	}
	//двигаем шары
	void moveSphera() {
		Transform[] ts = goZonaPath.GetComponentsInChildren<Transform>();
		int numPath = 1;        //индекс обьекта в пути
		foreach (Transform children in goZonaPath.transform) { 
			float addScale = ScaleSteep*Time.deltaTime*(realScaleSpeed+itemTime);
			pathpoint pt = children.GetComponent<pathpoint> ();
			if (testInsert (pt.sphera, yesBall)) {
				insertSphera (yesBall.transform, pt.sphera.transform, numPath, ts);
			}
			if (testMove (pt, children, ts, numPath)) {
				if (pt.mSpeed != 0) {
					addScale *= pt.mSpeed;
				}
				pt.sphera.transform.position = Vector3.MoveTowards (pt.sphera.transform.position, children.transform.position, addScale);
				if (pt.direction == true) {
					rotateSphera (pt.sphera.transform, -addScale*150);
					// Backward balls on points 1 and 2 shrink and are destroyed at zero scale;
					// forward balls on points 1 to 4 grow to full size.
					if (numPath < 3) {
						scaleSpheraDown(pt.sphera.transform, addScale);
						if (pt.sphera.transform.localScale.x == 0) {
							Destroy (pt.sphera);
							pt.Init ();
						}
					}
				} else {
					if (numPath < 5) {
						scaleSpheraUp(pt.sphera.transform, addScale);
					}
					rotateSphera (pt.sphera.transform, addScale*100);
				}	
			}
			numPath++;
		}
		moveAllSphera (ts);
	}
	//получить определенную сферу
	Transform GetSphera(int id) {
		int i = 0;
		foreach (Transform children in goZonaBalls.transform) {
			if (i == id) {
				return children;
			}
			i++;
		}
		return null;
	}
	//получить
	scsphera GetSphera (Transform tr) {
		Transform t = tr.transform.FindChild ("sphera");
		if (t) {
			scsphera sp = t.GetComponent<scsphera> ();
			return sp;
		}
		return null;
	}
	//соединение
	bool circlesColliding(float px1, float py1, float radius1, float px2, float py2, float radius2)
	{
		float xd = px2 - px1;
		float yd = py2 - py1;
		
		float sumOfRadii = radius1 + radius2;
		if ((xd*xd) + (yd*yd) < (sumOfRadii * sumOfRadii))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The effect appears addy above the shooter for 4 s, and the bonus is removed without counting
	/// as a star.
	/// </summary>
	void creatBonusEffect(GameObject hit, int id_effect, int id_sound, float addy) {
		GameObject g = (GameObject)Instantiate (gEffect [id_effect], vSetGetVector3(nlo.transform.position.x, nlo.transform.position.y+addy, nlo.transform.position.z), gEffect [id_effect].transform.rotation);
		AudioSource.PlayClipAtPoint (Sound [id_sound], goZonaPath.transform.position);
		DestroyBonus (hit, 3, false);
		Destroy (g, 4);
	}

	/// <summary>
	/// Driven by the shooter's tag: "Untagged" loads a ball, "yesBall" aims and fires on release,
	/// and "fireBall" flies the shot. Its collider is disabled during raycasts so the ray passes
	/// through it. A press on a bonus fires that power and ends the frame's handling, so the press
	/// does not aim.
	/// </summary>
	void nlo_control() { //управление нло
		if (controlItemGame ()) {
			return;
		}
		if (Input.GetMouseButton (0)) {
			nlo.GetComponent<CapsuleCollider>().enabled = false;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
				if (hit.transform.tag == "bonus") {
					click_bonus = true;
					// bonus5 clears every ball, bonus4 clears the loaded ball's colour, bonus3
					// pulls the chain back for 10 s, and bonus2 and bonus1 fire with radius 3 and
					// 2. Any other name counts as a collected star.
					if (hit.transform.name == "bonus5") {
						creatBonusEffect(hit.transform.gameObject, 7, 9, 0);
						DestoyAllSphera();
					} else if (hit.transform.name == "bonus4") {
						creatBonusEffect(hit.transform.gameObject, 6, 9, 2);
						DestoyColorSphera(yesBall.transform);
					} else if (hit.transform.name == "bonus3") {
						creatBonusEffect(hit.transform.gameObject, 5, 8, 5.5f);
						setMoveAll (true);
						backMove = true;
						timeBackMove = 0;
					} else if (hit.transform.name == "bonus2") {
						DestroyBonus(hit.transform.gameObject, 3, false);
						creatFire(4, 7, 3);
					} else if (hit.transform.name == "bonus1") {
						DestroyBonus(hit.transform.gameObject, 3, false);
						creatFire(9, 7, 2);
					} else {
						DestroyBonus(hit.transform.gameObject, 3, true);
					}
					return;
				}
			}
			nlo.GetComponent<CapsuleCollider>().enabled = true;
		} 
		// если шар отработал
		if (yesBall == null || (yesBall && yesBall.transform.name == nameinsert)) {
			nlo.tag = "Untagged";

		}
		//если нужно создать шар
		if (nlo.tag == "Untagged" && yesBall == null) {
			int id_create = 0;
			// After the first reload the current colour is the previous next colour: nextBall 2
			// loads colour 2 and draws a new next.
			if (nextBall < 0) {
				id_create = Random.Range (0, Difficulty);
				nextBall = Random.Range (0, Difficulty);
			} else {
				id_create = nextBall;
				nextBall = Random.Range (0, Difficulty);
			}
			// The loaded ball is scaled like the path, held at a fixed offset under the shooter,
			// and has its shadow hidden until fired.
			yesBall = (GameObject)Instantiate (getBall(id_create, false), vSetGetVector3(0,0,0), Quaternion.identity);
			yesBall.transform.localScale = vSetGetVector3( yesBall.transform.localScale.x*transform.localScale.x, yesBall.transform.localScale.y*transform.localScale.y, yesBall.transform.localScale.z*transform.localScale.z);
			nlo.tag = "yesBall";
			yesBall.transform.parent = nlo.transform;
			yesBall.transform.localPosition = vSetGetVector3 (0, 0.14f, -0.9f);
			yesBall.transform.FindChild ("shadowsphera").gameObject.SetActive (false);
			// GetColor matches goPrefabZuma tags against the HD set, so the prefab sets must share
			// tags.
			Transform tcolor = nlo.transform.FindChild ("colornextball");
			if (tcolor) {
				tcolor.GetComponent<SpriteRenderer> ().color = cColor [GetColor (goPrefabZuma[nextBall])];
			}
			// The aim line and target take the colour of the ball's effect sprite.
			tcolor = yesBall.transform.FindChild ("effect");
			if (tcolor) {
				SpriteRenderer spr = Target.GetComponent<SpriteRenderer>();
				Color spc = tcolor.GetComponent<SpriteRenderer>().color;
				lineTarget.GetComponent<SpriteRenderer>().color = spc;
				spr.color = spc;
			}
		} else if (nlo.tag == "yesBall") {
			nlo.GetComponent<CapsuleCollider>().enabled = false;
			//считаем угол
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
				//считаем выстрел
					if (click_bonus == false && Input.GetMouseButtonUp (0) && yesCells == null && yesBall) {
						yesCells = (GameObject)Instantiate (cells, vSetGetVector3(hit.point.x, goStart.transform.position.y, hit.point.z), Quaternion.identity);
						yesCells.transform.LookAt (nlo.transform.position);
						yesCells.transform.localRotation = vSetGetQuaternion(0f, yesCells.transform.localRotation.y, 0f, yesCells.transform.localRotation.w);
						yesCells.transform.Translate (Vector3.back * 50);
						Destroy (yesCells, 1.5f);
						nlo.tag = "fireBall";
						yesBall.transform.parent = goZonaBalls.transform;
						if (pHero) {
							pHero.GetComponent<Animation>().Play("Jump");
						}
						yesBall.transform.FindChild ("shadowsphera").gameObject.SetActive (true);
						AudioSource.PlayClipAtPoint(Sound[11], transform.position);
					} else if (Input.GetMouseButtonUp (0)) {
						click_bonus = false;
					}
					// While held, the shooter turns toward the pointer, keeping only the z and w
					// rotation components.
					if (Input.GetMouseButton (0)) {
						nlo.transform.LookAt (hit.point);
						nlo.transform.localRotation = vSetGetQuaternion(0f, 0f, nlo.transform.localRotation.z, nlo.transform.localRotation.w);
					}
			}
			nlo.GetComponent<CapsuleCollider>().enabled = true;
		} else if (nlo.tag == "fireBall") {
			if (yesCells && yesBall && yesBall.transform.name != nameinsert) {
				yesBall.transform.position = Vector3.MoveTowards (yesBall.transform.position, yesCells.transform.position, 25 * Time.deltaTime);
			}
			// A shot whose target has expired without an insert is removed, and the shooter
			// reloads.
			if (yesCells == null && yesBall && yesBall.transform.name != nameinsert) {
				Destroy (yesBall);
				nlo.tag = "Untagged";
			}
		}
		//вращаем шар
		if (yesBall) {
			rotateSphera (yesBall.transform, 2*Time.timeScale);
		}
		//стрелка
		Vector3 posLine = vSetGetVector3(lineTarget.transform.position.x, lineTarget.transform.position.y-0.5f, lineTarget.transform.position.z);
		RaycastHit hitlaser;
		if (Physics.Raycast(posLine, lineTarget.transform.TransformDirection(Vector3.up), out hitlaser, 25))
		{
			if (hitlaser.transform.gameObject.layer == 9) {
				Target.transform.position = vSetGetVector3(hitlaser.transform.position.x, Target.transform.position.y, hitlaser.transform.position.z);
				float dist =Vector3.Distance(lineTarget.transform.position, Target.transform.position);
				lineTarget.transform.localScale = vSetGetVector3(lineTarget.transform.localScale.x, dist / 2, lineTarget.transform.localScale.z);
			}
		} 
		// Debug.DrawRay shows only in the editor's Scene view.
		Debug.DrawRay(posLine, lineTarget.transform.TransformDirection(Vector3.up) * 25, Color.green);
		// Spins the target 100 degrees per second.
		Target.transform.Rotate (Vector3.back * (Time.deltaTime * 100));
	}
    //перемещение собранных звезд, очков и сфер к счетчикам
    void MoveBonus() {
		foreach (Transform children in goInter[10].transform) { 
			children.position = Vector3.MoveTowards(children.position, goInter[0].transform.position, 20*Time.deltaTime);
			if (Vector3.Distance(children.position, goInter[0].transform.position) < 0.01f) {
				Instantiate (gEffect[2], children.transform.position, gEffect[2].transform.rotation);
				goInter[0].GetComponent<Animator>().Play(Animator.StringToHash("upstar"));
				if (Global.numPickUpStar <= 30) {
                    goTxt[0].GetComponent<TextMeshPro>().text = string.Format("{0}/30", Global.numPickUpStar);
                }
				Destroy(children.gameObject);
			}
		}
		foreach (Transform children in goInter[11].transform) { 
			children.position = Vector3.MoveTowards(children.position, goTxt[1].transform.position, 20*Time.deltaTime);
			if (Vector3.Distance(children.position, goTxt[1].transform.position) < 10) {
				children.localScale = Vector3.MoveTowards(children.localScale, goTxt[1].transform.localScale, 5*Time.deltaTime);
			}
			if (Vector3.Distance(children.position, goTxt[1].transform.position) < 0.2) {
				goTxt[1].GetComponent<TextMeshPro>().text = Global.num_score.ToString ();
				goInter[1].GetComponent<Animator>().Play(Animator.StringToHash("upstar"));
				Destroy(children.gameObject);
			}
		}
		int addlen = 0;
		foreach (Transform children in goInter[12].transform) { 
			int id_fruct = GetColor(children.gameObject);
			Vector3 posLen = goInter [id_fruct+2].transform.position;
			children.position = Vector3.MoveTowards(children.position, vSetGetVector3(posLen.x-0.4f, posLen.y, posLen.z), (30 + (addlen*5))*Time.deltaTime);
			if (Vector3.Distance(children.position, posLen) < 25) {
				children.localScale = Vector3.MoveTowards(children.localScale, vSetGetVector3(0.1f, 0.1f, 0.1f), 0.5f*Time.deltaTime);
			}
			if (Vector3.Distance(children.position, vSetGetVector3(posLen.x-0.4f, posLen.y, posLen.z)) < 0.5) {
				goInter[id_fruct+2].GetComponent<Animator>().Play(Animator.StringToHash("bascetiter"));
				// The counter is incremented inside the format call and capped at the goal: with
				// goal 10, 9 becomes "10/10", and later balls of that colour add nothing.
				if (numFruct[id_fruct] < (MaxBalls/Difficulty)) {
					goInter[id_fruct+2].transform.FindChild("numfrukt").transform.GetComponent<TextMeshPro>().text = string.Format("{0}/{1}", numFruct[id_fruct]+=1, MaxBalls/Difficulty);
				}
				int count_fruct_all = 0;
				// Victory needs the capped counts to total goal*Difficulty, 40 for goal 10 and
				// four colours, which requires every colour to be full.
				for (int i=0; i < Difficulty; i ++) {
					count_fruct_all += numFruct[i];
					if (count_fruct_all >= (MaxBalls/Difficulty)*Difficulty) {
						StateGame = 1;
						statemenulevel = 0;
					}
				}
				Destroy(children.gameObject);
			}
			addlen ++;
		}
	}
	//уничтожаем бонусы
	void DestroyBonus(GameObject goBonus, int id_sound, bool destroyAddBonus) {
		if (destroyAddBonus == true) {
			Global.numPickUpStar += 1;
			Instantiate (gEffect[2], goBonus.transform.position, gEffect[2].transform.rotation);
			AudioSource.PlayClipAtPoint (Sound [id_sound], goZonaPath.transform.position);
			goBonus.transform.parent = goInter [10].transform;
			goBonus.transform.tag = "Untagged";
		} else {
			Destroy (goBonus);
		}
	}

	void setBonesNum() {
	}

	/// <summary>
	/// Each tagged bonus drifts toward sunlight at 4 per second. Its collider is disabled during a
	/// 1-unit raycast to the left so the ray does not hit itself. Reaching "sunlight" discards it;
	/// touching "heroposition" collects a star, while power bonuses there are discarded.
	/// </summary>
	void bonus() {
		MoveBonus ();
		foreach (Transform children in zonaBones.transform) { 
			if (children.tag == "bonus") {
				children.transform.position = Vector3.MoveTowards(children.transform.position, sunlight.transform.position, 4*Time.deltaTime);
				children.transform.GetComponent<SphereCollider>().enabled = false;
				RaycastHit hit;
				if (Physics.Raycast(children.transform.position, Vector3.left, out hit, 1))
				{
					if (hit.transform.name == "sunlight") {
						DestroyBonus(children.transform.gameObject, 4, false);
					} else if (hit.transform.name == "heroposition") {
						if (children.transform.name == "bonus5" || children.transform.name == "bonus4" || children.transform.name == "bonus3" || children.transform.name == "bonus2" || children.transform.name == "bonus1") {
							DestroyBonus(children.transform.gameObject, 3, false);
						} else {
							DestroyBonus(children.transform.gameObject, 3, true);
						}
					}
				}
				children.transform.GetComponent<SphereCollider>().enabled = true;
				if (children.transform.position == sunlight.transform.position) {
					DestroyBonus(children.transform.gameObject, 4, false);
				}
			}
		}
	}

	/// <summary>
	/// Colour index is the first HD prefab with the same tag; an unmatched tag gives 0.
	/// </summary>
	int GetColor(GameObject obj) {
		for (int i=0; i<goPrefabZumaHD.Length; i++) {
			if (obj.tag == goPrefabZumaHD [i].tag) {
				return i;
			}
		}
		return 0;
	}

	void setLineSphera() {
	}

	/// <summary>
	/// Updates the level label and its shadow, and shows a LevelPrefab banner over the path,
	/// keeping the prefab's own z, for 5 s.
	/// </summary>
	public void setTxtLevel(string txt) {//когда выбрали уровень пишется номер уровня
		txtLevel.transform.FindChild ("shadow").gameObject.GetComponent<TextMesh> ().text = txtLevel.GetComponent<TextMesh> ().text = txt;
		GameObject g = (GameObject)Instantiate (LevelPrefab, vSetGetVector3(goZonaPath.transform.position.x, goZonaPath.transform.position.y, LevelPrefab.transform.position.z), Quaternion.identity);
		g.transform.FindChild ("txtlevel1").gameObject.GetComponent<TextMesh> ().text = txt;
		g.transform.FindChild ("txtlevel2").gameObject.GetComponent<TextMesh> ().text = txt;
		g.transform.FindChild ("txtlevel3").gameObject.GetComponent<TextMesh> ().text = txt;
		Destroy (g, 5);
	}

 	/// <summary>
 	/// The fire effect starts at the aim line facing the shooter's way and is handed this object,
 	/// the target and the radius; it is removed after 2 s.
 	/// </summary>
 	void creatFire(int idFire, int idSound, int radius) { //огонь
		GameObject g = (GameObject)Instantiate (gEffect[idFire], lineTarget.transform.position, nlo.transform.rotation);
		g.GetComponent<itemfire>().setfireitem(this.gameObject, Target, radius);
		AudioSource.PlayClipAtPoint (Sound[idSound], goZonaPath.transform.position);
		Destroy (g.gameObject, 2);
	}

	int getUpgradeItem(int id_item) {
		return Global.num_upgrade [id_item];
	}

	/// <summary>
	/// Every frame for up to 10 s all balls are re-marked to move back; once past 10 s they are set
	/// forward and the pull-back ends, so a bonus3 at time 0 ends on the first frame past 10 s.
	/// </summary>
	void deActivateItem() { 
		// движение сфер назад ограничено по времени
		if (backMove) {
			timeBackMove += Time.deltaTime;
			if (timeBackMove > 10) {
				setMoveAll (false);
				backMove = false;
            } else {
                setMoveAll(true);
				backMove = true;
            }
		}
	}

	/// <summary>
	/// Runs the pull-back timer and returns false, so nlo_control always continues.
	/// </summary>
	bool controlItemGame() {
		deActivateItem ();
		return false;
	}

    /// <summary>
    /// Grades by how far from the finish the farthest ball is: with 101 transforms the step is
    /// 30.3, so a ball at index 70 gives 1 star, at 40 gives 2 and at 20 gives 3. An empty path
    /// gives 3.
    /// </summary>
    public int getStarVictory() {
    	Transform[] ts = goZonaPath.GetComponentsInChildren<Transform> ();
    	float starStep = ts.Length * 0.3f;
        for (int i = ts.Length-1; i > 0; i--) {
            pathpoint p = ts[i].GetComponent<pathpoint>();
            if (p.sphera) {
                if (i > starStep*2) {
                    return 1;
                }
                if (i > starStep) {
                    return 2;
                }
                return 3;
            }
        }
        return 3;
    }

	private void init_weapon() {
		// The power-up buttons come back ready at each level start.
		for (int i = 0; i < itemUse.Length; i++) {
			itemUse [i].GetComponent<item> ().initItem ();
		}
	}
	//инициализация проигрыша.
	public void RepeatGame() {
		Transform[] ts = goZonaPath.GetComponentsInChildren<Transform> ();
		for (int i=1; i<ts.Length; i++) {
			pathpoint pt = ts[i].GetComponent<pathpoint>();
			if (pt.sphera) {
				Destroy (pt.sphera);
				pt.Init ();
			}
		}
		if (zonaBones.activeSelf == false) {
			zonaBones.SetActive(true);
		}
		foreach (Transform children in zonaBones.transform) {
			Destroy (children.gameObject);
		}
		foreach (Transform children in goInter[10].transform) {
			Destroy (children.gameObject);
		}
		foreach (Transform children in goInter[11].transform) {
			Destroy (children.gameObject);
		}
		foreach (Transform children in goInter[12].transform) {
			Destroy (children.gameObject);
		}
		nBalls = 0;
		StateGame = 0;
		nBallsDestroy = 0;
		init_weapon ();
	}
}
