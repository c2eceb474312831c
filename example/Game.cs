using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part for scene 0: the scene built in code as it holds the objects and fields that
/// the scripts use, with blank placeholders for art, and the player's commands.
/// </summary>
public static class Game {
	public static BirdHandler bird;
	public static OverHandler over;
	public static List<ButtonGameHandler> moreGames;
	static GameLogicManager logic;
	static GameObjectManager manage;

	public static void Start() {
		Application.identifier = "com.example.tapfly";
		Host.scenes[0] = Scene0;
		SceneManager.LoadScene(0);
		Host.Frame();
	}

	static GameObject Make(string name, Transform parent = null, float y = 0, float z = 0) {
		var obj = new GameObject(name);
		obj.transform.SetParent(parent);
		obj.transform.localPosition = new Vector3(0, y, z);
		return obj;
	}

	static BoxCollider Box(GameObject obj, float width, float height, float depth) {
		var box = obj.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		return box;
	}

	static ButtonGameHandler GameButton(string name, Transform parent) {
		var button = Make(name, parent);
		Make("Icon", button.transform).AddComponent<Image>();
		return button.AddComponent<ButtonGameHandler>();
	}

	static void Scene0() {
		var urls = Enumerable.Range(0, 5).Select(i => "https://example.com/game" + i).ToList();
		var icons = urls.Select(url => new Sprite { name = url }).ToList();
		logic = Make("GameLogicManager").AddComponent<GameLogicManager>();
		logic.speed = 0.02f;
		logic.lstURL = urls;
		logic.lstIcon = icons;
		manage = Make("GameObjectManager").AddComponent<GameObjectManager>();

		// The tubes come from behind the bird; a gap 1 high lies between the two tubes.
		manage.tubeContain = Make("Tubes", null, 0, -3).transform;
		manage.tubePref = Host.Prefab(Make("TubePair"));
		manage.tubePref.AddComponent<TubeHandler>();
		Box(Make("Tube", manage.tubePref.transform, 2), 1, 3, 0.2f);
		Box(Make("Tube", manage.tubePref.transform, -2), 1, 3, 0.2f);
		Box(Make("Score", manage.tubePref.transform), 1, 1, 0.1f).isTrigger = true;

		manage.lstCamera = new List<GameObject>();
		manage.lstButton = new List<Image>();
		for (int i = 0; i < 3; i++) {
			var view = Make("Camera" + i);
			view.AddComponent<Animator>().enabled = false;
			manage.lstCamera.Add(view);
			var choose = Make("Choose" + i);
			manage.lstButton.Add(choose.AddComponent<Image>());
			choose.AddComponent<Button>();
			Make("Label", choose.transform).AddComponent<Image>();
		}

		manage.beginObj = Make("Begin");
		manage.beginObj.AddComponent<Animator>().enabled = false;
		manage.playObj = Make("Play");
		logic.btnInstall = GameButton("Install", manage.playObj.transform);
		manage.lblScore = Make("ScoreLabel").AddComponent<Text>();
		manage.lblScore.text = "0";
		manage.overAnimation = Make("OverAnimation");
		logic.btnInstallEnd = GameButton("InstallEnd", manage.overAnimation.transform);
		manage.overAnimation.SetActive(false);

		// The over panel slides up from below.
		manage.overObj = Make("Over", null, -5);
		over = manage.overObj.AddComponent<OverHandler>();
		over.lblScore = Make("OverScore", manage.overObj.transform).AddComponent<Text>();
		over.lblBest = Make("Best", manage.overObj.transform).AddComponent<Text>();
		over.iconSilver = new Sprite { name = "silver" };
		over.iconGold = new Sprite { name = "gold" };
		over.imgIcon = Make("Medal", manage.overObj.transform).AddComponent<Image>();
		over.imgIcon.sprite = over.iconSilver;
		over.imgIcon.gameObject.SetActive(false);
		over.imgNew = Make("New", manage.overObj.transform).AddComponent<Image>();
		over.imgNew.gameObject.SetActive(false);
		var more = Make("MoreGames", manage.overObj.transform).AddComponent<MoreGameHandler>();
		more.lstURL = urls;
		more.lstIcon = icons;
		moreGames = Enumerable.Range(0, 5).Select(i => GameButton("Game" + i, more.transform)).ToList();
		manage.overObj.SetActive(false);

		// The clouds and the land are turned so that they move along z.
		var clouds = Make("Clouds");
		for (int i = 0; i < 3; i++) {
			var cloud = Make("Cloud" + i, clouds.transform, 2, 10 - 10 * i);
			cloud.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			cloud.AddComponent<CloudHandler>();
			manage.lastCloud = cloud;
		}
		var land = Make("Land", null, -2.05f);
		land.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
		Box(land, 1, 1, 6);
		land.AddComponent<LandHandler>();

		var body = Make("Bird");
		body.AddComponent<Rigidbody>();
		Box(body, 0.2f, 0.2f, 0.2f);
		body.AddComponent<Animator>();
		bird = body.AddComponent<BirdHandler>();

		var sound = Make("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>().lstSound = System.Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToList();
	}

	/// <summary>
	/// The height of the next gap that the bird has not passed yet.
	/// </summary>
	public static float Gap() {
		var tubes = manage.tubeContain;
		return Enumerable.Range(0, tubes.childCount).Select(tubes.GetChild).Select(t => t.position)
			.Where(p => p.z < 0.25f).OrderBy(p => -p.z).First().y;
	}

	/// <summary>
	/// Runs one command of the player's and returns one line of what the screen shows.
	/// </summary>
	public static string Run(string command) {
		var words = command.Trim().Split(' ');
		int n;
		if (words.Length < 2 || !int.TryParse(words[1], out n)) n = -1;
		switch (words[0]) {
		case "tap":
			Host.Frame(true);
			break;
		case "wait":
			for (int i = 0; i < n; i++) Host.Frame();
			break;
		case "choose":
			Click(n >= 0 && n < manage.lstButton.Count ? manage.lstButton[n].gameObject : null, () => logic.OnChooseClick(n));
			break;
		case "back":
			Click(manage.playObj, logic.OnBackClick);
			break;
		case "play":
			Click(over.gameObject, over.OnPlayCLick);
			break;
		case "rate":
			Click(over.gameObject, over.OnRateClick);
			break;
		case "install":
			var install = manage.overAnimation.activeInHierarchy ? logic.btnInstallEnd : logic.btnInstall;
			Click(install.gameObject, install.OnClick);
			break;
		case "more":
			Click(n >= 0 && n < moreGames.Count ? moreGames[n].gameObject : null, () => moreGames[n].OnClick());
			break;
		default:
			System.Console.WriteLine("unknown command: " + command);
			break;
		}
		return Screen();
	}

	// A button on show is clicked, and a frame runs.
	static void Click(GameObject button, System.Action onClick) {
		if (button == null || !button.activeInHierarchy || button.GetComponent<Button>() != null && !button.GetComponent<Button>().enabled) {
			System.Console.WriteLine("that button is not on show");
			return;
		}
		onClick();
		Host.Frame();
	}

	static string Screen() {
		var line = "score " + manage.lblScore.text + " | bird " + bird.transform.position.y.ToString("0.00")
			+ " | gap " + Gap().ToString("0.00") + " | choose " + (manage.lstButton[0].gameObject.activeInHierarchy ? "shown" : "hidden");
		if (over.gameObject.activeInHierarchy)
			line += " | over: score " + over.lblScore.text + " best " + over.lblBest.text
				+ (over.imgIcon.gameObject.activeSelf ? " medal " + over.imgIcon.sprite.name : "") + (over.imgNew.gameObject.activeSelf ? " new" : "");
		return line;
	}
}
