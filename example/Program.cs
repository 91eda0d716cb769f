// The example host: it plays Unity's part for the game's scripts. It builds the scene that the scene
// files would hold, runs frames and feeds the mouse and button presses from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// One frame at 60 per second; "wait 1.5" runs Math.Round(1.5 / Step) = 90 frames, so waits are
	/// rounded to whole frames.
	/// </summary>
	const float Step = 1f / 60f;
	/// <summary>
	/// Tags handed out in turn: Part i takes Tags[(i - 1) % 4], so Part1 is RBC, Part4 PSC and
	/// Part5 RBC again, while Texture i takes Tags[i - 1].
	/// </summary>
	static readonly string[] Tags = { "RBC", "RSC", "PBC", "PSC" };
	/// <summary>
	/// The last pointer state, repeated by every "wait" frame, so after "mouse x y 1" the button
	/// stays held through the wait.
	/// </summary>
	static Vector3 mouse;
	static bool held;

	public static void Main()
	{
		Build();
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}

	/// <summary>
	/// Engine.Reset comes first so that a second call, as each test makes, starts from an empty
	/// scene; the cake count lives in the GameManager singleton, outside the scene, so it is zeroed
	/// here too.
	/// </summary>
	public static void Build()
	{
		Engine.Reset();
		GameManager.Instance.CakePartsCount = 0;
		mouse = default;
		held = false;
		new GameObject("Main Camera").AddComponent<Camera>();
		// AddComponent runs Awake at once, so SoundManager's static instance is set here, before
		// its sources and clips are filled in.
		var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.music = sound.gameObject.AddComponent<AudioSource>();
		sound.sfx = sound.gameObject.AddComponent<AudioSource>();
		sound.clips = new[] { "Click1", "Click5", "CastleCake2", "FinalSound" }.Select(n => new AudioClip { name = n }).ToArray();

		new GameObject("Scene1").AddComponent<Scene1>();
		// The camera maps screen to world by dividing by 100, so the mixer at (16, 4) sits under
		// screen point (1600, 400).
		var mixer = Make("Mixer", 16f, 4f);
		mixer.AddComponent<BoxCollider>();
		mixer.AddComponent<Drag>();
		mixer.AddComponent<AnimationCompletion>();
		var sprinkle = Make("Sprinkle", 0f, -20f);
		sprinkle.AddComponent<SpriteRenderer>();
		sprinkle.AddComponent<Rigidbody>().isKinematic = true;
		new GameObject("Topping").AddComponent<ClickInstanceMove>().preFabInst = sprinkle;

		foreach (var n in new[] { "GridM", "indicator", "Home", "Rate", "Replay" }) new GameObject(n);
		var cake = new GameObject("CakeSet");
		for (int i = 1; i <= 13; i++)
		{
			// Part i starts grey and without a sprite at (i, 1); its target (i, 4) lies 300 screen
			// pixels straight above, e.g. Part2 goes from (200, 100) to (200, 400).
			var part = Grey(Make("Part" + i, i, 1f, cake, Tags[(i - 1) % 4]));
			part.AddComponent<BoxCollider>();
			part.AddComponent<Rigidbody>().isKinematic = true;
			part.AddComponent<InterectScript>().target = new Vector3(i, 4f, 0f);
		}
		var scene = new GameObject("Scene6").AddComponent<Scene6>();
		scene.Panels = new[] { "ColorPanel", "TowerPanel", "WindowPanel", "DoorPanel", "TexturePanel" }.Select(n => new GameObject(n)).ToArray();
		scene.RBC = Sprites("RBC", 3);
		scene.RSC = Sprites("RSC", 3);
		scene.TBC = Sprites("TBC", 3);
		scene.TSC = Sprites("TSC", 3);
		scene.TRBC = Sprites("TRBC", 2);
		scene.TRSC = Sprites("TRSC", 2);
		scene.TPBC = Sprites("TPBC", 2);
		scene.TPSC = Sprites("TPSC", 2);
		scene.TowerShapes = Sprites("TowerShape", 9);
		scene.WindowShapes = Sprites("WindowShape", 3);
		scene.DoorShapes = Sprites("DoorShape", 3);
		scene.TowerSet = new GameObject("TowerSet");
		for (int i = 1; i <= 2; i++) Grey(Make("Tower" + i, 0f, 0f, scene.TowerSet));
		scene.WindowSet = new GameObject("WindowSet");
		for (int i = 1; i <= 21; i++) Grey(Make("Window" + i, 0f, 0f, scene.WindowSet));
		scene.Door = Grey(new GameObject("Door"));
		scene.textures = new GameObject("textures");
		// Texture i sits at (2i, 7), so Texture1 is under screen point (200, 700).
		for (int i = 1; i <= 4; i++) Grey(Make("Texture" + i, 2f * i, 7f, scene.textures, Tags[i - 1]));
		scene.ColorBtn = Buttons("ColorBtn", 3);
		scene.TowerBtn = Buttons("TowerBtn", 9);
		scene.WindowBtn = Buttons("WindowBtn", 3);
		scene.DoorBtn = Buttons("DoorBtn", 3);
		scene.TextureBtn = Buttons("TextureBtn", 2);
	}

	/// <summary>
	/// "mouse x y b" plays one frame, held only when b is "1"; "wait s" plays whole frames with the
	/// last pointer state; "send name method [int]" and "show name" act on a named object; blank
	/// lines and lines starting with # are skipped.
	/// </summary>
	public static void Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		bool named = w[0] == "send" || w[0] == "show";
		// Engine.Find also returns inactive objects, so hidden panels can still be shown or sent
		// to.
		var target = named ? Engine.Find(w[1]) : null;
		if (named && target == null) Console.WriteLine("no object " + w[1]);
		else if (w[0] == "mouse")
		{
			mouse = new Vector3(Number(w[1]), Number(w[2]), 0f);
			held = w[3] == "1";
			Engine.Frame(Step, mouse, held);
		}
		else if (w[0] == "wait")
			for (int n = (int)Math.Round(Number(w[1]) / Step); n > 0; n--) Engine.Frame(Step, mouse, held);
		else if (w[0] == "send") target.SendMessage(w[2], w.Length > 3 ? int.Parse(w[3]) : null);
		else if (w[0] == "show") Console.WriteLine(Show(target));
		else Console.WriteLine("unknown command " + w[0]);
	}

	/// <summary>
	/// Name, active state, position and scale, then each component but the Transform: a
	/// SpriteRenderer adds its sprite name (none when unset) and colour, a disabled Behaviour adds
	/// off.
	/// </summary>
	static string Show(GameObject g) => string.Join(" ", new[] { g.name, g.activeSelf ? "active" : "inactive",
			g.transform.position.ToString(), g.transform.localScale.ToString() }
		.Concat(g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name
			+ (c is SpriteRenderer r ? " " + (r.sprite?.name ?? "none") + " " + r.color : "")
			+ (c is Behaviour b && !b.enabled ? " off" : ""))));

	/// <summary>
	/// Invariant culture, so "1.5" parses the same under any locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0f);
		g.transform.SetParent(parent?.transform);
		return g;
	}

	static GameObject Grey(GameObject g)
	{
		g.AddComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
		return g;
	}

	static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToArray();

	static GameObject[] Buttons(string name, int count) => Enumerable.Range(1, count).Select(i =>
	{
		var button = new GameObject(name + i);
		button.AddComponent<Image>();
		return button;
	}).ToArray();
}
