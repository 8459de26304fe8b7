// The start: a console host that does Unity's part. It builds each scene in code, wired as Unity's
// scene would be, runs frames and takes one typed command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// One clickable button: go must be active in the hierarchy, and cover (which may be null)
	/// hides the button while it is active. handler is both the name typed after click and the
	/// method called by name on target.
	/// </summary>
	record Button(GameObject go, GameObject cover, Component target, string handler);
	/// <summary>
	/// Each scene builder clears and refills both lists, so click and show only see the current
	/// scene's buttons and panels.
	/// </summary>
	static readonly List<Button> buttons = new List<Button>();
	static readonly List<GameObject> panels = new List<GameObject>();
	/// <summary>
	/// These are the current mission's two damage overlays. Hittable hands bloodPanel to each
	/// enemy, so BuildMission sets both before it adds any enemy.
	/// </summary>
	static GameObject blood, bloodPanel;

	public static void Main()
	{
		Boot();
		// Reading stops at the end of input, at a line reading quit, or once Application.Quit has
		// set Engine.quit.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit";) Do(line);
	}

	public static void Boot()
	{
		Engine.quit = false;
		Engine.scenes[0] = BuildMenu;
		for (int n = 1; n <= 15; n++)
		{
			// The copy gives each lambda its own number; capturing n itself would leave every
			// mission builder seeing 16 after the loop ends.
			int level = n;
			Engine.scenes[n] = () => BuildMission(level);
		}
		// LoadLevel only marks scene 0 as pending. EndOfFrame builds it, and the Frame after runs
		// the first Start and Update of its scripts.
		Application.LoadLevel(0);
		Engine.EndOfFrame();
		Engine.Frame();
	}

	public static void Do(string line)
	{
		// The line splits into at most two parts, so 'click Play' gives command 'click' and
		// argument 'Play'; a bare word gets an empty argument.
		var words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
				case "click": Click(arg); break;
				// An unknown key name throws ArgumentException and a bad number for wait throws
				// FormatException. Both are caught below and reported, but any other exception
				// still ends the program.
				case "key": Input.Queue(Enum.Parse<KeyCode>(arg)); break;
				// The invariant culture makes '0.5' parse the same in every locale. Run rounds to
				// frames of 0.02 s, so 'wait 1' runs 50 frames.
				case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "shoot": Shoot(arg); break;
				case "show": Show(); break;
				case "": break;
				default: Console.WriteLine("commands: click NAME, key Escape, wait SECONDS, shoot NAME, show, quit"); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException) { Console.WriteLine($"can't do '{line}': {e.Message}"); }
	}

	/// <summary>
	/// A null cover leaves the button uncovered, and so does a removed one, since it counts as
	/// false.
	/// </summary>
	static bool Clickable(Button b) => b.go.activeInHierarchy && !(b.cover && b.cover.activeInHierarchy);

	static void Click(string handler)
	{
		// Several panels carry buttons with the same handler, such as ButtonHome on the pause,
		// complete and failed panels. So only showing buttons match, and the first of them is
		// used.
		var b = buttons.FirstOrDefault(b => b.handler == handler && Clickable(b));
		if (b == null) Console.WriteLine($"no button {handler} showing");
		else
		{
			// A click belongs to a frame: its end comes now, and a newly loaded scene starts.
			Engine.Call(b.target, handler);
			if (Engine.EndOfFrame()) Engine.Frame();
		}
	}

	// The player's gun: one kit bullet at the named object, then frames until it lands and one for what it broke.
	static void Shoot(string name)
	{
		var target = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		var camera = GameObject.FindGameObjectWithTag("MainCamera");
		if (!target || !camera)
		{
			Console.WriteLine($"nothing named {name} to shoot");
			return;
		}
		// This aims from the camera at the middle of the target's box. For soldier1 at (3,0,25),
		// whose box is 2 high, the point is (3,1,25); from the camera at (0,4,0.6) the aim is
		// (3,-3,24.4).
		var aim = target.transform.position + (target.GetComponent<BoxCollider>()?.center ?? default) - camera.transform.position;
		var bullet = AS_Bullet.Fire(camera.transform.position, aim, 100);
		// A removed bullet counts as false, so frames stop once it hits something or once its 3 s
		// run out, which is 150 frames of 0.02 s.
		for (int i = 0; i < 150 && bullet; i++) Engine.Frame();
		Engine.Frame();
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel);
		Console.WriteLine("panels: " + string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		Console.WriteLine("buttons: " + string.Join(" ", buttons.Where(Clickable).Select(b => b.handler)));
		foreach (var t in Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t))
			Console.WriteLine($"{t.name}: {t.text}");
		var music = Engine.Objects.FirstOrDefault(g => g.name == "audio");
		if (music) Console.WriteLine("music " + (music.GetComponent<AudioSource>().enabled ? "on" : "off"));
		var camera = GameObject.FindGameObjectWithTag("MainCamera");
		// The menu has no MainCamera, so the health and object lines appear only in missions, the
		// only scenes that set blood and bloodPanel.
		if (!camera) return;
		// Enemy2 shows damage through the Image on blood and soldiers through bloodPanel, so
		// either one counts as bleeding.
		bool bleeding = blood.GetComponent<Image>().enabled || bloodPanel.activeInHierarchy;
		Console.WriteLine($"health {GameObject.FindGameObjectWithTag("Slider").GetComponent<Slider>().value}, blood {(bleeding ? "showing" : "none")}");
		// This lists root objects in front of the camera with their rounded distance. soldier1 is
		// (3,-4,24.4) from the camera, about 24.9, shown as 25m. Children such as muzzles are
		// never listed on their own.
		foreach (var g in Engine.Objects.Where(g => !g.transform.parent && g.activeInHierarchy && g.name != "GameManager" && g.name != "Player"))
		{
			var to = g.transform.position - camera.transform.position;
			if (Vector3.Dot(to, camera.transform.forward) > 0) Console.WriteLine($"  {g.name} {to.magnitude:0}m{Plays(g)}");
		}
	}

	/// <summary>
	/// Builds a suffix that is empty when the object does nothing: a sound still within its clip
	/// length, the last Animation clip played, each Animator bool that is true, and a light's
	/// intensity.
	/// </summary>
	static string Plays(GameObject g)
	{
		string s = "";
		if (g.GetComponent<AudioSource>()?.isPlaying == true) s += ", sound";
		if (g.GetComponent<Animation>()?.playing is string clip) s += ", plays " + clip;
		foreach (var b in g.GetComponent<Animator>()?.bools.Where(b => b.Value) ?? Enumerable.Empty<KeyValuePair<string, bool>>()) s += ", " + b.Key;
		if (g.GetComponent<Light>() is Light light) s += $", light {light.intensity:0.00}";
		return s;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent?.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static GameObject Panel(string name, GameObject parent, bool active = true)
	{
		var g = Obj(name, parent, active: active);
		panels.Add(g);
		return g;
	}

	static GameObject Btn(string handler, GameObject panel, Component target, GameObject cover = null, bool active = true)
	{
		var g = Obj(handler, panel, active: active);
		buttons.Add(new Button(g, cover, target, handler));
		return g;
	}

	// A box standing on the object's position.
	static BoxCollider Box(GameObject g, float width, float height, float depth)
	{
		var b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(width, height, depth);
		b.center = new Vector3(0, height / 2, 0);
		return b;
	}

	static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip(n, 1)).ToArray();

	// A prefab that sounds when it is spawned and goes after life seconds.
	static GameObject Effect(string name, float life, params string[] sounds)
	{
		// A prefab is outside the scene, so its scripts get no Awake or Start until a copy is
		// instantiated. A life of 0 adds no timed removal.
		var g = Engine.Prefab(name);
		g.AddComponent<AudioSource>();
		if (sounds.Length > 0) g.AddComponent<playrandomsound>().Sounds = Clips(sounds);
		if (life > 0) g.AddComponent<waitAndDestroy>().waitTime = life;
		return g;
	}

	static void BuildMenu()
	{
		buttons.Clear();
		panels.Clear();
		var root = Obj("MainMenuPanel");
		var menu = root.AddComponent<MainMenuPanel>();
		menu.MMPanel = Panel("MMPanel", root);
		foreach (var h in new[] { "Play", "Share", "Rate", "More" }) Btn(h, menu.MMPanel, menu);
		menu.sound_on = Btn("click_on_soundon", menu.MMPanel, menu);
		menu.sound_off = Btn("click_on_soundoff", menu.MMPanel, menu, active: false);
		menu.LevelPanel = Panel("LevelPanel", root, false);
		Btn("level1", menu.LevelPanel, menu);
		for (int n = 2; n <= 15; n++)
		{
			// The cover is named level2 and so on in lowercase, while its button is Level2. The
			// reflection below hands the cover to the menu's public field of that name, and level1
			// gets no cover.
			var cover = Obj("level" + n, menu.LevelPanel);
			Btn("Level" + n, menu.LevelPanel, menu, cover);
			typeof(MainMenuPanel).GetField("level" + n).SetValue(menu, cover);
		}
		Btn("click_on_levelsto_main", menu.LevelPanel, menu);
		Btn("Back", menu.LevelPanel, menu);
		menu.ExitPanel = Panel("ExitPanel", root, false);
		Btn("ExitYes", menu.ExitPanel, menu);
		Btn("ExitNo", menu.ExitPanel, menu);
		menu.loading = Panel("loading", root, false);
		menu.addload_panel = Panel("addload_panel", root, false);
		// Music sits on a root object named audio, and Show finds it by that name.
		menu.audio = Obj("audio");
		menu.audio.AddComponent<AudioSource>().clip = new AudioClip("music", 120);
	}

	// Mission n: the UI, the player, n+1 soldiers, Enemy2 behind a wall in even missions, a wolf in
	// every third, and the props.
	static void BuildMission(int n)
	{
		buttons.Clear();
		panels.Clear();
		var manager = Obj("GameManager");
		var gm = manager.AddComponent<GameManager>();
		var controls = manager.AddComponent<myControls>();
		gm.PanelGamePlay = Panel("PanelGamePlay", manager);
		Btn("ButtonGamePaused", gm.PanelGamePlay, gm);
		foreach (var move in new[] { "right", "left", "up", "back" })
		{
			Btn(move + "_enter", gm.PanelGamePlay, controls);
			Btn(move + "_exit", gm.PanelGamePlay, controls);
		}
		gm.level = Obj("level", gm.PanelGamePlay).AddComponent<Text>();
		gm.enemiesleft = Obj("enemiesleft", gm.PanelGamePlay).AddComponent<Text>();
		gm.PanelPause = Panel("PanelPause", manager, false);
		foreach (var h in new[] { "ButtonGameResume", "ButtonHome", "ButtonRestart" }) Btn(h, gm.PanelPause, gm);
		gm.PanelComplete = Panel("PanelComplete", manager, false);
		foreach (var h in new[] { "ButtonNext", "ButtonHome" }) Btn(h, gm.PanelComplete, gm);
		gm.PanelFailed = Panel("PanelFailed", manager, false);
		foreach (var h in new[] { "ButtonRestart", "ButtonHome" }) Btn(h, gm.PanelFailed, gm);
		gm.radar = Panel("radar", manager);
		gm.background_panel = Panel("background_panel", manager, false);
		gm.m24_gun = Obj("m24_gun", manager);
		gm.cf2_canvas = Obj("cf2_canvas", manager);

		var player = Obj("Player");
		player.tag = "Player";
		Box(player, 1, 3.5f, 1);
		controls.PlayerFPS = player;
		// The camera is 4 up, above the top of the player's 3.5-high box, and its own box is
		// centred on it. Each shot starts inside that box, and a box a body starts inside is never
		// entered, so the shot passes out of it.
		var camera = Obj("Camera", player, 0, 4, 0.6f);
		camera.tag = "MainCamera";
		Box(camera, 0.5f, 0.5f, 0.5f).center = default;
		var health = Obj("health", camera);
		// Show finds the health bar by this tag.
		health.tag = "Slider";
		var slider = health.AddComponent<Slider>();
		slider.maxValue = 100;
		slider.value = 100;
		blood = Obj("Blood", camera);
		blood.tag = "Blood";
		blood.AddComponent<Image>().enabled = false;
		bloodPanel = Obj("blood_panel", blood, active: false);
		bloodPanel.AddComponent<Image>();
		Box(Obj("sandbags", null, -6, 0, 4), 3, 5, 1);

		var muzzleflash = Effect("muzzleflash", 0, "flash1", "flash2");
		muzzleflash.AddComponent<destroy>();
		var ragdoll = Effect("ragdoll", 5, "fall1", "fall2");
		var shot = new AudioClip("ak_shot", 0.4f);
		for (int k = 0; k <= n; k++)
		{
			// Soldiers alternate sides, and each pair stands 4 m further out and 2 m further back:
			// k=0 at (3,0,25), k=1 at (-3,0,25), k=2 at (7,0,27), k=3 at (-7,0,27).
			var s = Obj("soldier" + (k + 1), null, (k % 2 == 0 ? 1 : -1) * (3 + 4 * (k / 2)), 0, 25 + 2 * (k / 2));
			s.tag = "Enemy";
			// Each soldier turns to face the world origin, where the player stands.
			s.transform.LookAt(new Vector3(0, 0, 0));
			Box(s, 1, 2, 1);
			s.AddComponent<AudioSource>();
			var look = s.AddComponent<lookscript>();
			look.player1 = camera.transform;
			look.MuzzleInitialPoint = look.gun_muzzle = Obj("muzzle", s, 0, 1.5f, 0.8f).transform;
			look.anim = s.AddComponent<Animator>();
			look.my_impact = shot;
			look.muzzleflash = muzzleflash;
			look.Blood = bloodPanel;
			look.Slider = health;
			look.attackdistance = 30;
			Hittable(s, ragdoll);
		}
		// In even missions the sniper stands at z 60, with a 4 m-wide wall at z 50 between it and
		// the player; its flash starts inactive.
		if (n % 2 == 0)
		{
			var sniper = Obj("sniper", null, 0, 0, 60);
			sniper.tag = "Enemy";
			Box(sniper, 1, 2, 1);
			sniper.AddComponent<Animation>();
			var enemy = sniper.AddComponent<Enemy2>();
			enemy.playr = player.transform;
			enemy.Muzzle = Obj("flash", sniper, 0, 3, 0.6f, false);
			enemy.Blood = blood;
			enemy.Slider = health;
			Hittable(sniper, ragdoll);
			Box(Obj("wall", null, 0, 0, 50), 4, 5, 1);
		}
		if (n % 3 == 0)
		{
			var wolf = Obj("wolf", null, 0, 0, 45);
			wolf.tag = "Enemy";
			Box(wolf, 1, 1, 2);
			// The wolf is the only enemy with a rigidbody, so the physics step moves it, with mass
			// 50.
			wolf.AddComponent<Rigidbody>().mass = 50;
			wolf.AddComponent<Animation>();
			wolf.AddComponent<wolf>();
		}

		// Debris lasts 5 s and moves under physics. The crates and the barrel are given its
		// transform.
		var debris = Effect("debris", 5);
		Box(debris, 0.5f, 0.5f, 0.5f).center = default;
		debris.AddComponent<Rigidbody>();
		debris.AddComponent<ImpactAudio>().impactSounds = Clips("impact1", "impact2");
		var broken = Effect("lamp_broken", 5);
		var explosion = Effect("explosion", 0);
		explosion.AddComponent<explosionForce>().explodeSounds = Clips("boom1", "boom2", "boom3");
		Crate("crate", -12, 12, debris);
		Crate("crate2", -14, 20, debris);
		Lamp("lamp", -16, 15, broken).AddComponent<Lightflicker>();
		Lamp("lamp2", -12, 23, broken);
		var barrel = Obj("barrel", null, -12, 0, 20);
		Box(barrel, 1, 1.5f, 1);
		var explosive = barrel.AddComponent<explosive>();
		explosive.spawnobject = debris.transform;
		explosive.explosion = explosion;
		Box(Obj("roof", null, -12, 4, 20), 3, 0.5f, 3).center = default;
		var flag = Obj("flag", null, 6, 0, 15);
		flag.AddComponent<Animation>().clip = "wave";
		flag.AddComponent<SimpleAnim>();
	}

	/// <summary>
	/// Uses the static bloodPanel, so this only works after BuildMission has set it for the current
	/// mission.
	/// </summary>
	static void Hittable(GameObject enemy, GameObject ragdoll)
	{
		var hit = enemy.AddComponent<hitsoldier>();
		hit.Ragdoll_body = ragdoll;
		hit.blood_panel = bloodPanel;
	}

	static void Crate(string name, float x, float z, GameObject debris)
	{
		var c = Obj(name, null, x, 0, z);
		Box(c, 1, 1, 1);
		c.AddComponent<crate>().spawnobject = debris.transform;
	}

	/// <summary>
	/// Returns the lamp so the caller can add more scripts, as the first lamp gets Lightflicker.
	/// </summary>
	static GameObject Lamp(string name, float x, float z, GameObject broken)
	{
		var l = Obj(name, null, x, 0, z);
		Box(l, 0.5f, 3, 0.5f);
		l.AddComponent<Light>();
		l.AddComponent<breakablelight>().brokenobject = broken.transform;
		return l;
	}
}
