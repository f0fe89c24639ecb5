/*
 * Plays each job from the start's own scenes by feeding typed command lines, such as clicks,
 * touches, waits and events, to Program.Command, then checks the scene objects in Host.Objects,
 * the GUI calls in Host.Drawn and static flags on Level. Play resets the Level flags and opens a
 * scene, and later Run calls continue that same scene. Every test reads shared static state,
 * including Console.Out in one of them, so parallel test runs are turned off for the whole
 * assembly. Spawn and Loot instantiate prefabs taken from the scene's first Spawner, standing in
 * for a spawner's monster or a zombie's dropped loot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of ../shared/JOBS.md on the start's own scenes, played through its typed input.
public class JobTests
{
	/// <summary>
	/// A click at screen point 400,240 starts play: the Start object is gone after it and
	/// Level.Playing is true.
	/// </summary>
	const string Begin = "click 400 240";
	// Spawners and attacks count from time 0: a later start makes the first one come at once.
	const string Later = "wait 4";

	/// <summary>
	/// Level.Playing and Level.dead are static, so a previous test would leave them set if they
	/// were not cleared before the scene opens.
	/// </summary>
	static void Play(string level, params string[] lines)
	{
		Level.Playing = Level.dead = false;
		Program.Open(level);
		Run(lines);
	}

	static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Program.Command(line);
	}

	static GameObject[] Named(string name) => Host.Objects.Where(o => o.name == name).ToArray();
	/// <summary>
	/// The lambda c =&gt; c uses Unity's bool conversion to skip objects without a T; First throws
	/// if no object in the scene has one.
	/// </summary>
	static T Find<T>() where T : Component => Host.Objects.Select(o => o.GetComponent<T>()).First(c => c);
	static Player Player => Find<Player>();
	static Weapon Weapon => Find<Weapon>();
	static float CameraX => Camera.main.transform.position.x;

	// As a zombie drops its loot, or as a spawner sends a monster.
	static GameObject Drop(GameObject prefab, Vector3 at) => (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
	/// <summary>
	/// Takes the loot prefab from the first zombie prefab's Zombie component and drops it on the
	/// player, so the player is already touching it.
	/// </summary>
	static GameObject Loot(Func<Zombie, GameObject> item) => Drop(item(Find<Spawner>().Zombie[0].GetComponent<Zombie>()), Player.transform.position);

	static Zombie Spawn(float x)
	{
		// Instantiate names the copy with a "(Clone)" suffix, so the name is reset to let
		// Named("Zombie") and the monster counts find it.
		var zombie = Drop(Find<Spawner>().Zombie[0], new Vector3(x, 0, 0));
		zombie.name = "Zombie";
		return zombie.GetComponent<Zombie>();
	}

	/// <summary>
	/// From other tests, a touch at 80,40 walks left and one at 180,40 walks right, so this moves
	/// off a pickup for 0.6 s and back again to check it does not trigger twice.
	/// </summary>
	static void StepOffAndBack() => Run("touch 1 80 40", "wait 0.6", "lift 1", "touch 2 180 40", "wait 0.6", "lift 2", "wait 0.1");

	[Fact]
	public void MenuItemsSlideTheCameraBetweenPanels()
	{
		// While sliding, the camera is partway between panels, so x is somewhere from 1 to 29
		// after 1 s and reaches 30 after 5 s.
		Play("Menu", "click 400 384", "wait 1");
		Assert.InRange(CameraX, 1, 29);
		Run("wait 4");
		Assert.Equal(30, CameraX);
		Run("click 700 400", "wait 1");
		Assert.Equal(30, CameraX);
		Run("click 400 96", "wait 5");
		Assert.Equal(0, CameraX);
		Run("click 400 288", "wait 5");
		Assert.Equal(-30, CameraX);
		Run("click 400 96", "wait 5");
		Assert.Equal(0, CameraX);
	}

	[Fact]
	public void CongaClearsTheFlagsAndOpensPractice()
	{
		Play("Menu", "click 400 384", "wait 5");
		// The flags are set to true first so the assertions below prove that the Conga item clears
		// them.
		Level.Playing = Level.dead = true;
		Level.PracticeMode = false;
		Run("click 400 288", "wait 0.1");
		Assert.Equal("Practice", Application.loadedLevelName);
		Assert.True(Level.PracticeMode);
		Assert.False(Level.Playing || Level.dead);
	}

	[Fact]
	public void PortfolioOpensItsPageAndBuyBookDoesNothing()
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Play("Menu", "click 400 96", "wait 1", "click 400 192", "wait 0.1");
		}
		finally
		{
			Console.SetOut(console);
		}
		// Writes to Console.Out are captured so the URL open shows up as one printed line.
		Assert.Equal("OpenURL http://www.portfolio.example" + Environment.NewLine, output.ToString());
		// Buy Book leaves the scene on Menu with the camera still at x 0.
		Assert.Equal(("Menu", 0f), (Application.loadedLevelName, CameraX));
	}

	[Fact]
	public void NothingStartsBeforeTheFirstClick()
	{
		// Touches on both the aim area and the arrow band are held for 5 s before Begin, and
		// neither may spawn, fire or move anything.
		Play("Practice", "touch 1 640 300", "touch 2 80 40", "wait 5");
		Assert.DoesNotContain(Host.Objects, o => o.GetComponent<Zombie>() || o.GetComponent<Bullet>());
		Assert.Equal(0, Player.transform.position.x);
		Assert.Single(Named("Start"));
		Run("lift 1", "lift 2", Begin, "wait 0.1");
		Assert.Empty(Named("Start"));
		Assert.True(Level.Playing);
	}

	[Fact]
	public void RestartLoadsLevel()
	{
		Play("Practice", "click 740 450", "wait 0.1");
		Assert.Equal("Level", Application.loadedLevelName);
		// Pressed while the dead player fades or after game over, the reloaded level is played again.
		foreach (var fade in new[] { "wait 0.5", "wait 5" })
		{
			// Killing the player, waiting 0.5 s (during the fade) or 5 s (after game over), then
			// restarting, must still give a playable level: walking left for 1 s takes x below -1.
			Player.takeDamage(100);
			Run(fade, "click 740 450", "wait 0.1", "touch 1 80 40", "wait 1", "lift 1", "wait 0.1");
			Assert.Equal(("Level", false), (Application.loadedLevelName, Level.dead));
			Assert.True(Player.transform.position.x < -1);
		}
	}

	[Fact]
	public void GameOverComesAfterTheFadeAndAClickGoesToMenu()
	{
		Play("Practice", Begin, "wait 0.1");
		var gameOver = Find<Level>().GameOverObj;
		Player.takeDamage(100);
		// At 2 s the fade is still running, so play goes on and no game-over object shows; by 5 s
		// it does.
		Run("wait 2");
		Assert.True(Level.Playing);
		Assert.False(gameOver.activeSelf);
		Run("wait 3");
		Assert.False(Level.Playing);
		Assert.Empty(Named("Player"));
		Assert.True(gameOver.activeSelf);
		// Hiding the game-over object by hand must keep it hidden, and the next click still loads
		// Menu.
		gameOver.SetActive(false);
		Run("wait 0.1");
		Assert.False(gameOver.activeSelf);
		Run(Begin, "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsAndHMoveThePlayerWithTiltAndHop()
	{
		Play("Practice", Begin, "wait 0.1", "touch 1 80 40", "wait 1");
		var body = Player;
		// Holding the left arrow for 1 s moves x from 0 to -2 and adds an upward force for the
		// hop; holding right for 1 s brings it back to 0.
		Assert.Equal(-2, body.transform.position.x, 3);
		Assert.True(body.rigidbody.force.y > 0);
		Run("lift 1", "touch 2 180 40", "wait 1", "lift 2", "wait 0.1");
		Assert.Equal(0, body.transform.position.x, 3);
		// The test expects x to go from 0 to 1 after 0.5 s with h at 1 and the mesh to tilt, and
		// the tilt to return to 0 within 0.1 s once h is 0.
		body.h = 1;
		Run("wait 0.5");
		Assert.Equal(1, body.transform.position.x, 3);
		Assert.NotEqual(0, body.mesh.transform.localRotation.z);
		body.h = 0;
		Run("wait 0.1");
		Assert.Equal(0, body.mesh.transform.localRotation.z);
	}

	[Fact]
	public void HeartsShowHealthTopRightBesideTheArrows()
	{
		Play("Practice", Begin, "wait 0.1");
		Player.health = 50;
		Run("wait 0.1");
		var hearts = Host.Drawn.Where(d => d.what == "Heart").Select(d => d.rect).ToArray();
		// At 50 health, five hearts are expected, each 40 wide, on the top row at x 600 or more.
		Assert.Equal(5, hearts.Length);
		Assert.All(hearts, r => Assert.True(r.x >= 600 && r.y == 0 && r.width == 40));
		Assert.Contains(Host.Drawn, d => d.what == "LeftArrow");
		Assert.Contains(Host.Drawn, d => d.what == "RightArrow");
	}

	[Fact]
	public void DamageFloatsRedNumbersAndDeathFadesThePlayer()
	{
		Play("Practice", Begin, "wait 0.1");
		var body = Player;
		body.takeDamage(10);
		body.takeDamage(10);
		// Two hits of 10 take 100 to 80, and giving 50 afterwards stops at 100, not 130.
		Assert.Equal(80, body.health);
		var numbers = Named("Text(Clone)").Select(o => o.GetComponent<TextMesh>()).ToArray();
		Assert.All(numbers, t => Assert.Equal(("10", Color.red), (t.text, t.color)));
		// The two floating numbers spawn on opposite sides of x 0.
		Assert.True(numbers[0].transform.position.x <= 0 && numbers[1].transform.position.x >= 0);
		body.giveHealth(50);
		Assert.Equal(100, body.health);
		body.takeDamage(100);
		Assert.True(Level.dead);
		Run("wait 0.9");
		// After death the mesh stays opaque for 0.9 s, is partly faded at 1.4 s, and the player
		// object is gone by 4.4 s.
		Assert.Equal(1, body.mesh.renderer.material.color.a);
		Run("wait 0.5");
		Assert.InRange(body.mesh.renderer.material.color.a, 0.05f, 0.99f);
		Run("wait 3");
		Assert.False(body);
	}

	[Fact]
	public void ATouchAboveTheBandAimsAndFiresUntilAFingerLifts()
	{
		// The 2.1 s wait gives the first reload time to finish so the gun has ammo.
		Play("Practice", Begin, "wait 2.1");
		var weapon = Weapon;
		Run("touch 1 640 300", "wait 0.5");
		// A touch at 640,300 places the crosshair at world 5, 2.25, and the gun points right and
		// slightly up.
		Assert.Equal((5f, 2.25f), (weapon.Crosshair.transform.position.x, weapon.Crosshair.transform.position.y));
		var forward = weapon.transform.rotation * Vector3.forward;
		Assert.True(forward.x > 0.8f && forward.y > 0);
		var bullets = Host.Objects.Select(o => o.GetComponent<Bullet>()).Where(b => b).ToArray();
		Assert.True(bullets.Length >= 2);
		Assert.All(bullets, b => Assert.Equal((10, 15f, 20f), (b.Damage, b.Range, b.Speed)));
		Assert.Equal(bullets.Length, Named("Muzzle Flash(Clone)").Length);
		Assert.NotEmpty(Named("AK47u Shot(Clone)"));
		// Each bullet uses one round from a full magazine of 10, so three bullets leave 7.
		Assert.Equal(10 - bullets.Length, weapon.Ammo);
		Assert.NotEqual(Vector3.zero, weapon._mesh.transform.localPosition);
		// A second finger on the left half does not move the crosshair while the first finger is
		// down; after the first lifts, aim goes to that second finger at x -5.
		Run("touch 2 160 300", "wait 0.2");
		Assert.Equal(5, weapon.Crosshair.transform.position.x);
		Run("lift 1", "wait 0.1");
		Assert.Equal(-5, weapon.Crosshair.transform.position.x);
	}

	[Fact]
	public void AGunStartsEmptyAndReloadsAfterReloadSpeed()
	{
		Play("Practice", Begin, "wait 0.9");
		var weapon = Weapon;
		// The gun is still empty at 0.9 s, the reload sound starts between 0.9 and 1.1 s, and the
		// magazine is full at 2.2 s.
		Assert.Equal(0, weapon.Ammo);
		Assert.Empty(Named("AK47u Reload(Clone)"));
		Run("wait 0.2");
		Assert.Single(Named("AK47u Reload(Clone)"));
		Run("wait 1.1");
		Assert.Equal(10, weapon.Ammo);
		Run("touch 1 640 400", "wait 2");
		// Firing for 2 s empties the magazine and starts a reload, which refills it after the
		// finger lifts.
		Assert.Equal(0, weapon.Ammo);
		Assert.True(weapon.reloading);
		Run("lift 1", "wait 2");
		Assert.Equal(10, weapon.Ammo);
	}

	[Fact]
	public void OnlyGunsOtherThanAK47uExpire()
	{
		Play("Practice", Begin, "wait 0.1");
		var weapon = Weapon;
		// Huge health keeps the player alive while zombies attack through the 20 s of firing.
		Player.health = 1e6f;
		weapon.loadGun(5);
		Run("touch 1 640 400", "wait 5.6");
		// Gun 5 runs out by 5.6 s and shows the Blank material, then the AK47u texture returns by
		// 6.1 s and stays, even after more than three magazines.
		Assert.Same(weapon.Blank, weapon.mesh[0].renderer.material);
		Run("wait 0.5");
		Assert.Same(weapon.gunList[0].GunTexture, weapon.mesh[0].renderer.material);
		Run("wait 14");
		Assert.True(weapon.totalMagazinesFired > 3);
		Assert.Same(weapon.gunList[0].GunTexture, weapon.mesh[0].renderer.material);
	}

	[Fact]
	public void ShellsAndGranadesTakeTheGunsValues()
	{
		Play("Practice", Begin, "wait 0.1");
		var weapon = Weapon;
		weapon.loadGun(1);
		Run("wait 2.1", "touch 1 640 400", "wait 0.1", "lift 1");
		// The pellets are the Shell's child transforms, each carrying its own Bullet.
		var pellets = Named("Shell(Clone)").Single().transform.Cast<Transform>().Select(t => t.GetComponent<Bullet>()).ToArray();
		Assert.Equal(3, pellets.Length);
		Assert.All(pellets, b => Assert.Equal((10, 8f, 20f), (b.Damage, b.Range, b.Speed)));
		weapon.loadGun(2);
		Run("wait 2.1", "touch 1 640 400", "wait 0.1");
		var granade = Named("Granade(Clone)").Single();
		var bullet = granade.GetComponent<Bullet>();
		Assert.Equal((30, 15f, 0f), (bullet.Damage, bullet.Range, bullet.Speed));
		// A granade has speed 0 and is thrown by a force of 500 along its own forward axis.
		Assert.Equal(0, Vector3.Distance(granade.transform.rotation * (Vector3.forward * 500), granade.GetComponent<Rigidbody>().force), 3);
	}

	[Fact]
	public void ARocketHurtsTheZombieItTouchesExplodesAndGoesPastItsRange()
	{
		Play("Practice", Begin, "wait 0.1");
		Weapon.loadGun(3);
		Run("wait 2.1");
		var zombie = Spawn(5);
		Run("touch 1 640 192", "wait 0.5", "lift 1");
		// A zombie starts at 30 health (10 damage leaves 20 elsewhere), so one 50-damage rocket
		// leaves 30 - 50 = -20.
		Assert.Equal(30 - 50, zombie.health);
		Assert.Single(Named("Explosion(Clone)"));
		Assert.Empty(Named("Rocket(Clone)"));
		// Aimed low at 640,470, the second rocket is still flying after 1 s and gone after 2 s,
		// leaving a single explosion.
		Run("wait 1", "touch 1 640 470", "wait 0.1", "lift 1", "wait 1");
		Assert.Single(Named("Rocket(Clone)"));
		Run("wait 1");
		Assert.Empty(Named("Rocket(Clone)"));
		Assert.Single(Named("Explosion(Clone)"));
	}

	[Fact]
	public void TheCrosshairFadesFromASecondAfterTheLastAim()
	{
		// The last aim ends 1.0 s before the check, when alpha is still 1; 0.5 s later it is
		// partly faded, and the Aim material matches.
		Play("Practice", Begin, "wait 2.1", "touch 1 400 300", "wait 0.1", "lift 1", "wait 0.9");
		var crosshair = Find<Crosshair>();
		Assert.Equal(1, crosshair.Alpha);
		Run("wait 0.5");
		Assert.InRange(crosshair.Alpha, 0.05f, 0.99f);
		Assert.Equal(crosshair.Alpha, crosshair.Aim.renderer.material.color.a);
	}

	[Fact]
	public void TheAmmoBarAndLabelFollowTheMagazine()
	{
		Play("Practice", Begin, "wait 0.1");
		// Before the first reload finishes, the label reads "reloading  -  3".
		Assert.Contains(Host.Drawn, d => d.what == "reloading  -  3");
		Run("wait 2.1");
		var gui = Find<WeaponGUI>();
		Assert.Contains(Host.Drawn, d => d.what == "2");
		Assert.Equal(gui.Group.width, gui.tWidth);
		Run("touch 1 640 400", "wait 0.5", "lift 1", "wait 0.2");
		Assert.InRange(Weapon.Ammo, 1, 9);
		// The bar width is scaled by Ammo / 10; with 4 rounds it is 0.4 of the group width.
		Assert.Equal(gui.Group.width * Weapon.Ammo / 10, gui.tWidth, 3);
	}

	[Fact]
	public void ZombiesFaceWalkAttackAndDieOnce()
	{
		// Later makes the first spawner monster and attack come at once.
		Play("Practice", Later, Begin, "wait 0.1");
		var body = Player;
		var near = Spawn(0.9f);
		var far = Spawn(5);
		Run("wait 0.1");
		// A zombie right of the player flips to negative x scale and bites for 5 right away, then
		// 5 more within 1.1 s; one to the left keeps positive scale.
		Assert.True(near.transform.localScale.x < 0);
		Assert.Equal(95, body.health);
		Run("wait 1");
		Assert.Equal(90, body.health);
		Assert.True(Spawn(-5).transform.localScale.x > 0);
		// The far zombie walks from 5 to 3.9 in 1.1 s, that is 1 unit per second, hopping and
		// tilting as it goes.
		Assert.Equal(3.9, far.transform.position.x, 2);
		Assert.True(far.rigidbody.force.y > 0 && far.transform.rotation.z != 0);
		Assert.Equal(20, far.applyDamage(10));
		Assert.Single(Named("Text(Clone)"), t => t.GetComponent<TextMesh>().text == "10");
		far.applyDamage(20);
		far.applyDamage(20);
		var score = body.GetComponent<Score>();
		// Two more hits of 20 kill it; only one kill is counted and it shows the dead texture.
		Assert.Equal((1, 1), (score.ZombieKills, score.TotalKills));
		Assert.Same(far.deadTexture, far.renderer.material.mainTexture);
		Run("wait 3");
		Assert.False(far);
		// After the player dies, every zombie is gone within 6 s.
		body.takeDamage(1000);
		Run("wait 6");
		Assert.DoesNotContain(Host.Objects, o => o.GetComponent<Zombie>());
	}

	[Fact]
	public void TheSpiderQueenAttacksFromFartherAndShowsHealthOnItsBar()
	{
		Play("Practice", Later, Begin, "wait 0.1", "event Spiders");
		var queen = Named("Spider Queen").Single().GetComponent<Zombie>();
		// The queen at 2 reaches the player, while the zombie at -2 does no damage in 0.1 s, so
		// health drops only by attackDamage.
		queen.transform.position = new Vector3(2, 0, 0);
		Spawn(-2);
		Run("wait 0.1");
		Assert.Equal(100 - queen.attackDamage, Player.health);
		int numbers = Named("Text(Clone)").Length;
		// Damage to the queen shows on its health bar instead of as a floating number.
		queen.applyDamage(50);
		Assert.True(queen.healthBar.activeSelf);
		Assert.Equal(0.3f, queen.healthBar.transform.localScale.x, 3);
		Assert.Equal(numbers, Named("Text(Clone)").Length);
	}

	[Fact]
	public void ScoreCountsKillsAndCandiesByName()
	{
		Play("Practice");
		var score = Find<Score>();
		foreach (var monster in new[] { "Bat", "Zombie", "Spider", "Witch", "Ghost", "Zombie Hand", "Zombie Hand2", "Skeleton", "Spider Queen", "Dragon" })
			score.Kill(monster);
		var kills = new[] { score.dBatKills, score.dZombieKills, score.dSpiderKills, score.dWitchKills, score.dGhostKills, score.dHandsKills, score.dSkeletonKills, score.DisplayKills };
		// "Zombie Hand" and "Zombie Hand2" both count as hands, making "2"; all ten names add to
		// the total, and the Spider Queen is also counted on its own.
		Assert.Equal(new[] { "1", "1", "1", "1", "1", "2", "1", "10" }, kills.Select(t => t.text));
		Assert.Equal(1, score.SpiderQueenKills);
		foreach (var colour in new[] { "Red", "White", "Blue", "Green", "Orange", "Purple", "Yellow", "Black" })
			score.Collect(colour);
		var candies = new[] { score.dRedCandy, score.dWhiteCandy, score.dBlueCandy, score.dGreenCandy, score.dOrangeCandy, score.dPurpleCandy, score.dYellowCandy };
		// Black is collected too but has no display of its own among these seven.
		Assert.All(candies, t => Assert.Equal("1", t.text));
	}

	[Fact]
	public void ALootBoxGivesOneGunOnceAndFades()
	{
		Play("Practice", Begin, "wait 0.1");
		var weapon = Weapon;
		var box = Loot(z => z.lootBox);
		Run("wait 0.1");
		Assert.Same(box.GetComponent<LootBox>().Opened, box.renderer.material.mainTexture);
		// The box gives one of guns 1 to 5, never the AK47u at index 0, and shows its name in
		// lower case.
		int gun = weapon.gunList.FindIndex(g => g.GunTexture == weapon.mesh[0].renderer.material);
		Assert.InRange(gun, 1, 5);
		Assert.Equal(weapon.gunList[gun].GunName.ToLower(), Named("Text(Clone)").Single().GetComponent<TextMesh>().text);
		StepOffAndBack();
		// Stepping off and back must not open the box again or add another number.
		Assert.Single(Named("Text(Clone)"));
		Run("wait 3");
		Assert.False(box);
	}

	[Fact]
	public void AMedKitHealsOnceUpTo100()
	{
		Play("Practice", Begin, "wait 0.1");
		var body = Player;
		body.health = 50;
		var kit = Loot(z => z.medKit);
		Run("wait 0.1");
		// A med kit adds an amount between 10 and 34 to 50 health and shows that amount in green.
		Assert.InRange(body.health, 60, 84);
		var number = Named("Text(Clone)").Single().GetComponent<TextMesh>();
		Assert.Equal(((body.health - 50).ToString(), Color.green), (number.text, number.color));
		float healed = body.health;
		StepOffAndBack();
		Assert.Equal(healed, body.health);
		body.health = 95;
		Loot(z => z.medKit);
		Run("wait 0.1");
		// At 95 health a second kit stops at 100.
		Assert.Equal(100, body.health);
		Run("wait 3");
		Assert.False(kit);
	}

	[Fact]
	public void SpawnersSendAMonsterEveryFourSecondsOutsideEvents()
	{
		Play("Practice", Later, Begin, "wait 0.1");
		var names = new[] { "Zombie", "Witch", "Ghost", "Zombie Hand" };
		int Monsters() => Host.Objects.Count(o => names.Contains(o.name));
		// With Later, both first monsters arrive at once; the next pair comes between 3.9 and 4.2
		// s, and none come during the Ghosts event.
		Assert.Equal(2, Monsters());
		Run("wait 3.8");
		Assert.Equal(2, Monsters());
		Run("wait 0.3");
		Assert.Equal(4, Monsters());
		Run("event Ghosts", "wait 4.1");
		Assert.Equal(4, Monsters());
	}

	[Fact]
	public void EventsRaiseGravestonesCoffinsOrTheQueenAndEndEventClearsThem()
	{
		Play("Practice", "event Zombies");
		AssertThreeAtOneSide(Host.Objects.Where(o => o.GetComponent<Gravestones>()));
		Run("endevent", "wait 0.1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Event"));
		// After endevent no Event-tagged objects remain and the controller is not playing.
		Assert.False(Find<RandomEventController>().playing);
		Run("event Skeletons");
		AssertThreeAtOneSide(Named("Coffin(Clone)"));
		Run("endevent", "wait 0.1", "event Spiders");
		Assert.Equal(new Vector3(9, 10, 0), Named("Spider Queen").Single().transform.position);
		Run("endevent", "wait 0.1", "event Ghosts");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Event"));
		// Ghosts raises no Event-tagged objects, but the controller counts as playing.
		Assert.True(Find<RandomEventController>().playing);
	}

	static void AssertThreeAtOneSide(IEnumerable<GameObject> stones)
	{
		var at = stones.Select(o => o.transform.position).OrderBy(p => p.x).ToArray();
		Assert.All(at, p => Assert.Equal(-1, p.y));
		// The three objects sit at y -1 in one of two fixed x layouts.
		Assert.Contains(string.Join(" ", at.Select(p => p.x)), new[] { "-5 1 7", "-3 0 2" });
	}

	[Fact]
	public void GravestonesRiseThenSpawnTheirMonsterEveryFourToSevenSeconds()
	{
		Play("Practice", "event Zombies", "wait 10");
		// By 10 s the gravestones have risen to about y 1, yet no zombie comes before Begin.
		Assert.All(Host.Objects.Where(o => o.GetComponent<Gravestones>()), o => Assert.InRange(o.transform.position.y, 0.985f, 1));
		Assert.Empty(Named("Zombie"));
		Run(Begin, "wait 0.1");
		// Each of the three stones sends one zombie at once, then the next three come between 3.9
		// and 7.0 s.
		Assert.Equal(3, Named("Zombie").Length);
		Run("wait 3.8");
		Assert.Equal(3, Named("Zombie").Length);
		Run("wait 3.2");
		Assert.Equal(6, Named("Zombie").Length);
	}

	[Fact]
	public void TheSpiderQueenSpawnsASpiderEveryTwoSeconds()
	{
		Play("Practice", "event Spiders", Later);
		Assert.Empty(Named("Spider"));
		Run(Begin, "wait 0.1");
		// The first spider comes at once and a second after 2 s.
		Assert.Single(Named("Spider"));
		Run("wait 2");
		Assert.Equal(2, Named("Spider").Length);
	}

	[Fact]
	public void BatsComeEveryEightToFiftyNineSeconds()
	{
		Play("Practice", Later, Begin, "wait 0.1");
		Player.health = 1e6f;
		Assert.Single(Named("Bat"));
		// Only the first bat exists at 7.9 s; by 59.9 s another has come.
		Run("wait 7.8");
		Assert.Single(Named("Bat"));
		Run("wait 52");
		Assert.True(Named("Bat").Length > 1);
	}

	[Fact]
	public void FloatingNumbersRiseForTwoSeconds()
	{
		Play("Practice", Begin, "wait 0.1");
		Player.takeDamage(3);
		var number = Named("Text(Clone)").Single().transform;
		float y = number.position.y;
		Run("wait 1");
		// A floating number rises 1 unit in 1 s and is gone by 2.1 s.
		Assert.Equal(y + 1, number.position.y, 3);
		Run("wait 1.1");
		Assert.False(number);
	}

	[Fact]
	public void GunSoundsGoWhenTheirClipEnds()
	{
		Play("Practice", Begin, "wait 2.1", "touch 1 640 400", "wait 0.1", "lift 1");
		var sound = Named("AK47u Shot(Clone)").Single();
		Run("wait 0.2");
		// The shot sound object is still there 0.3 s after firing and gone by 0.5 s.
		Assert.True(sound);
		Run("wait 0.2");
		Assert.False(sound);
	}
}
