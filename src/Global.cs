/*
 * Holds the game's shared state as static fields: score and progress counters, sound and music
 * switches, profile fields, friend data, upgrade and level arrays, and fixed interface text. Most
 * text arrays carry one translation per language, in the order Russian, English, then others.
 * Their lengths vary from three to six entries, so an index valid for one array may be out of
 * range for another. Static fields keep their values as long as the type stays loaded, so every
 * script that reads them sees the same data.
 */
using UnityEngine;

/// <summary>
/// Only music needs an instance; every other member is reached through the type itself.
/// </summary>
public class Global 
{
    public AudioClip music;

    /// <summary>
    /// The counters start at zero and change only when other code assigns them.
    /// </summary>
    public static int num_score = 0;
    public static int num_bunny = 0;
    public static int max_bunny = 0;
    public static bool sound_onoff = true;
    public static bool dead_player = false;
    /// <summary>
    /// The profile strings stay null until they are filled in.
    /// </summary>
    public static string vk_name = null;
    public static string vk_id = null;
    public static string vk_photo = null;
	public static int visits = 0;
	public static bool star_send = false;
	public static bool music_onoff = true;
	public static bool score_refresh = true;

	/// <summary>
	/// These single strings have Russian text only and no translations.
	/// </summary>
	public static string str_next = "Еще";
	public static string str_back = "Назад";
	public static string str_close="Закрыть";
	
	public static string str_shop="ПОДАРКИ";
	/// <summary>
	/// The {0} placeholders are filled by string.Format; with 150 coins, str_shop_money becomes
	/// "ПОДАРКИ - У Вас монет (150)".
	/// </summary>
	public static string str_shop_money = "ПОДАРКИ - У Вас монет ({0})";
	public static string str_shop_moneyno = "ПОДАРКИ - У Вас нехватает монет ({0}), для подарка.";
	public static string str_shop_frends_priz = "Выберите Друга, кому желаете сделать подарок.";
	public static string str_shop_sebepodarok = "СДЕЛАТЬ СЕБЕ ПОДАРОК";

	
	public static string str_priglasit = "Пригласить";
	public static string str_nawall = "На стену";
	
	public static string str_test=null;
	
	public static int str_num = 0;
	
	public static string str_bay = "ЦЕНА ({0})";
	
	/// <summary>
	/// The header columns are lined up with runs of spaces, so changing a label shifts every column
	/// after it.
	/// </summary>
	public static string str_windows = "ТОП             ИМЯ                 МОНЕТ            ОЧКОВ";

	/// <summary>
	/// The {0} in this message takes the player's score.
	/// </summary>
	public static string str_send1="Мой Рекод в игре Приключения Литл Пони {0}. Вы сможете стать лучше меня? Играйте тут: vk.com/appAPP_ID";
	/// <summary>
	/// This string holds a JavaScript window.open expression as text, not a readable message.
	/// </summary>
	public static string str_send2="window.open('http://ponygames.example/igry-poni/','игры дружба это чудо мой маленький пони')";
	public static string str_send3="Игра Литл Пони приключения Пинки Пай. Другие игры Дружба это Чудо тут: http://ponygames.example/igry-poni/";
	public static string str_send4="Мой скромный Подарок для тебя. Жду ответный подарок: vk.com/appAPP_ID";
	
	/// <summary>
	/// These three arrays run in parallel, so one index refers to the same friend in each. They
	/// have a fixed 1024 slots, and the slots start out null.
	/// </summary>
	public static string[] frends_id = new string[1024];
	public static string[] frends_foto = new string[1024];
	public static string[] frends_name = new string[1024];
	public static int frends_num = 0;

	/// <summary>
	/// The five flags start false and pair by index with the five GameObject slots below.
	/// </summary>
	public static bool[] androd_control = new bool[5];
	public static GameObject[] androd_control_object = new GameObject[5];

	public static string[] str_lider = {"Рейтинг","Rating","Rating","Rating"};
	/// <summary>
	/// This array has only three entries. Its {0} is a name and its {1} the score, with a line
	/// break between them.
	/// </summary>
	public static string[] str_name_score = {"{0} \n очков: {1}","{0} \n score: {1}","{0} \n score: {1}"};

	public static string[] str_alert = {"Сообщение","Alert","Alert","Alert"};
	public static string[] str_you_sure = {"Вы уверены, что хотите выйти из игры?","Are you sure you want to quit the game?","Are you sure you want to quit the game?","Seguro que deseas abandonar el juego?","Êtes-vous sûr de vouloir quitter le jeu?"};
	public static string[] str_quit = {"Да","Quit","Quit","Sí"};
	public static string[] str_return = {"Нет","Return","Return","Return"};



	public static string[] str_start = 
	
	{
		"СТАРТ",
		"PLAY",
		"START",
		"INICIO",
		"JOUER",		
	};

	/// <summary>
	/// These arrays have fixed sizes of 5, 3 and 75, and every element starts at zero.
	/// </summary>
	public static int[] num_upgrade = new int[5];
    public static int[] id_weapon = new int[3];
    public static int[] levelstar = new int[75];

