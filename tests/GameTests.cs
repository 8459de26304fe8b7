/*
 * Plays the game through a text command host so xunit tests can check it from the outside. Each
 * test class derives from Play, whose constructor gives the test a fresh preferences file, resets
 * a static menu flag, captures console output and boots the host. A test sends commands such as
 * "click", "key", "wait" and "shoot" through Do, reads back only the console text that batch
 * produced, and inspects scene objects by name. The assembly attribute runs tests one at a time,
 * since the console writer, the environment variable and static engine state are shared by the
 * whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program from a first run (no saved progress) and plays it with typed commands.
public abstract class Play : IDisposable
{
	/// <summary>
	/// Collects every console write once SetOut runs; Do clears it before each batch.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// GetTempFileName creates a new empty file, and xunit builds a new instance per test, so each
	/// test begins with no saved progress.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	protected Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		// A static field keeps its value between tests in one process, so it is reset before each
		// boot.
		MainMenuPanel.playPressed = false;
		Console.SetOut(output);
		Host.Boot();
	}

	/// <summary>
	/// xunit calls Dispose after each test, removing that test's preferences file.
	/// </summary>
	public void Dispose() => File.Delete(prefs);

	/// <summary>
	/// Runs the lines in order and returns only what they wrote, e.g. Do("wait 7.1") yields the
	/// text logged during those 7.1 seconds.
	/// </summary>
	protected string Do(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (var line in lines) Host.Do(line);
		return output.ToString();
	}

	/// <summary>
	/// Stores 2 for the level key, the same value the unlock test uses, then reboots so the menu
	/// sees it. The first level's button is named "level1" in lower case; other levels use "Level"
	/// plus the number, e.g. n = 3 clicks "Level3".
	/// </summary>
	protected void Mission(int n)
	{
		PlayerPrefs.SetInt("Level" + n, 2);
		Host.Boot();
		Do("click Play", n == 1 ? "click level1" : "click Level" + n);
	}

	/// <summary>
	/// Returns null when no object has the name, so Showing and Health on a missing object throw.
	/// </summary>
	protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
	/// <summary>
	/// activeInHierarchy is false if the object or any parent is inactive.
	/// </summary>
	protected static bool Showing(string name) => Find(name).activeInHierarchy;
	protected static float Health => Find("health").GetComponent<Slider>().value;
}

public class MenuTests : Play
{
	[Fact]
	public void FirstStartLocksLevelsAndShowsTheSplashAfterSevenSeconds()
	{
		// Lock objects are checked with activeSelf, which ignores whether their parents are
		// active.
		Assert.True(Find("level2").activeSelf && Find("level15").activeSelf && Showing("addload_panel"));
		Assert.Contains("ad: showAdmobInterstitial", Do("wait 7.1"));
		Assert.False(Showing("addload_panel"));
	}

	[Fact]
	public void ButtonsAndEscapeMoveBetweenPanels()
	{
		Do("click Play");
		Assert.True(Showing("LevelPanel") && !Showing("MMPanel"));
		// Escape walks level panel, main menu, exit prompt, main menu; a 0.02 s wait follows each
		// press before the check.
		Do("key Escape", "wait 0.02");
		Assert.True(Showing("MMPanel") && !Showing("LevelPanel"));
		Do("key Escape", "wait 0.02");
		Assert.True(Showing("ExitPanel") && !Showing("MMPanel"));
		Do("key Escape", "wait 0.02");
		Assert.True(Showing("MMPanel") && !Showing("ExitPanel"));
		Do("key Escape", "wait 0.02", "click ExitNo");
		Assert.True(Showing("MMPanel") && !Showing("ExitPanel"));
		Do("click Play", "click click_on_levelsto_main");
		Assert.True(Showing("MMPanel") && !Showing("LevelPanel"));
		// Level2 is locked on a first run, so the host reports no such button and scene 0 stays
		// loaded.
		Assert.Contains("no button Level2 showing", Do("click Play", "click Level2"));
		Assert.Equal(0, Application.loadedLevel);
		Do("click Back");
		Assert.True(Showing("MMPanel") && !Showing("LevelPanel"));
		Assert.Contains("ad: ShowStartApp", Do("wait 0.4"));
		Do("key Escape", "wait 0.02", "click ExitYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SoundTogglesTheMusicAndLinksOpen()
	{
		Do("click click_on_soundon");
		// The sound-on button disables the music source and swaps itself for the sound-off button.
		Assert.False(Find("audio").GetComponent<AudioSource>().enabled);
		Assert.True(Showing("click_on_soundoff") && !Showing("click_on_soundon"));
		Do("click click_on_soundoff");
		Assert.True(Find("audio").GetComponent<AudioSource>().enabled);
		// Each link button writes the URL it opens to the console.
		var links = Do("click Rate", "click More", "click Share");
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.renvevex", links);
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=", links);
		Assert.Contains("open URL: mailto:?body=https://play.google.com/store/apps/details?id=com.renvevex", links);
	}

	[Fact]
	public void AnUnlockedLevelStartsItsMission()
	{
		PlayerPrefs.SetInt("Level3", 2);
		Host.Boot();
		Do("click Play");
		// The lower-case level3 object is the lock shown over a locked level; storing 2 hides it.
		Assert.False(Showing("level3"));
		// What the Level3 button calls; its scene loads at the frame's end.
		Find("MainMenuPanel").GetComponent<MainMenuPanel>().Level3();
		Assert.True(Showing("loading"));
		Assert.Contains("scene 3 loaded", Do("wait 0.02"));
		Assert.Equal(3, Application.loadedLevel);
	}
}

public class MissionTests : Play
{
	[Fact]
	public void MissionStartsCountingItsEnemiesAndPausesTime()
	{
		Mission(2);
		Assert.Equal("Mission 2", Find("level").GetComponent<Text>().text);
		Assert.Equal("Enemies : 3", Find("enemiesleft").GetComponent<Text>().text);
		// Five seconds pass while paused, yet health stays at 100 because the time scale is 0.
		Do("click ButtonGamePaused", "wait 5");
		Assert.True(Showing("PanelPause") && Showing("background_panel") && !Showing("PanelGamePlay") && !Showing("radar"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(100, Health);
		Do("click ButtonGameResume");
		Assert.True(Showing("PanelGamePlay") && Showing("radar") && !Showing("PanelPause"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ShootingEverySoldierCompletesTheMissionAndUnlocksTheNext()
	{
		Mission(1);
		Do("shoot soldier1");
		Assert.False(Find("soldier1"));
		Assert.True(Find("ragdoll"));
		// One soldier left after one shot means mission 1 starts with two.
		Assert.Equal("Enemies : 1", Find("enemiesleft").GetComponent<Text>().text);
		// The complete panel appears between 1.8 and 2.1 seconds after the last kill.
		Do("shoot soldier2", "wait 1.8");
		Assert.False(Showing("PanelComplete"));
		Assert.Contains("ad: ShowHeyzappUnityAdmob", Do("wait 0.3"));
		Assert.True(Showing("PanelComplete"));
		Assert.Equal(0, Time.timeScale);
		Do("click ButtonNext");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Do("click ButtonGamePaused", "click ButtonRestart");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		// Completing mission 1 hid the lock on level 2 but not the one on level 3.
		Do("click ButtonGamePaused", "click ButtonHome", "click Play");
		Assert.False(Showing("level2"));
		Assert.True(Showing("level3"));
	}

	[Fact]
	public void NextAfterTheLastMissionLoadsNothing()
	{
		Mission(15);
		// Mission 15's enemies are shot as soldier1 through soldier16.
		for (int k = 1; k <= 16; k++) Do("shoot soldier" + k);
		Do("wait 2.1", "click ButtonNext");
		Assert.Equal(15, Application.loadedLevel);
	}
}

public class CombatTests : Play
{
	[Fact]
	public void SoldiersTurnAndFireUntilCoverOrFailure()
	{
		Mission(1);
		var output = Do("wait 2.65");
		var soldier = Find("soldier1").transform;
		// A dot product above 0.99 means the soldier faces within about 8 degrees of the player;
		// one shot has taken health from 100 to 90.
		Assert.True(Vector3.Dot(soldier.forward, (Find("Player").transform.position - soldier.position).normalized) > 0.99f);
		Assert.Equal(90, Health);
		Assert.Contains("soldier1 plays ak_shot", output);
		Assert.True(Showing("blood_panel") && Find("muzzleflash"));
		Do("wait 0.5");
		Assert.False(Showing("blood_panel"));
		// Holding left for 0.6 s reaches cover, after which health holds steady for 5 s.
		Do("click left_enter", "wait 0.6", "click left_exit", "wait 3");
		var behindCover = Health;
		Do("wait 5");
		Assert.Equal(behindCover, Health);
		Assert.Contains("ad: ShowUnityAdmobStartApp", Do("click right_enter", "wait 0.6", "click right_exit", "wait 30"));
		Assert.True(Showing("PanelFailed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SniperHitsOnlyWhileItsRayMeetsThePlayer()
	{
		Mission(2);
		Do("wait 1");
		Assert.Equal(100, Health);
		Assert.False(Showing("flash") || Find("Blood").GetComponent<Image>().enabled);
		// Moving right for 1.5 s puts the player in the sniper's ray, lighting the flash and the
		// blood image.
		Do("click right_enter", "wait 1.5", "click right_exit", "wait 0.1");
		Assert.True(Showing("flash") && Find("Blood").GetComponent<Image>().enabled);
		var health = Health;
		Do("wait 0.1");
		// Each 0.1 s in the ray costs 5 health, and pausing stops it.
		Assert.Equal(health - 5, Health);
		Do("click ButtonGamePaused", "wait 1");
		Assert.Equal(health - 5, Health);
		var output = Do("click ButtonGameResume", "wait 2");
		Assert.True(Showing("PanelFailed"));
		// Hits go on after failure, but the failure line is printed exactly once.
		Assert.Single(output.Split('\n'), line => line == "my mission failed adds");
	}

	[Fact]
	public void WolfBitesEveryTwoAndAHalfSecondsWhileOnThePlayerAndDiesToTwentyBullets()
	{
		Mission(3);
		var wolf = Find("wolf").GetComponent<Animation>();
		// Waits in 0.02 s steps, at most 500 steps or 10 s, until the wolf's attack animation
		// plays.
		Action reach = () => { for (int i = 0; i < 500 && wolf.playing != "Attack2"; i++) Do("wait 0.02"); };
		reach();
		Do("wait 0.02");
		// Soldiers take 5 a shot, so what is left over 5 counts the wolf's bites of 2.
		Assert.Equal(3, Health % 5);
		Do("wait 2.5");
		// A second bite 2.5 s later: 98 becomes 96, and 96 % 5 is 1.
		Assert.Equal(1, Health % 5);
		// Away from the wolf the biting stops; it starts again when the wolf reaches the player.
		Do("click back_enter", "wait 0.5", "click back_exit");
		Assert.Equal("walk", wolf.playing);
		reach();
		Do("wait 2.3");
		// One more bite after reaching the player again: 94 % 5 is 4.
		Assert.Equal(4, Health % 5);
		// Nineteen shots leave the wolf attacking; the twentieth kills it and the bites stop.
		for (int i = 0; i < 19; i++) Do("shoot wolf");
		Assert.Equal("Attack2", wolf.playing);
		Do("shoot wolf");
		var bitten = Health % 5;
		Do("wait 2.1");
		Assert.Equal("Death", wolf.playing);
		Assert.Equal(bitten, Health % 5);
		Assert.True(Showing("PanelComplete"));
	}
}

public class PropTests : Play
{
	[Fact]
	public void ShotCrateBreaksIntoDebrisThatIsPushed()
	{
		Mission(1);
		Do("shoot crate");
		Assert.False(Find("crate"));
		Assert.True(Find("debris").GetComponent<Rigidbody>().velocity.magnitude > 0);
	}

	[Fact]
	public void ShotBarrelExplodesAndBreaksWhatIsNear()
	{
		Mission(1);
		var output = Do("shoot barrel", "wait 1");
		// The blast removes crate2 and lamp2 but spares crate and lamp, so lamp_broken comes from
		// lamp2.
		Assert.False(Find("barrel") || Find("crate2") || Find("lamp2"));
		Assert.True(Find("crate") && Find("lamp") && Find("lamp_broken"));
		// The sound is boom2 or boom3, with pitch between 0.9 and 1.
		Assert.Matches("explosion plays boom[23]", output);
		Assert.InRange(Find("explosion").GetComponent<AudioSource>().pitch, 0.9f, 1f);
		Assert.Contains("debris plays impact", output);
		// The explosion object is gone about 5.1 s after the shot.
		Do("wait 4.1");
		Assert.False(Find("explosion"));
	}

	[Fact]
	public void LampFlickersAndBreaksWhenShot()
	{
		Mission(1);
		var light = Find("lamp").GetComponent<Light>();
		// Fifty samples 0.1 s apart all lie in 0.5 to 2.5, and more than 40 differ, so the light
		// changes nearly every sample.
		var seen = Enumerable.Range(0, 50).Select(_ => { Do("wait 0.1"); return light.intensity; }).ToArray();
		Assert.All(seen, v => Assert.InRange(v, 0.5f, 2.5f));
		Assert.True(seen.Distinct().Count() > 40);
		Do("shoot lamp");
		Assert.False(Find("lamp"));
		Assert.True(Find("lamp_broken"));
	}

	[Fact]
	public void FlagAnimatesEveryTwoSeconds()
	{
		Mission(1);
		var flag = Find("flag").GetComponent<Animation>();
		Do("wait 2.1");
		// One play by 2.1 s and a second by 4.1 s.
		Assert.Equal(1, flag.plays);
		Do("wait 2");
		Assert.Equal(2, flag.plays);
	}

	[Fact]
	public void SpawnedEffectsSoundAndGoInTime()
	{
		Mission(1);
		Do("wait 2.65");
		var flash = Find("muzzleflash");
		Assert.True(flash);
		Do("wait 1.1");
		Assert.False(flash);
		Assert.Contains("ragdoll plays fall", Do("shoot soldier1"));
		var ragdoll = Find("ragdoll");
		Do("wait 4.8");
		// The ragdoll lasts between 4.8 and 5.1 seconds.
		Assert.True(ragdoll);
		Do("wait 0.3");
		Assert.False(ragdoll);
	}

	[Fact]
	public void MoveButtonsMoveThePlayerWhileHeld()
	{
		Mission(1);
		var player = Find("Player").transform;
		Do("click right_enter", "wait 1", "click right_exit", "wait 1");
		// Precision 2 compares after rounding to two decimals; the 1 s wait after release checks
		// that the player stops once the button is up.
		Assert.Equal(10, player.position.x, 2);
		Do("click back_enter", "wait 0.5", "click back_exit");
		Assert.Equal(-5, player.position.z, 2);
	}
}
