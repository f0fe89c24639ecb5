// The start: does the host's part for the game on the plain stand-in for the Unity engine (stubs/UnityEngine, not
// Unity). It builds the scenes "Menu", "Level" and "Practice" from the game's classes with blank placeholder art, runs
// frames at 30 a second and turns typed lines into clicks and touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Maps each command word to its number of arguments; a line is run only if it has exactly that
	/// many words after the command, so "touch 0 400 240" passes with 3 and "click 400" is skipped.
	/// For "event" the single argument is an enum name, not a number.
	/// </summary>
	static readonly Dictionary<string, int> arguments = new Dictionary<string, int> { ["click"] = 2, ["touch"] = 3, ["lift"] = 1, ["wait"] = 1, ["event"] = 1, ["endevent"] = 0, ["show"] = 0 };
	/// <summary>
	/// Touches held between frames, keyed by finger id. Command sets Began, Moved or Ended, and
	/// Frame turns each into Stationary or drops it after the frame. Open empties it so that no
	/// touch carries into a new level.
	/// </summary>
	static readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();
	/// <summary>
	/// A click waiting for the next frame only; Frame hands it to the host once and then clears it.
	/// </summary>
	static Vector3? click;

	/// <summary>
	/// No frames run while lines are read; time moves only on a "wait" command, so commands given
	/// between waits take effect together at the next frame.
	/// </summary>
	public static void Main()
	{
		Open("Menu");
		for (string line; (line = Console.ReadLine()) != null; )
			Command(line);
	}

	/// <summary>
	/// LevelLoaded must be set before Load, because Load calls it at once. It also stays set, so a
	/// LoadLevel made later in a frame builds its scene through Build too. The 800 by 480 screen is
	/// what GUI clipping, button hits and ScreenPointToRay divide by.
	/// </summary>
	public static void Open(string level)
	{
		Screen.width = 800;
		Screen.height = 480;
		fingers.Clear();
		Host.LevelLoaded = Build;
		Host.Load(level);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every word after the command is read as an invariant-culture float, so "0.5" works in
		// any locale. A word that does not parse becomes NaN, which the check below rejects for
		// every command except "event".
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		// Only the level scenes build the tagged controller. On the menu this is null, so "event"
		// and "endevent" are skipped there.
		var rec = GameObject.FindGameObjectWithTag("REC")?.GetComponent<RandomEventController>();
		RandomEventController.random kind = default;
		// A blank line, an unknown word, a wrong word count, an unknown event name, a non-numeric
		// argument, or an event command with no controller each print "skipped" and change
		// nothing. The Contains test covers both "event" and "endevent".
		if (words.Length == 0 || !arguments.TryGetValue(words[0], out int count) || words.Length != count + 1
			|| (words[0] == "event" ? !Enum.TryParse(words[1], out kind) : n.Any(float.IsNaN)) || (words[0].Contains("event") && !rec))
		{
			Console.WriteLine("skipped: " + line);
			return;
		}
		switch (words[0])
		{
			case "click":
				// Screen pixels from the bottom left; GUI.Button flips y against the 480-pixel
				// height before testing its rect.
				click = new Vector3(n[0], n[1], 0);
				break;
			case "touch":
				// The id is truncated, so "touch 1.7 10 10" moves finger 1.
				int id = (int)n[0];
				// A second "touch" for the same finger before any wait overwrites the first one,
				// so the game sees Moved and never Began for that finger.
				fingers[id] = new Touch { fingerId = id, position = new Vector2(n[1], n[2]), phase = fingers.ContainsKey(id) ? TouchPhase.Moved : TouchPhase.Began };
				break;
			case "lift":
				// Lifting a finger that is not held does nothing. A lifted finger keeps its last
				// position and is removed after the frame that reports Ended.
				if (fingers.TryGetValue((int)n[0], out Touch lifted))
					fingers[lifted.fingerId] = new Touch { fingerId = lifted.fingerId, position = lifted.position, phase = TouchPhase.Ended };
				break;
			case "wait":
				// Seconds become frames at 30 a second, rounded: "wait 0.5" runs 15 frames, while
				// "wait 0.01" gives 0.3, which rounds to 0 and runs none.
				for (int i = 0; i < Math.Round(n[0] * 30); i++)
					Frame();
				break;
			case "event":
				rec.controller = kind;
				rec.StartEvent();
				break;
			case "endevent":
				rec.EndEvent();
				break;
			case "show":
				Show();
				break;
		}
	}

	static void Frame()
	{
		// Input goes in before the host frame, and clearing click right after means a click lasts
		// exactly one frame.
		Host.SetInput(click, fingers.Values.ToArray());
		click = null;
		Host.Frame(1f / 30);
		// This loops over a copy because the dictionary changes inside the loop. Every touch
		// reported this frame becomes Stationary for the next one, unless a command changes it
		// first.
		foreach (var t in fingers.Values.ToArray())
			if (t.phase == TouchPhase.Ended)
				fingers.Remove(t.fingerId);
			else
				fingers[t.fingerId] = new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary };
	}

	static void Show()
	{
		Console.WriteLine($"level {Application.loadedLevelName}, time {Time.time:0.00}, Playing {Level.Playing}, dead {Level.dead}, camera x {Camera.main.transform.position.x:0.00}");
		// Host.Objects holds only live objects, so prefabs do not count; for example, the two
		// spawners show as "Spawner 2".
		Console.WriteLine("objects: " + string.Join(", ", Host.Objects.GroupBy(o => o.name).Select(g => g.Key + " " + g.Count())));
		Console.WriteLine("texts: " + string.Join(", ", Host.Objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t).Select(t => t.name + " " + t.text)));
		// The list reflects the last frame's OnGUI only. Items with an empty label, such as a
		// Label given no texture, show as "box", and repeated items are counted, as in "Heart x3".
		Console.WriteLine("gui: " + string.Join(", ", Host.Drawn.GroupBy(d => d.what == "" ? "box" : d.what).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
	}

	// The scenes, as the Unity scenes would hold them.
	static void Build(string level)
	{
		// The camera sits at y 0 on the menu and y 1 in levels, 10 units back along z.
		var camera = Make("Main Camera", new Vector3(0, level == "Menu" ? 0 : 1, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (level == "Menu")
		{
			camera.AddComponent<Menu>();
			// The width of 4 becomes the x scale, so each item's collider box is 4 wide and 1
			// high. The two "Back" items sit at x 30 and x -30.
			foreach (var (item, x, y) in new[] { ("Play", 0, 3), ("Credits", 0, 1), ("Portfolio", 0, -1), ("Buy Book", 0, -3), ("Conga", 30, 1), ("Back", 30, -3), ("Back", -30, -3) })
				Make(item, new Vector3(x, y, 0), 4).AddComponent<Collider>();
			return;
		}
		// A thin collider, 100 by 100 by 0.1, is placed between the camera and the scene and
		// handed to Weapon as its plane.
		var plane = Make("Aim Plane", new Vector3(0, 1, -5));
		plane.transform.localScale = new Vector3(100, 100, 0.1f);
		plane.AddComponent<Collider>();
		var text = Prefab(Make("Text", Vector3.zero));
		text.AddComponent<TextMesh>();
		text.AddComponent<ShowDamage>();

		var body = Make("Player", Vector3.zero);
		body.tag = "Player";
		var player = body.AddComponent<Player>();
		var score = body.AddComponent<Score>();
		// Each TextMesh field that Score declares gets its own object named after the field, all
		// placed at (-7, 5, 0).
		foreach (var field in typeof(Score).GetFields().Where(f => f.FieldType == typeof(TextMesh)))
			field.SetValue(score, Make(field.Name, new Vector3(-7, 5, 0)).AddComponent<TextMesh>());
		var controller = body.AddComponent<CharacterController>();
		body.AddComponent<Rigidbody>();
		player.mesh = Sprite("Player Mesh", Vector3.zero, body);
		player.health = 100;
		player.speed = 2;
		player.DamagePrefab = text;
		player.deadTexture = new Texture2D { name = "Player Dead" };

		// The gun is a child of the player, so it moves with the body, offset 0.2 right and 0.1
		// toward the camera.
		var gun = Make("Gun", new Vector3(0.2f, 0, -0.1f), 1, body);
		player.gun = gun;
		var weapon = gun.AddComponent<Weapon>();
		gun.AddComponent<WeaponGUI>();
		weapon._mesh = Make("Gun Mesh", Vector3.zero, 1, gun);
		weapon.mesh = new[] { Sprite("Gun Front", Vector3.zero, weapon._mesh), Sprite("Gun Back", Vector3.zero, weapon._mesh) };
		weapon.Muzzle = Make("Muzzle", Vector3.zero, 1, gun);
		weapon.Player = controller;
		weapon.plane = plane;
		weapon.Blank = new Material { name = "Blank" };
		player.MeshToAlpha = new[] { player.mesh.transform, weapon.mesh[0].transform, weapon.mesh[1].transform };
		var crosshair = Make("Crosshair", Vector3.zero);
		crosshair.AddComponent<Crosshair>().Aim = Sprite("Aim", Vector3.zero, crosshair);
		weapon.Crosshair = player.crosshair = crosshair;

		// Marked as a prefab, this object and its children never run and are never hit; it serves
		// as an original for Instantiate.
		var flash = Prefab(Sprite("Muzzle Flash", Vector3.zero));
		var shell = Make("Shell", Vector3.zero);
		// This gives three pellets under one shell, turned -5, 0 and 5 degrees about x. The shell
		// itself becomes a prefab only where the Shotgun entry passes it to Prefab.
		for (int i = -1; i <= 1; i++)
			Shot("Pellet", shell).transform.localEulerAngles = new Vector3(i * 5, 0, 0);
		var granade = Shot("Granade");
		granade.AddComponent<Rigidbody>();
		var rocket = Shot("Rocket");
		rocket.AddComponent<Rocket>().Explosion = Prefab(Sprite("Explosion", Vector3.zero));
		// The arguments are speed, range, damage, shot interval, magazine and rounds. For example,
		// the AK47u fires bullets at 20 a second for 15 units, dealing 10 damage every 0.15 s,
		// with 10 shots a magazine and 3 rounds.
		weapon.gunList = new List<Gun>
		{
			MakeGun("AK47u", Prefab(Shot("Bullet")), 20, 15, 10, 0.15f, 10, 3, flash),
			MakeGun("Shotgun", Prefab(shell), 20, 8, 10, 0.5f, 6, 2, flash),
			MakeGun("Granade Launcher", Prefab(granade), 500, 15, 30, 0.8f, 4, 2, flash),
			MakeGun("Rocket Launcher", Prefab(rocket), 12, 20, 50, 1, 3, 2, flash),
			MakeGun("Uzi", Prefab(Shot("Bullet")), 25, 12, 5, 0.08f, 20, 2, flash),
			MakeGun("Magnum", Prefab(Shot("Bullet")), 30, 20, 25, 0.4f, 2, 2, flash),
		};

		var game = Make("Level", Vector3.zero).AddComponent<Level>();
		game.StartObj = Sprite("Start", new Vector3(0, 2, -1));
		game.GameOverObj = Sprite("Game Over", new Vector3(0, 2, -1));
		// The game-over sprite is built inactive, so it and its children are not live until
		// something activates it.
		game.GameOverObj.SetActive(false);
		camera.AddComponent<Quit>();
		var hud = camera.AddComponent<PlayerGUI>();
		hud.Player = player;
		hud.Heart = new Texture2D { name = "Heart" };
		hud.HalfHeart = new Texture2D { name = "HalfHeart" };
		hud.LeftArrow = new Texture2D { name = "LeftArrow" };
		hud.RightArrow = new Texture2D { name = "RightArrow" };

		var lootBox = Sprite("Loot Box", Vector3.zero);
		lootBox.AddComponent<Collider>().isTrigger = true;
		var loot = lootBox.AddComponent<LootBox>();
		loot.TextPrefab = text;
		loot.Opened = new Texture2D { name = "Loot Box Opened" };
		var medKit = Sprite("Med Kit", Vector3.zero);
		medKit.AddComponent<Collider>().isTrigger = true;
		var med = medKit.AddComponent<MedKit>();
		med.TextPrefab = text;
		med.Opened = new Texture2D { name = "Med Kit Opened" };
		Host.Prefab(lootBox);
		Host.Prefab(medKit);

		// Every monster shares the same damage text, loot box and med kit prefabs.
		Zombie Monster(string name, float health) => MakeMonster(name, health, text, lootBox, medKit);
		var queen = Monster("Spider Queen", 200);
		queen.boss = true;
		queen.healthBar = Sprite("Health Bar", new Vector3(0, 0.8f, 0), queen.gameObject);
		queen.healthBar.transform.localScale = new Vector3(0.4f, 0.1f, 1);
		queen.healthBar.SetActive(false);
		// The Spider is a prefab, given to the queen as the minion she spawns.
		queen.gameObject.AddComponent<SpawnMinions>().Minion = Monster("Spider", 20).gameObject;
		queen.gameObject.tag = "Event";

		var rec = Make("Random Events", Vector3.zero);
		rec.tag = "REC";
		var events = rec.AddComponent<RandomEventController>();
		var zombie = Monster("Zombie", 30);
		// Both gravestones hold the same Zombie prefab that the spawners use.
		events.Gravestone = new[] { Grave("Gravestone", zombie), Grave("Gravestone2", zombie) };
		events.Coffin = Grave("Coffin", Monster("Skeleton", 40));
		events.Spiderqueen = queen.gameObject;
		var monsters = new[] { zombie, Monster("Witch", 40), Monster("Ghost", 20), Monster("Zombie Hand", 20) };
		// Two spawners, at x -9 and x 9, share one controller and one list of four monster
		// prefabs.
		foreach (var x in new[] { -9, 9 })
		{
			var spawner = Make("Spawner", new Vector3(x, 0, 0)).AddComponent<Spawner>();
			spawner.REC = events;
			spawner.Zombie = monsters.Select(m => m.gameObject).ToArray();
		}
		Make("Bat Spawner", new Vector3(-9, 4, 0)).AddComponent<batSpawner>().Bat = Monster("Bat", 10).gameObject;
	}

	/// <summary>
	/// The parent is set first, which keeps the new object at the world origin; localPosition then
	/// overwrites that, so at is relative to the parent. Width scales only x.
	/// </summary>
	static GameObject Make(string name, Vector3 at, float width = 1, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = at;
		go.transform.localScale = new Vector3(width, 1, 1);
		return go;
	}

	static GameObject Sprite(string name, Vector3 at, GameObject parent = null)
	{
		var go = Make(name, at, 1, parent);
		// The texture is named after the object, so whatever GUI draws with it shows up by that
		// name.
		go.AddComponent<Renderer>().material.mainTexture = new Texture2D { name = name };
		return go;
	}

	static GameObject Prefab(GameObject go)
	{
		Host.Prefab(go);
		return go;
	}

	static GameObject Shot(string name, GameObject parent = null)
	{
		var go = Sprite(name, Vector3.zero, parent);
		// Shots are 0.2-unit trigger boxes, so the host's trigger pass reports their overlaps with
		// the monsters' plain colliders.
		go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		go.AddComponent<Collider>().isTrigger = true;
		go.AddComponent<Bullet>();
		return go;
	}

	/// <summary>
	/// Only name, bullet, speed, range, damage, shot interval, magazine, rounds and flash vary
	/// between guns; recoil, reload time, scale and muzzle offset are the same for all.
	/// </summary>
	static Gun MakeGun(string name, GameObject bullet, float speed, float range, int damage, float shootSpeed, int magazine, int rounds, GameObject flash) => new Gun
	{
		GunName = name, Bullet = bullet, BulletSpeed = speed, Range = range, Damage = damage, ShootSpeed = shootSpeed, Magazine = magazine, Rounds = rounds,
		MuzzleFlash = flash, RecoilSpeed = 0.1f, ReloadSpeed = 2, GunTexture = new Material { name = name }, GunReverseTexture = new Material { name = name + " Back" },
		Scale = new Vector2(1, 0.5f), RecoilCircle = 0.05f, MuzzlePosition = new Vector3(0, 0, 0.6f), GunAudio = new[] { Sound(name + " Shot", 0.3f), Sound(name + " Reload", 1) },
	};

	static GameObject Sound(string name, float length)
	{
		var go = Make(name, Vector3.zero);
		// The clip only has a length; the stub's isPlaying counts that many seconds from when the
		// object is created.
		go.AddComponent<AudioSource>().clip = new AudioClip { length = length };
		go.AddComponent<GunAudioTimeout>();
		return Prefab(go);
	}

	// Every monster walks in as a Zombie.
	static Zombie MakeMonster(string name, float health, GameObject text, GameObject lootBox, GameObject medKit)
	{
		var go = Sprite(name, Vector3.zero);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		var zombie = go.AddComponent<Zombie>();
		// Apart from name and health, every kind gets the same speed 1, attack speed 1 and attack
		// damage 5.
		zombie.health = health;
		zombie.moveSpeed = 1;
		zombie.attackSpeed = 1;
		zombie.attackDamage = 5;
		zombie.DamagePrefab = text;
		zombie.lootBox = lootBox;
		zombie.medKit = medKit;
		zombie.deadTexture = new Texture2D { name = name + " Dead" };
		Host.Prefab(go);
		return zombie;
	}

	static GameObject Grave(string name, Zombie monster)
	{
		var go = Sprite(name, Vector3.zero);
		// Graves share the "Event" tag with the Spider Queen.
		go.tag = "Event";
		go.AddComponent<Gravestones>().Zombie = monster.gameObject;
		return Prefab(go);
	}
}