    public static int hero_select = 0;
    public static int level_select = 0;
    public static int level_open = 1;
    public static int state_game = 10;
    public static bool refreshstar = false;
    public static bool jumpy_pony = false;
    public static int social_game = 0;
    /// <summary>
    /// A starting value of 1 selects each array's second entry, which is the English text.
    /// </summary>
    public static int Select_Language = 1;
    public static int icon_game = 0;
	/// <summary>
	/// The player begins with 200 coins.
	/// </summary>
	public static int num_monet = 200;
	public static int pod_level = 0;
	public static int typeGame = 0;
	public static int numPickUpStar = 0;//ссчет собранных звезд
	
	
	/// <summary>
	/// This array has six entries, in the order Russian, English, German, Spanish, French and
	/// Italian.
	/// </summary>
	public static string[] str_start2 = {"ИГРАТЬ","PLAY","SPIELEN","JUGAR","JOUER","GIOCARE"};
	public static string[] str_selecthero = {"ВЫБЕРИТЕ ГЕРОЯ","SELECT HERO","WÄHLEN SIE HELDEN","SELECCIONE HÉROE","SÉLECTIONNEZ HÉROS","SELEZIONARE EROE"};
	public static string[] str_continue = {"ДАЛЕЕ","CONTINUE","WEITER","CONTINUAR","CONTINUEZ","CONTINUA"};

    public static string[] dialog_bay = { "КУПИТЬ: {0}", "BUY: {0}", "KAUFEN: {0}", "COMPRAR: {0}"};
	public static string[] dialog_upgrade = {"АППЕТИТ", "APPETITE", "APPETIT","El APETITO","L'APPÉTIT","L'APPETITO"};
	/// <summary>
	/// The rich-text color tag wraps only the second value, so string.Format(text, 3, 1) gives
	/// "CHANCE: 3 &lt;#ffff10&gt;+1&lt;/color&gt;" in English.
	/// </summary>
	public static string[] dialog_chance = { "ШАНС: {0} <#ffff10>+{1}</color>", "CHANCE: {0} <#ffff10>+{1}</color>","CHANCE: {0} <#ffff10>+{1}</color>","CHANCE: {0} <#ffff10>+{1}</color>","CHANCE: {0} <#ffff10>+{1}</color>","CHANCE: {0} <#ffff10>+{1}</color>" };
	public static string[] dialog_max = { "ШАНС: МАКСИМУМ", "CHANCE: MAX", "CHANCE: MAX", "CHANCE: MAX", "CHANCE: MAX", "CHANCE: MAX" };

    public static string[] dialog_nostar = {"СОБИРАЙТЕ ЗВЕЗДЫ!","COLLECT STARS!","SAMMELN STERNE!","RECOGE ESTRELLAS!","COLLECTEZ ÉTOILES!","RACCOGLI STELLE!"};

    public static string[] dialog_txt2 = { "Выбор Уровня", "Select Level", "Wählen Ebene", "HSeleccionar Nivel", "Sélection Niveau", "Selezionare Livello" };
    public static string[] dialog_help = { "ПОДСКАЗКА", "HELP", "HILFE", "AYUDA", "AIDER", "AIUTO" };
    public static string[] dialog_help2 = { "Собирайте одинаковые фрукты три и больше", "Collect three identical fruit and more", "Sammeln Sie drei identische Obst und vieles mehr", "Recoger tres idénticos frutas y más", "Recueillir trois identiques de fruits et plus", "Raccogliere tre frutti uguali e più" };
    public static string[] dialog_help3 = { "Звезды улучшают аппетит", "Stars improve appetite", "Die Sterne, verbessert den Appetit", "La estrella mejoran el apetito", "Les étoiles améliorer l'appétit", "Stelle migliorare l'appetito"};
    /// <summary>
    /// This array has only four entries, so only indexes 0 to 3 are valid.
    /// </summary>
    public static string[] dialog_level = { "УРОВЕНЬ: {0}", "LEVEL: {0}", "LEVEL: {0}", "NIVEL: {0}" };
    public static string[] str_victory = { "ПОБЕДА", "VICTORY", "VICTORY", "VICTORIA", "VICTOIRE", "VITTORIA" };
    public static string[] str_defaut = { "ПОРАЖЕНИЕ", "DEFEAT", "NIEDERLAGE", "DERROTA", "DÉFAITE", "SCONFITTA" };

    public static string[] str_story  = { "МАГАЗИН", "STORE", "STORE", "TIENDA" };
    public static string[] str_restart  = { "ПОВТОРИТЬ", "REPEAT", "REPEAT", "REPEAT" };

    public static string[] str_startagain = { "НАЧАТЬ ЗАНОВО?", "START AGAIN?", "NEUE SUCHE?", "Empezar nuevo?", "RECOMMENCER?", "RICOMINCIARE?" };
    public static string[] str_yes = { "ДА", "YES", "JA", "SÍ", "OUI", "SI" };
    public static string[] str_no = { "НЕТ", "NO", "NEIN", "NO", "NON", "NO" };

    public static string[] str_map = { "КАРТА", "MAP", "MAP", "MAPA" };

}
