/*
 * Checks the rules under the jobs by setting static state directly, such as the level, the score
 * and membrane life points. The tests then call the save and highscore methods or play a few
 * frames, and read the results through the base class helpers. Several tests reload the game scene
 * to show which state a new game resets and which it keeps.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class Rules : Play
{
	[Fact]
	public void EachGameTakesItsLevelsSpeedAndSpawnIntervals()
	{
		// At 9 membranes: the speed, and the seconds to the first friend and to the first enemy. The games
		// follow each other at 9 membranes, as after a game lost without a build.
		var levels = new[]
		{
			(LevelEnum.EASY, 11.452f, 4.366f, 13.099f),
			(LevelEnum.STANDARD, 13.452f, 3.717f, 10.222f),
			(LevelEnum.HARD, 15.452f, 3.236f, 7.766f),
			(LevelEnum.XTREM, 17.452f, 2.865f, 5.730f),
			(LevelEnum.GODLIKE, 19.452f, 2.570f, 3.856f),
		};
		// The level is set before Game loads, so that game takes its speed and spawn times from
		// it. Spawns may come up to 30 ms late. Speeds rise by 2 a level; over 10 frames a
		// Standard friend covers 13.452 * 10 * Step.
		foreach (var (level, speed, friendTime, enemyTime) in levels)
		{
			MainScript.Level = level;
			Load("Game");
			float start = Time.time;
			GameObject friend = WaitFor("Friend(Clone)");
			Assert.InRange(Time.time - start, friendTime, friendTime + 0.03f);
			Vector3 from = friend.transform.position;
			Frames(10);
			Assert.Equal(speed * 10 * Commands.Step, Distance(from, friend.transform.position), 2);
			// The enemy's time is measured from the same start as the friend's.
			WaitFor("Ennemy(Clone)");
			Assert.InRange(Time.time - start, enemyTime, enemyTime + 0.03f);
		}
	}

	[Fact]
	public void TheScoreNeverGoesBelowZeroAndEachGameStartsAt100()
	{
		Tap(Start);
		// Setting 1 then -3 shows 0, so the score is clamped; a reload resets it to 100.
		Game.Score = 1;
		Game.Score = -3;
		Assert.Equal("Score\n0", Text("Score"));
		Load("Game");
		Assert.Equal("Score\n100", Text("Score"));
	}

	[Fact]
	public void SaveScoreKeepsOnlyAGreaterScoreAndUnlocksStandardHardXtremInTurn()
	{
		Tap(Start);
		bool newLevel, newHighscore;
		// Each pair is a level won and the name shown as unlocked. Saving the same score again
		// reports neither, since it is not greater and maxLevel has already risen.
		foreach (var (level, unlocked) in new[] { (LevelEnum.STANDARD, "HARD"), (LevelEnum.HARD, "XTREM"), (LevelEnum.XTREM, "GODLIKE") })
		{
			MainScript.Level = level;
			Transitions.SaveScore(out newLevel, out newHighscore);
			Assert.True(newLevel && newHighscore);
			Assert.EndsWith("\n" + unlocked, Text("NewLevelUnlocked"));
			Transitions.SaveScore(out newLevel, out newHighscore);
			Assert.False(newLevel || newHighscore);
		}
		Assert.Equal(3, PlayerPrefs.GetInt("maxLevel", 0));
		// A Godlike win raises maxLevel no further than 3.
		MainScript.Level = LevelEnum.GODLIKE;
		Transitions.SaveScore(out newLevel, out newHighscore);
		Assert.False(newLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("maxLevel", 0));
	}

	[Fact]
	public void EveryLevelsHighscoreIsReadUnderTheKeyItIsSavedUnder()
	{
		Tap(Start);
		foreach (LevelEnum level in new[] { LevelEnum.EASY, LevelEnum.STANDARD, LevelEnum.HARD, LevelEnum.XTREM, LevelEnum.GODLIKE })
		{
			MainScript.Level = level;
			// Each level saves 10 plus its enum value, so the value read back shows which key was
			// used.
			Game.Score = 10 + (int)level;
			bool newLevel, newHighscore;
			Transitions.SaveScore(out newLevel, out newHighscore);
			Assert.Equal(10 + (int)level, MainScript.GetHighscoreForLevel(level));
		}
	}

	[Fact]
	public void RepairHealsTheMostDamagedMembraneFirst()
	{
		Tap(Start);
		// Membrane 0 starts orange at 2 and membrane 21 red at 1. The first repair lifts 21 to 2;
		// with both at 2, membrane 0 is healed next, then 21.
		MembraneManager orange = GameObject.Find("0").GetComponent<MembraneManager>();
		MembraneManager red = GameObject.Find("21").GetComponent<MembraneManager>();
		orange.MembraneLifePoint = 2;
		red.MembraneLifePoint = 1;
		Tap(Medusa);
		Place("Friend", 0, 0);
		Assert.Equal(2, orange.MembraneLifePoint);
		Assert.Equal(2, red.MembraneLifePoint);
		Place("Friend", 0, 0);
		Assert.Equal(3, orange.MembraneLifePoint);
		Place("Friend", 0, 0);
		Assert.Equal(3, red.MembraneLifePoint);
	}

	[Fact]
	public void EachGameStartsInBuildModeWithNoFriendCounted()
	{
		Tap(Start);
		// Two friends are counted in build mode, then repair mode is on before the reload. A
		// friend after the reload starts EnergyBallFX1 without building, as a first friend in
		// build mode does.
		Place("Friend", 0, 0);
		Place("Friend", 0, 0);
		Tap(Medusa);
		Load("Game");
		Place("Friend", 0, 0);
		Assert.True(Plays("EnergyBallFX1"));
		Assert.Equal(9, Membranes());
	}
}
