// The engine's part of loading the scenes: each level's builder makes the objects that the scripts look up or
// are handed, with the project's own components and their public fields set. Art is blank placeholders.
// World units: the camera at (0, 0) shows 16 x 10 units on a 1280 x 800 screen, 80 pixels a unit.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>Registers the levels in build order (AnimBrecher counts on Abspann = 2 and Deponie = 3).</summary>
	public static void Register()
	{
		Engine.AddLevel("MainMenue", MainMenue);
		Engine.AddLevel("Game", Game);
		Engine.AddLevel("Abspann", Abspann);
		Engine.AddLevel("Deponie", Deponie);
		Engine.AddLevel("Loading1", () => Obj("Loading").AddComponent<GUILoadingGame>());
		Engine.AddLevel("Loading2", () => Obj("Loading").AddComponent<GUILoading>());
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, y);
		return go;
	}

	static GameObject Camera()
	{
		var go = Obj("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		go.AddComponent<Camera>();
		return go;
	}

	static GameObject Sprite(string name, float x, float y, GameObject parent = null)
	{
		var go = Obj(name, x, y, parent);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>An object that a tap opens a link on: a sprite with a 3D box collider for picking.</summary>
	static GameObject Linked(string name, float x, float y)
	{
		var go = Sprite(name, x, y);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>A sprite with a 2D body and a box collider.</summary>
	static GameObject Body(string name, float x, float y, bool kinematic, float size)
	{
		var go = Sprite(name, x, y);
		go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		return go;
	}

	static GameObject Prefab(GameObject go)
	{
		Engine.Prefab(go);
		return go;
	}

	static List<Sprite> Frames(int count)
	{
		var frames = new List<Sprite>();
		for (int i = 0; i < count; i++) frames.Add(new Sprite());
		return frames;
	}

	static void MainMenue()
	{
		Camera();
		Obj("PlayerPrefs").AddComponent<PlayerPrefSet>();
		Obj("DeleteScoreManager").AddComponent<DeleteScoreManager>();
		GameObject menu = Obj("MainMenue"), highscore = Obj("Highscore"), settings = Obj("Settings"), info = Obj("Info");
		foreach (var panel in new[] { menu, highscore, settings, info }) panel.SetActive(false);

		var m = menu.AddComponent<GUIMainMenue>();
		m.HighscoreObj = highscore;
		m.SettingsObj = settings;
		m.InfoObj = info;
		m.Bewertung = Linked("bewertung", 0, 4.25f);
		Linked("Schriftzug", 4.5f, -1.25f);
		Linked("BauTruck", 3.25f, -3.75f);

		var h = highscore.AddComponent<GUIHighscore>();
		h.MainMenue = menu;
		h.refreshTex = new Texture2D();
		var s = settings.AddComponent<GUISettings>();
		s.MainMenue = menu;
		s.toggleBack = s.btnOK = s.btnCancel = new Texture2D();
		info.AddComponent<GUIInfo>().MainMenuObj = menu;

		var a = Obj("Aktion").AddComponent<GUIAktion>();
		a.hauptmenu = menu;
		a.toggleBack = a.subscripte = new Texture2D();
	}

	// A swipe from the spawn zone up and to the right (e.g. GUI 200 600 to 600 300, quick) hits the crusher;
	// a weak one falls out of view below.
	static void Game()
	{
		Camera();
		var scoreManager = Obj("ScoreManager");
		scoreManager.tag = "ScoreManager";
		scoreManager.SetActive(false);
		var punkte = scoreManager.AddComponent<GUIPunkte>();
		scoreManager.AddComponent<GUITimer>();

		var input = Obj("Input").AddComponent<InputControl>();
		input.enabled = false;
		input.objInstZone = Obj("InstZone", -6, -3);
		input.schuttObj = new List<GameObject>();
		foreach (var name in new[] { "Ziegel", "Beton", "Holz" })
		{
			var schutt = Body(name, 0, 0, true, 0.6f);
			schutt.AddComponent<SchuttObj>();
			input.schuttObj.Add(Prefab(schutt));
		}

		var dollar = Sprite("Dollar", 0, 0);
		dollar.AddComponent<Rigidbody2D>();
		dollar.AddComponent<Dollar>();
		dollar.AddComponent<DestroyMoney>();
		var schotter = Body("Schotter", 0, 0, true, 0.5f);
		schotter.AddComponent<Schotter>();

		var brecher = Sprite("Brecher", -1, 1);
		brecher.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
		var collide = brecher.AddComponent<CollideBrecher>();
		collide.plusDollar = Prefab(dollar);
		collide.punkteScript = punkte;
		collide.Schotter = Prefab(schotter);
		collide.InstSchotter = Obj("InstSchotter", 1.5f, -2);
		var anim = brecher.AddComponent<AnimBrecher>();
		anim.typ = AnimBrecher.Typ.Brecher;
		anim.idleAnimation = Frames(3);
		anim.idleTime = 4;
		anim.stopAnim = false;

		var bandEnde = Obj("BandEnde", 1.5f, 2).AddComponent<BandEnde>();
		var trigger = bandEnde.gameObject.AddComponent<BoxCollider2D>();
		trigger.size = new Vector2(1, 0.5f);
		trigger.isTrigger = true;
		bandEnde.InstSchotterL = Obj("InstSchotterL", 3.5f, -3);
		bandEnde.InstSchotterR = Obj("InstSchotterR", 6, -3);
		bandEnde.SchotterL = new[] { Band("SchotterL") };
		bandEnde.SchotterR = new[] { Band("SchotterR") };
		foreach (var x in new[] { 3.5f, 6 })
		{
			var haufen = Obj("SandHaufen", x, 3.5f);
			haufen.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1);
			haufen.AddComponent<SandHaufen>();
			var position = haufen.AddComponent<PositionWithResolution>();
			position.XResolution = 1280;
			position.YResolution = 800;
		}
		var scale = Sprite("Band", 4.75f, 0).AddComponent<ScaleWithResolution>();
		scale.XResolution = 1280;
		scale.YResolution = 800;

		var help = Obj("HelpScreen").AddComponent<HelpScreen>();
		help.finger = Sprite("Finger", -5, -2, help.gameObject);
		help.pfeil = Sprite("Pfeil", -3, -1, help.gameObject);
		Sprite("Text", 0, 0, Sprite("Hinweis", 0, 2, help.gameObject));
		help.inputScr = input;
		help.ScoreManager = scoreManager;
	}

	/// <summary>A gravel piece for one of the two belts, running up to its sand heap.</summary>
	static GameObject Band(string name)
	{
		var piece = Body(name, 0, 0, true, 0.5f);
		piece.AddComponent<Schotter>();
		return Prefab(piece);
	}

	static void Abspann()
	{
		Camera();
		Obj("WaitAbspann").AddComponent<WaitAbspann>();
		foreach (var typ in new[] { AnimBrecher.Typ.LKW, AnimBrecher.Typ.Bagger })
		{
			var go = Sprite(typ.ToString(), typ == AnimBrecher.Typ.LKW ? 3 : -3, -2);
			go.AddComponent<AudioSource>();
			var anim = go.AddComponent<AnimBrecher>();
			anim.typ = typ;
			anim.idleAnimation = Frames(4);
		}
	}

	static void Deponie()
	{
		var camera = Camera();
		camera.AddComponent<GUIDeponie>();
		var lkw = Sprite("LKW", -4, -2);
		var anim = lkw.AddComponent<AnimBrecher>();
		anim.typ = AnimBrecher.Typ.LKW_Deponie;
		anim.idleAnimation = Frames(3);
		anim.idleTime = 2;
		var minus = Sprite("Minus", 0, 0);
		minus.AddComponent<Rigidbody2D>().gravityScale = 0;
		anim.minus = Prefab(minus);
		anim.minusInst = Obj("MinusInst", -4, 0);
		Linked("Schriftzug", -2, 3.5f);
		Linked("EllaRa", -6, 3.5f);
		Obj("RemoveScoreManager").AddComponent<RemoveScoreManager>();
	}
}
