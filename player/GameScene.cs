/*
 * Builds in code the objects the game scripts expect and then starts the engine. The constructor
 * resets the engine, opens the prefs file, and seeds Random if a seed is given. It then builds the
 * camera, the GameController, the canvas pages, the world with its four levels and the service
 * objects, and calls EngineLoop.Load last. The order matters because later builders read fields
 * set earlier: level 3 reads game.joystick from BuildCanvas, and level 2 looks up GamePlayPage
 * under canvas. Every object goes through Place into objects, which Find and Commands.Button
 * search.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that the scripts read, as a scene file would: only the objects,
/// components, fields, children and names they use, with blank placeholder sprites. World objects
/// are laid out in world units (the screen is 10.8 x 19.2 around the origin); UI objects in canvas
/// pixels (1080 x 1920 around the middle of the screen).
/// </summary>
public partial class GameScene
{
	/// <summary>
	/// Only membership counts here, checked with Array.IndexOf; the canvas's other children, such
	/// as the UI Arrow, are never reported as pages.
	/// </summary>
	public static readonly string[] Pages = { "LoadingPage", "MainMenuPage", "ReceptionPage", "LevelStartPage", "StorePage", "GamePlayPage", "Done Button Panel" };

	/// <summary>
	/// Every object created, including inactive ones, in creation order; that order decides which
	/// match Find and Commands.Button pick.
	/// </summary>
	public readonly List<GameObject> objects = new List<GameObject>();
	public Transform canvas;
	public UIController ui;
	public GameController game;

	/// <summary>Builds the scene and loads it; seed makes the patient and level picks repeatable.</summary>
	public GameScene(string prefsFile, int? seed, bool mobile)
	{
		// Static state is cleared first, so a scene built after another in the same process starts
		// without the old frame state or Admob instance.
		EngineLoop.Reset();
		Admob.instance = null;
		Application.isMobilePlatform = mobile;
		PlayerPrefs.Open(prefsFile);
		if (seed.HasValue)
		{
			Random.InitState(seed.Value);
		}

		GameObject camera = Obj("Main Camera", null, 0f, 0f);
		// The MainCamera tag makes this Camera.main, which Commands uses to turn world points into
		// screen points.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		Add<Camera>(camera);

		game = Add<GameController>(Obj("GameController", null, 0f, 0f));
		BuildCanvas();
		BuildWorld();
		BuildServices();
		// Load runs only once everything is built, so the scripts start with all their fields
		// filled.
		EngineLoop.Load();
	}

	/// <summary>The first object of that name, or of that path of names ("Level 1/Tools/Injection"), active ones first.</summary>
	public GameObject Find(string path)
	{
		// The first match is kept and replaced only by a later one that is active while it is not,
		// so the result is the first active match, else the first match, else null; "Hand" gives
		// the active level's hand, or level 1's if no level is on.
		GameObject found = null;
		foreach (GameObject go in objects)
		{
			if (PathEndsWith(go.transform, path.Split('/')) && (found == null || go.activeInHierarchy && !found.activeInHierarchy))
			{
				found = go;
			}
		}
		return found;
	}

	private static bool PathEndsWith(Transform t, string[] names)
	{
		// Walks up from the object through its parents, matching names from last to first; extra
		// ancestors are allowed, so "Tools/Injection" matches under any level, but running out of
		// parents fails.
		for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
		{
			if (t == null || t.name != names[i])
			{
				return false;
			}
		}
		return true;
	}

	private void BuildCanvas()
	{
		GameObject canvasObject = UI("Canvas", null, 0f, 0f);
		canvas = canvasObject.transform;
		// UIController sits on the canvas root, which is at the origin, and each page is a direct
		// child created through Page.
		ui = Add<UIController>(canvasObject);
		ui.moreAppURL = "https://example.com/more-apps";
		ui.levelStartBG = Arts("Level Start BG", 4, 1080, 1920);
		ui.soundSprite = Arts("Sound", 2, 120, 120);
		ui.levelPopUpSprite = Arts("Level Popup", 4, 400, 200);

		Transform loading = Page("LoadingPage");
		Add<RotateObject>(UI("Loading Wheel", loading, 0f, -400f));

		Transform menu = Page("MainMenuPage");
		Add<JellyEffect>(UI("Title", menu, 0f, 500f)).speed = 4f;
		Add<ZoomingEffect>(UI("Play Button", menu, 0f, 0f));
		ui.soundButton = UI("Sound Button", menu, -300f, -600f).GetComponent<Image>();
		// The sound button starts on the first of the two sound sprites.
		ui.soundButton.sprite = ui.soundSprite[0];
		UI("More Apps Button", menu, 300f, -600f);
		Add<AssetFall>(UI("Falling Star", menu, 200f, 900f)).target = new Vector3(200f, 300f, 0f);

		BuildReception(Page("ReceptionPage"));

		Transform levelStart = Page("LevelStartPage");
		ui.levelStartBGObject = UI("Level Start BG", levelStart, 0f, 0f).GetComponent<Image>();
		UI("Level Start Next Button", levelStart, 300f, -800f);

		BuildStore(Page("StorePage"));

		Transform gamePlay = Page("GamePlayPage");
		ui.tutorial = UI("Tutorial", gamePlay, 0f, 700f, false).GetComponent<Image>();
		ui.candy = Obj("Candy", gamePlay, 0f, -8f, false);
		Draw(ui.candy, 1f, 1f);
		Add<MoveCandy>(ui.candy);
		GameObject joystick = UI("Joystick", gamePlay, 0f, -650f, false);
		((RectTransform)joystick.transform).sizeDelta = new Vector2(300f, 300f);
		UI("Knob", joystick.transform, 0f, 0f);
		Add<VirtualJoystick>(joystick);
		game.joystick = joystick;
		game.backButton = UI("Back Button", gamePlay, -400f, 850f, false);

		Transform done = Page("Done Button Panel");
		ui.donePanel = done.gameObject;
		ui.infoText = Add<Text>(UI("Info Text", done, 0f, 200f));
		ui.congratulationText = UI("Congratulation Text", done, 0f, 500f);
		UI("Done Button", done, 0f, -300f);

		// The hint arrow points at buttons of the reception and of the store, so it sits beside the
		// pages; every page change hides it.
		ui.arrow = UI("UI Arrow", canvas, 0f, 0f, false);
		Add<Arrow>(ui.arrow).isUI = true;
	}

	private void BuildReception(Transform reception)
	{
		ui.characterUI = UI("Patients", reception, 0f, 0f).transform;
		for (int i = 0; i < 4; i++)
		{
			// x 600 is past the canvas's right edge at 540, so hidden patients start off screen.
			GameObject patient = UI("Patient " + (i + 1), ui.characterUI, 600f, -300f, false);
			Add<WalkAnimation>(patient);
			Face(patient, UI("Face", patient.transform, 0f, 250f), true);
		}

		GameObject board = UI("Level Board", reception, 0f, 500f);
		ui.curtain = UI("Curtains", board.transform, 0f, 0f).transform;
		ui.levelIcon = UI("Level Icons", board.transform, 0f, 0f).transform;
		for (int i = 0; i < 4; i++)
		{
			// Gives x = -375, -125, 125 and 375: four slots 250 apart, centred on the board.
			float x = -375f + 250f * i;
			UI("Open Curtain", UI("Curtain " + (i + 1), ui.curtain, x, 0f).transform, 0f, 0f);
			UI("Level Picture", UI("Level Icon " + (i + 1), ui.levelIcon, x, 0f).transform, 0f, 0f);
		}
		ui.receptionPagePart = new[] { board };
		ui.navigationButton = UI("Reception Next Button", reception, 300f, -800f, false);
		ui.levelpopup = UI("Level Popup", reception, 0f, 100f, false);

		GameObject doneBoard = UI("Done Board", reception, 0f, 500f, false);
		UI("Level Complete Done Button", doneBoard.transform, 0f, -1200f);
		ui.donePagePart = new[] { doneBoard };
	}

	private void BuildStore(Transform store)
	{
		// Asset button n stands at child n, as AssetButtonClicked and ShowArrow index them.
		ui.allAsset = UI("All Asset", store, 0f, 0f).transform;
		// y -1113 is below the bottom edge at -960.
		GameObject bag = UI("Tool Bag", store, 0f, -1113f);
		ui.toolBag = bag.transform;
		Animation bagAnimation = Add<Animation>(bag);
		bagAnimation.AddClip(new AnimationClip("ShowToolBag", 0.5f), "ShowToolBag");
		bagAnimation.AddClip(new AnimationClip("HideToolBag", 0.5f), "HideToolBag");
		Transform items = UI("Items", ui.toolBag, 0f, 0f).transform;
		for (int id = 0; id < 14; id++)
		{
			// Five assets to a row, 200 apart, with rows 300 apart from y 600 down: asset 7 is
			// column 2, row 1, at (0, 300), and the 14 assets fill rows of 5, 5 and 4.
			UI("Asset " + id, ui.allAsset, -400f + 200f * (id % 5), 600f - 300f * (id / 5));
			GameObject item = UI("Item " + id, items, 0f, 0f, false);
			// Each bag item starts inactive with its image hidden.
			item.GetComponent<Image>().enabled = false;
			Add<ScalingEffect>(item);
		}
	}

	private void BuildWorld()
	{
		GameObject root = game.gameObject;

		GameObject tray = Obj("Tray Base", root.transform, 0f, -1.2f, false);
		Draw(tray, 3f, 1.5f);
		Animation trayAnimation = Add<Animation>(tray);
		// The first clip plays whenever a level turns the tray on; HideTrayBase, played once the
		// syringe is filled, takes the tray and its collider out of play.
		trayAnimation.AddClip(new AnimationClip("ShowTrayBase", 0.3f), "ShowTrayBase");
		trayAnimation.AddClip(new AnimationClip("HideTrayBase", 0.5f) { turnsObjectOff = true }, "HideTrayBase");
		Box(Obj("Base Collider", tray.transform, 0f, 0f), 1.5f, 0.6f);
		game.trayBase = tray;

		game.allCharacter = Obj("All Character", root.transform, 0f, 0f).transform;
		for (int i = 0; i < 4; i++)
		{
			// All four patients start hidden at the same place, 2 units above the origin.
			GameObject patient = Obj("Character " + (i + 1), game.allCharacter, 0f, 2f, false);
			Face(patient, Obj("Face", patient.transform, 0f, 2f), false);
			// The last two children are the overlays that levels 2 and 3 show.
			Draw(Obj("Arm Overlay", patient.transform, 1.5f, -2f), 2f, 3f);
			Draw(Obj("Arm Band Overlay", patient.transform, -1.5f, -2f), 2f, 3f);
		}

		game.allComponent = Obj("All Component", root.transform, 0f, 0f).transform;
		// Every level starts inactive, and BuildLevel3 reads game.joystick, so BuildCanvas must
		// run before BuildWorld.
		BuildLevel1(Obj("Level 1", game.allComponent, 0f, 0f, false));
		BuildLevel2(Obj("Level 2", game.allComponent, 0f, 0f, false));
		BuildLevel3(Obj("Level 3", game.allComponent, 0f, 0f, false));
		BuildLevel4(Obj("Level 4", game.allComponent, 0f, 0f, false));
	}

	private void BuildServices()
	{
		Admob admob = Add<Admob>(Obj("Admob", null, 0f, 0f));
		admob.bannerAdID = "banner-ad-unit";
		admob.interstitialAdID = "interstitial-ad-unit";
		Add<UnityAdsExample>(Obj("Unity Ads", null, 0f, 0f)).gameId = "1000000";
		Add<ExitApplication>(Obj("Exit Application", null, 0f, 0f));
		Add<LevelManager>(Obj("Level Manager", null, 0f, 0f));
		Add<SaveData>(Obj("Save Data", null, 0f, 0f));
		Add<AudioSource>(Obj("Background Music", null, 0f, 0f)).playOnAwake = true;
		Add<AudioSource>(Obj("Button Click", null, 0f, 0f));
		Add<AudioSource>(Obj("Jingle", null, 0f, 0f));
	}

	/// <summary>A patient's face: resting eyes, two blink frames, and the smile, sad and open-mouth faces.</summary>
	private void Face(GameObject patient, GameObject face, bool isUI)
	{
		// UI faces already have an Image from UI, so only world faces get a SpriteRenderer.
		if (!isUI)
		{
			Draw(face, 2f, 2f);
		}
		CharacterAnimation animation = Add<CharacterAnimation>(patient);
		animation.isUI = isUI;
		animation.Face = face;
		// Eyes are three sprites: the resting frame and the two blink frames.
		animation.eyes = Arts(patient.name + " Eyes", 3, 2, 2);
		animation.smile = Art(patient.name + " Smile", 2, 2);
		animation.sad = Art(patient.name + " Sad", 2, 2);
		animation.openMouth = Art(patient.name + " Open Mouth", 2, 2);
	}

	private Transform Page(string name)
	{
		// Only LoadingPage starts active, so the first report prints just that page.
		return UI(name, canvas, 0f, 0f, name == "LoadingPage").transform;
	}

	private GameObject Obj(string name, Transform parent, float x, float y, bool active = true)
	{
		return Place(new GameObject(name), parent, x, y, active);
	}

	/// <summary>A UI object: a RectTransform with an Image.</summary>
	private GameObject UI(string name, Transform parent, float x, float y, bool active = true)
	{
		GameObject go = Place(new GameObject(name, typeof(RectTransform)), parent, x, y, active);
		((RectTransform)go.transform).sizeDelta = new Vector2(200f, 200f);
		Add<Image>(go).sprite = Art(name, 200f, 200f);
		return go;
	}

	private GameObject Place(GameObject go, Transform parent, float x, float y, bool active)
	{
		// The parent is set before localPosition, so x and y are relative to it; with a null
		// parent the object sits at the root, where local and world coordinates are the same.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		// Objects are recorded after SetActive, including inactive ones, so Find can still reach
		// hidden objects.
		go.SetActive(active);
		objects.Add(go);
		return go;
	}

	private static T Add<T>(GameObject go) where T : Component, new()
	{
		return go.AddComponent<T>();
	}

	private static SpriteRenderer Draw(GameObject go, float width, float height)
	{
		SpriteRenderer renderer = Add<SpriteRenderer>(go);
		renderer.sprite = Art(go.name, width, height);
		return renderer;
	}

	private static BoxCollider2D Box(GameObject go, float width, float height)
	{
		BoxCollider2D box = Add<BoxCollider2D>(go);
		box.size = new Vector2(width, height);
		return box;
	}

	/// <summary>A blank placeholder sprite.</summary>
	private static Sprite Art(string name, float width, float height)
	{
		return new Sprite(name, new Vector2(width, height));
	}

	private static Sprite[] Arts(string name, int count, float width, float height)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			// Each sprite's name is suffixed with its index, " 0", " 1" and so on.
			sprites[i] = Art(name + " " + i, width, height);
		}
		return sprites;
	}
}
