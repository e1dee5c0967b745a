/*
 * Plays the example host through Game.Command and checks the scenes, saved settings, time scale
 * and script state that follow. Each test begins with Game.Start or Play, which wipe the saved
 * settings and load the main menu. KillWave, CompleteLevel and LoseLevel drive a level with sent
 * messages and waits. Every wait is counted in frames of 1/32 s, whose game time timeScale scales.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene, Time, PlayerPrefs and Waypoints.inPlayerInRange are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job, played through the example's scenes and commands.</summary>
public class GameTests
{
	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Game.Command(line);
	}

	static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>A saved game in which Level is that high, then level button n.</summary>
	static void Play(int button, int level = 2)
	{
		// Level is set before Play's click because level selection reads it. Button n plays
		// Levelup n − 1, and from 2 up it opens at Level n + 1, so the default 2 opens button 1
		// only.
		Game.Start();
		PlayerPrefs.SetInt("Level", level);
		Run("click Play", "click " + button);
	}

	static void KillWave()
	{
		// 101 is needed because 100 damage leaves an enemy alive at 0 hp. Enemies share the names
		// Rifler and Terror, but each killed one leaves Find, so each send reaches the next living
		// one. FindObjectsOfType covers only the open wave.
		foreach (EnemyDie enemy in GameObject.FindObjectsOfType<EnemyDie>())
			Run("send " + enemy.name + " ApplyDamage 101");
	}

	static void CompleteLevel()
	{
		for (int wave = 0; wave < 3; wave++)
		{
			KillWave();
			// 4.1 s lets the next wave open, which takes between 3.9 and 4.1 s after the last
			// kill. After the third wave it also covers LevelUp, which opens within 0.3 s.
			Run("wait 4.1");
		}
	}

	static void LoseLevel()
	{
		// 201 takes the 200 health below zero, and GameOver opens a little over 1.9 s later,
		// inside the 2.2 s wait.
		Run("send GameManager CalculatePlayerHealth 201", "wait 2.2");
	}

	[Fact]
	public void MainMenuPlaysOpensTheStoreAndQuitsOnEscapeThereOnly()
	{
		Game.Start();
		Run("click Rate");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.shooter.game", Application.openedURL);
		Run("click More");
		Assert.Equal("https://play.google.com/store/apps/developer?id=ExampleStudio", Application.openedURL);
		Run("click Play");
		Assert.Equal(1, Application.loadedLevel);
		Run("click 1", "key escape");
		// Escape in the Game scene doesn't quit; only the main menu below quits on it.
		Assert.False(Application.quitRequested);
		Run("click Pause", "click Main", "key escape");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void SettingsAreSavedAndGateMusicAndButtonSounds()
	{
		Game.Start();
		Run("click Rate");
		// A fresh install reads sound as 0, so a click plays no button sound until the sound
		// toggle is turned on.
		Assert.False(Get<AudioSource>("btnSound").isPlaying);
		Run("toggle sound", "toggle music", "click Rate");
		Assert.True(Get<AudioSource>("btnSound").isPlaying);
		Run("click Play");
		Assert.True(Get<AudioSource>("Musix").isPlaying);
		Run("click back");
		// Back on the main menu, the toggles show the saved settings again.
		Assert.True(Get<Toggle>("music").isOn);
		Assert.True(Get<Toggle>("sound").isOn);
		Run("toggle music", "click Play");
		Assert.False(Get<AudioSource>("Musix").isPlaying);
	}

	[Fact]
	public void AFreshInstallOpensOnlyTheFirstLevel()
	{
		Game.Start();
		// A saved Levelup of 5 counts for nothing: at Level 0 button 2 stays locked, and button 1
		// sets Levelup to 0.
		PlayerPrefs.SetInt("Levelup", 5);
		Run("click Play", "click 2");
		Assert.Equal(1, Application.loadedLevel);
		foreach (string locked in new[] { "2", "3", "4", "5", "6" })
			Assert.False(Get<Button>(locked).interactable);
		Run("click back");
		Assert.Equal(0, Application.loadedLevel);
		Run("click Play", "click 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Levelup"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Shown("Level0"));
	}

	[Fact]
	public void ALevelPlacesThePlayerAndFillsTheBarsThenStartsAfterItsIntro()
	{
		Play(3, 4);
		GameManagerS game = Get<GameManagerS>("GameManager");
		Assert.True(Shown("Level2"));
		Assert.False(Shown("Level0"));
		Assert.Equal(game.PlayerPoints[2].transform.position, game.player.transform.position);
		// EnemyHealth starts at the level's enemy total: Levelup 2 has waves of 5, 5 and 5, giving
		// 15.
		Assert.Equal(15f, game.EnemyHealth.value);
		Assert.Equal(15f, game.EnemyHealth.maxValue);
		Assert.Equal(200f, game.PlayerHealth.value);
		Assert.False(Waypoints.inPlayerInRange);
		// By 6.1 s the intro has ended: the player, joystick and shoot button show and the shared
		// inPlayerInRange flag is set.
		Run("wait 6.1");
		Assert.True(Shown("Player") && Shown("JoyStick") && Shown("ShootButton"));
		Assert.True(Waypoints.inPlayerInRange);
	}

	[Fact]
	public void ChangeLevelSwapsTheLevelObjectAndPlacesThePlayerAgain()
	{
		Play(2, 3);
		GameManagerS game = Get<GameManagerS>("GameManager");
		PlayerPrefs.SetInt("Levelup", 2);
		Run("send GameStart ChangeLevel 2");
		Assert.False(Shown("Level1"));
		Assert.True(Shown("Level2"));
		Assert.Equal(game.PlayerPoints[2].transform.position, game.player.transform.position);
		Assert.Equal(15f, game.EnemyHealth.maxValue);
	}

	[Fact]
	public void AShotEnemyDiesBelowZeroAndLeavesItsBody()
	{
		Play(1);
		Run("wait 15.1");
		EnemyDie terror = Get<EnemyDie>("Terror");
		Run("send Terror ApplyDamage 40", "send Terror ApplyDamage 60");
		// Two hits of 40 and 60 leave Enemy_hp at exactly 0 with the enemy still alive. Only the
		// next hit, below zero, destroys it.
		Assert.Equal(0, terror.Enemy_hp);
		Assert.True(terror);
		Vector3 at = terror.transform.position;
		Run("send Terror ApplyDamage 1");
		Assert.False(terror);
		Assert.Equal(at, GameObject.Find("EnemyDead(Clone)").transform.position);
		// Levelup 0 starts at 3 + 3 + 3 = 9 enemies, so one kill leaves 8.
		Assert.Equal(8f, Get<Slider>("EnemyHealth").value);
		EnemyHealthPower bar = Get<EnemyHealthPower>("HealthBar");
		Run("send HealthBar DecreaseValue");
		Assert.Equal(0.77f, bar.transform.localScale.x, 4);
	}

	[Fact]
	public void KillTotalsAdvanceTheWavesAndCompleteTheLevel()
	{
		Play(1);
		KillWave();
		Assert.False(Shown("Wave1"));
		Run("wait 3.9");
		Assert.False(Shown("Wave2"));
		Run("wait 0.2");
		Assert.True(Shown("Wave2"));
		KillWave();
		Run("wait 4.1");
		Assert.True(Shown("Wave3"));
		KillWave();
		Assert.False(Shown("LevelUp"));
		Run("wait 0.3");
		Assert.True(Shown("LevelUp"));
		// An open LevelUp menu freezes game time.
		Assert.Equal(0f, Time.timeScale);
		// Completing a level sets Level to Levelup + 3, here 0 + 3.
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void HealthBelowZeroOpensGameOverOnce()
	{
		Play(1);
		Run("send GameManager CalculatePlayerHealth 60");
		Assert.Equal(140f, Get<Slider>("PlayerHealth").value);
		Run("send GameManager CalculatePlayerHealth 140", "wait 2.2");
		Assert.False(Shown("GameOver"));
		// Health at exactly 0 opened nothing. One more point takes it below zero, and GameOver
		// then opens between 1.9 and 2.2 s later.
		Run("send GameManager CalculatePlayerHealth 1", "wait 1.9");
		Assert.False(Shown("GameOver"));
		Run("wait 0.3");
		Assert.True(Shown("GameOver"));
		Assert.Equal(0f, Time.timeScale);
		// After UnLoadMenu 2 closes GameOver, more damage doesn't open it again.
		Run("send GameManager CalculatePlayerHealth 60", "send GameManager UnLoadMenu 2", "wait 2.5");
		Assert.False(Shown("GameOver"));
	}

	[Fact]
	public void PauseMenuFreezesResumesRetriesAndLeaves()
	{
		Play(1);
		Run("click Pause");
		Assert.True(Shown("PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		Run("click Resume");
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		Run("send Rifler ApplyDamage 101", "click Pause", "click Retry");
		// Retry rebuilds the level, so the killed Rifler is back, and timeScale, 0 under the pause
		// menu, is 1 again.
		Assert.True(Shown("Rifler"));
		Assert.Equal(1f, Time.timeScale);
		Run("click Pause", "click Main");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void GameOverAndLevelUpMenusRetryLeaveAndGoOn()
	{
		Play(1);
		LoseLevel();
		Run("click Retry");
		Assert.Equal(200f, Get<Slider>("PlayerHealth").value);
		Assert.Equal(1f, Time.timeScale);
		LoseLevel();
		Run("click Main");
		Assert.Equal(0, Application.loadedLevel);
		Run("click Play", "click 1");
		CompleteLevel();
		Run("click Retrys");
		Assert.True(Shown("Wave1"));
		Assert.False(Shown("LevelUp"));
		CompleteLevel();
		Run("click Main");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EachLevelEndsAtItsKillTotalAndNextAfterTheLastGoesToTheMainMenu()
	{
		Play(1);
		for (int levelup = 0; levelup < 6; levelup++)
		{
			Assert.True(Shown("Level" + levelup));
			CompleteLevel();
			Assert.True(Shown("LevelUp"));
			Assert.Equal(levelup + 3, PlayerPrefs.GetInt("Level"));
			Run("click Next");
		}
		// Next after the sixth level, Levelup 5, returns to the main menu.
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void HudButtonsHideAndShowTheJoyStick()
	{
		Play(1);
		Run("send HUD hide_hund");
		Assert.False(Shown("JoyStick"));
		Run("send HUD show_hud");
		Assert.True(Shown("JoyStick"));
	}

	[Fact]
	public void WaypointsEnemyPatrolsThenRunsFiresChecksAndFiresAgain()
	{
		Play(1);
		Run("wait 0.1");
		Waypoints rifler = Get<Waypoints>("Rifler");
		Assert.Equal("Idle", rifler.animation.playing);
		Assert.Same(rifler.Points[1], rifler.currentPoint);
		Run("wait 3.6");
		Assert.Same(rifler.Points[0], rifler.currentPoint);
		Assert.False(Waypoints.inPlayerInRange);
		Run("wait 0.5");
		Assert.Equal("Shot_Rifle", rifler.animation.playing);
		Assert.True(rifler.Firing.activeSelf);
		Assert.Same(rifler.ShootingPoints[1], rifler.currentPoint);
		Run("wait 8");
		Assert.Equal("Check", rifler.animation.playing);
		Assert.False(rifler.Firing.activeSelf);
		// While checking, the capsule is 1 high instead of the 2.45 the host built.
		Assert.Equal(1f, rifler.GetComponent<CapsuleCollider>().height);
		Run("wait 2");
		Assert.Equal("Shot_Rifle", rifler.animation.playing);
		Assert.True(rifler.Firing.activeSelf);
		Vector3 at = rifler.transform.position, player = GameObject.FindWithTag("Player").transform.position;
		// One unit along forward brings the enemy more than 0.9 closer to the player, so it faces
		// nearly straight at the player.
		Assert.True(Vector3.Distance(at + rifler.transform.forward, player) < Vector3.Distance(at, player) - 0.9f);
		Run("wait 4");
		Assert.Equal("Run", rifler.animation.playing);
		Run("wait 1.5");
		Assert.Same(rifler.ShootingPoints[0], rifler.currentPoint);
		Assert.True(Vector3.Distance(rifler.transform.position, rifler.ShootingPoints[1].transform.position) < 1f);
	}

	[Fact]
	public void WaypointsEnEnemyPatrolsThenFiresFromItsShootingPoints()
	{
		Play(1);
		// The first WaypointsEn found is the last enemy of Level0's Wave1, the only open wave.
		WaypointsEn terror = GameObject.FindObjectsOfType<WaypointsEn>()[0];
		Run("wait 3");
		Assert.Same(terror.Points[1], terror.currentPoint);
		Assert.Equal("Walk_Rifle", terror.animation.playing);
		Assert.False(terror.inPlayerInRange);
		Run("wait 4");
		Assert.Same(terror.ShootingPoints[0], terror.currentPoint);
		Assert.Equal("Shot_Rifle", terror.animation.playing);
		Assert.True(terror.Firing.activeSelf);
		Run("wait 10");
		Assert.Same(terror.ShootingPoints[1], terror.currentPoint);
		Assert.Equal("Shot_Rifle", terror.animation.playing);
		Assert.True(Vector3.Distance(terror.transform.position, terror.ShootingPoints[1].transform.position) <= 1f);
	}

	[Fact]
	public void PlayerCarDrivesItsPointsAndFlagsTheLast()
	{
		Play(1);
		WaypointsCar car = Get<WaypointsCar>("PlayerCar");
		Run("wait 3");
		Assert.Same(car.Points[1], car.currentPoint);
		Run("wait 2.5");
		Assert.Same(car.Points[2], car.currentPoint);
		Assert.False(car.inPlayerInRange);
		Run("wait 2.5");
		Assert.True(car.inPlayerInRange);
	}

	[Fact]
	public void ReplayingAnOlderLevelUnlocksNothing()
	{
		Play(1, 4);
		CompleteLevel();
		Assert.True(Shown("LevelUp"));
		// Completing Levelup 0 would make Level 3, but Level stays at 4, so Level only rises.
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void ButtonsFollowTheOpenMenu()
	{
		Play(1);
		LoseLevel();
		Run("click Pause");
		// With GameOver open, clicking Pause leaves PauseMenu closed; the same holds with LevelUp
		// open below.
		Assert.False(Shown("PauseMenu"));
		Run("click Retry");
		CompleteLevel();
		Run("click Pause");
		Assert.False(Shown("PauseMenu"));
		Assert.True(Shown("LevelUp"));
	}
}
