/*
 * Calls the game controller's private drawing and laying methods through Launch.Call, using the
 * live scene that a launch builds, and checks their output over many draws. Further tests set
 * scores on the manager, aim throws at chosen angles, watch the arrow dots and place viewport
 * corners. Each check reads game objects directly rather than console output.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameControllerScript;

// The rules the jobs rest on, through the game's own objects in the scene the start builds.
public class RuleTests
{
	/// <summary>
	/// Checks for any window of `times` consecutive entries that all equal type: {1,2,2,0} with
	/// type 2 and times 2 scans windows 0 to 2 and matches at window 1.
	/// </summary>
	static bool Repeats(int[] types, int type, int times) =>
		Enumerable.Range(0, types.Length - times + 1).Any(i => types.Skip(i).Take(times).All(t => t == type));

	[Fact]
	public void PlatformTypeTwoNeverFollowsItselfAndTheThirdSameEndTypeIsNudged()
	{
		var menu = Launch.Menu();
		int[] Draw(GameManager.GameLevel level)
		{
			menu.Manager.gameLevel = level;
			// 400 draws of the platform type at each level, giving enough samples for the repeat
			// rules to show.
			return Enumerable.Range(0, 400).Select(i => (int)Launch.Call(menu.Game, "SelectPlatformType")).ToArray();
		}
		var hard = Draw(GameManager.GameLevel.Hard);
		Assert.Contains(3, hard);
		// On Hard, type 2 never comes twice in a row and type 3 never three times in a row.
		Assert.False(Repeats(hard, 2, 2));
		Assert.False(Repeats(hard, 3, 3));
		var easy = Draw(GameManager.GameLevel.VeryEasy);
		// VeryEasy draws only types 0 and 1, and neither of them three times in a row.
		Assert.Equal(new[] { 0, 1 }, easy.Distinct().OrderBy(t => t));
		Assert.False(Repeats(easy, 0, 3));
		Assert.False(Repeats(easy, 1, 3));
	}

	[Fact]
	public void GapsAndHeightsFollowTheLevelAndTheDevice()
	{
		// size, level, smallest and largest gap, a short gap, and the least gap after a short one
		var cases = new[]
		{
			("1136x640", GameManager.GameLevel.VeryEasy, 7, 12, 11, 10),
			("1136x640", GameManager.GameLevel.Hard, 7, 14, 11, 13),
			("960x640", GameManager.GameLevel.Hard, 7, 14, 8, 13),
			("1024x768", GameManager.GameLevel.VeryEasy, 5, 9, 8, 9),
		};
		foreach (var (size, level, smallest, largest, shortGap, afterShort) in cases)
		{
			var launch = new Launch(size: size);
			launch.Do("frames 1");
			launch.Manager.gameLevel = level;
			var platform = Launch.Live<PlatformScript>().First().gameObject;
			// Re-lays one platform 300 times; each call positions it from where it was, so
			// consecutive x values give the gaps.
			var laid = Enumerable.Range(0, 300).Select(i =>
			{
				Launch.Call(launch.Game, "DefineHeightAndDistanceForPlatform", platform);
				return platform.transform.position;
			}).ToArray();
			// Gaps are rounded to whole units, so x 7.0 followed by 18.0 counts as 11.
			var gaps = laid.Skip(1).Select((p, i) => (int)Math.Round(p.x - laid[i].x)).ToArray();
			Assert.Equal(smallest, gaps.Min());
			Assert.Equal(largest, gaps.Max());
			// gaps.Skip(1) at index i is preceded by gaps[i], so every gap that follows a short
			// one must be at least afterShort: on 1136x640 VeryEasy, a gap of 10 or less is
			// followed by 10 or more.
			Assert.All(gaps.Skip(1).Where((g, i) => gaps[i] <= shortGap), g => Assert.True(g >= afterShort));
			// Heights come in six half-unit steps from 0 to 2.5.
			Assert.Equal(new[] { 0, 0.5f, 1, 1.5f, 2, 2.5f }, laid.Select(p => p.y).Distinct().OrderBy(y => y));
		}
	}

	[Fact]
	public void EachLevelDrawsItsOwnPatternSets()
	{
		var menu = Launch.Menu();
		var expected = new[] { new[] { 1 }, new[] { 1, 2 }, new[] { 1, 2, 3 }, new[] { 3, 4 }, new[] { 4, 5 } };
		for (int level = 0; level < 5; level++)
		{
			menu.Manager.gameLevel = (GameManager.GameLevel)level;
			// 200 pattern draws per level; level index 0 to 4 matches the rows of expected.
			var drawn = Enumerable.Range(0, 200).Select(i => (int)Launch.Call(menu.Game, "SelectPatternType")).Distinct().OrderBy(t => t);
			Assert.Equal(expected[level], drawn);
		}
	}

	[Fact]
	public void PatternsChainObstaclesRestartAfterGapsClampToTheLastPlaceRepeatASingleRowAndStopOnAnEmptyPool()
	{
		var menu = Launch.Menu();
		// A ceiling that carries no obstacle yet, so every obstacle found after a call was laid by
		// that call.
		var ceiling = Launch.Live<CeilingScript>().First(c => !Launch.Live<ObstacleScript>().Any(o => o.transform.parent.parent == c.transform));
		ObstacleScript[] LaySet(SetType[] set)
		{
			var before = Launch.Live<ObstacleScript>();
			Launch.Call(menu.Game, "SetObstaclePattern", ceiling.gameObject, set);
			return Launch.Live<ObstacleScript>().Except(before).ToArray();
		}
		// Two identical rows in one set, yet the counts below show only one row being laid.
		ObstacleScript[] Lay(params int[] row) => LaySet(new[] { new SetType { set = row }, new SetType { set = row } });
		// In row 1,2,0,3, id 2 chains onto id 1's end point under place 0, the 0 leaves a gap, and
		// id 3 starts afresh at place 3.
		var laid = Lay(1, 2, 0, 3);
		ObstacleScript one = laid.Single(o => o.id == 1), two = laid.Single(o => o.id == 2), three = laid.Single(o => o.id == 3);
		Assert.Equal(ceiling.obstaclePlace[0], one.transform.parent);
		Assert.Equal(ceiling.obstaclePlace[0].position, one.transform.position);
		Assert.Equal(ceiling.obstaclePlace[0], two.transform.parent);
		Assert.Equal(one.endPoint.transform.position, two.transform.position);
		Assert.Equal(ceiling.obstaclePlace[3].position, three.transform.position);

		// An obstacle at index 6 lands on place 4 instead.
		var clamped = Lay(0, 0, 0, 0, 0, 0, 4).Single();
		Assert.Equal(ceiling.obstaclePlace[4], clamped.transform.parent);
		Assert.Equal(ceiling.obstaclePlace[4].position, clamped.transform.position);

		var single = new[] { new SetType { set = new[] { 1 } } };
		Assert.Single(LaySet(single));
		Assert.Single(LaySet(single));

		var pool = menu.Game.obstacleSetArray[4].obstacleList;
		pool.Clear();
		// With the pool for id 5 emptied, the row lays nothing at all, not even the id 1 after it.
		Assert.Empty(Lay(5, 1));
	}

	[Fact]
	public void ScoresSetLevelMedalMessageColourAndCeilingSpeed()
	{
		var run = Launch.Running();
		var colours = Camera.main.GetComponent<CameraScript>();
		var manager = run.Manager;
		var steps = new[]
		{
			(3, GameManager.GameMedal.NoMedal, "NEED +7 FOR BRONZE", colours.color1, manager.ceilingMovementSpeedAtVeryEasyLevel),
			(4, GameManager.GameMedal.NoMedal, "NEED +6 FOR BRONZE", colours.color2, manager.ceilingMovementSpeedAtEasyLevel),
			(9, GameManager.GameMedal.NoMedal, "NEED +1 FOR BRONZE", colours.color2, manager.ceilingMovementSpeedAtEasyLevel),
			(10, GameManager.GameMedal.Bronze, "NEED +10 FOR SILVER", colours.color3, manager.ceilingMovementSpeedAtMediumLevel),
			(19, GameManager.GameMedal.Bronze, "NEED +1 FOR SILVER", colours.color3, manager.ceilingMovementSpeedAtMediumLevel),
			(20, GameManager.GameMedal.Silver, "NEED +10 FOR GOLD", colours.color4, manager.ceilingMovementSpeedAtHardLevel),
			(29, GameManager.GameMedal.Silver, "NEED +1 FOR GOLD", colours.color4, manager.ceilingMovementSpeedAtHardLevel),
			(30, GameManager.GameMedal.Gold, "", colours.color5, manager.ceilingMovementSpeedAtVeryHardLevel),
		};
		// Upper score bound of each level: score 4 finds index 1, score 30 finds index 4.
		var levels = new[] { 3, 9, 19, 29, int.MaxValue };
		foreach (var (score, medal, message, colour, speed) in steps)
		{
			// SetScore takes a change, not a total: going from 3 to 4 passes 1.
			manager.SetScore(score - manager.score);
			Assert.Equal((GameManager.GameLevel)Array.FindIndex(levels, top => score <= top), manager.gameLevel);
			Assert.Equal(medal, manager.gameMedal);
			Assert.Equal(message, run.UI.messageForMedal.text);
			// Only the medal object whose index equals the medal's value is shown.
			Assert.Equal(new[] { (int)medal }, Enumerable.Range(0, 4).Where(i => run.UI.medalArray[i].activeSelf));
			Assert.Equal(colour, Camera.main.backgroundColor);
			Assert.Equal(speed, manager.ceilingMovementSpeed);
		}
		run.Do("hit Player Plane");
		// A game over drops the ceiling speed to 0.01.
		Assert.Equal(0.01f, manager.ceilingMovementSpeed);
	}

	[Fact]
	public void OnlyAimsMoreThanThirtyDegreesUpThrow()
	{
		var run = Launch.Running();
		bool Throws(double degrees)
		{
			double radians = degrees * Math.PI / 180;
			// Drags 3 units down-left at the angle given, mirrored: 35 degrees gives roughly
			// (-2.46, -1.72) and so a throw up and to the right at 35 degrees.
			run.Aim(-(float)(3 * Math.Cos(radians)), -(float)(3 * Math.Sin(radians)));
			bool thrown = run.Velocity != Vector3.zero;
			// The landing zeroes the velocity before the next angle is tried.
			run.Do("hit Player PlatformUpperPart");
			return thrown;
		}
		Assert.False(Throws(-20));
		Assert.False(Throws(25));
		Assert.True(Throws(35));
		Assert.True(Throws(85));
		// 155 degrees points the throw back to the left, and it is refused.
		Assert.False(Throws(155));
	}

	[Fact]
	public void ArrowDotsAreCountedFromOneAndTheHighlightWalksThemInPairs()
	{
		var run = Launch.Running();
		var arrow = run.Game.arrowScript;
		var dots = arrow.arrowDotsMeshRenderArray;
		string at = run.At(-3, -3);
		run.Do("press " + at, "drag " + at);
		int[] Lit() => Enumerable.Range(0, dots.Length).Where(i => dots[i].material == arrow.arrowLineAnimationColor).ToArray();
		Assert.Empty(Lit());
		// Seven frames light dots 1 and 2, six more move the pair to 2 and 3, and 42 more bring it
		// round to 0 and 1.
		run.Do("frames 7");
		Assert.Equal(new[] { 1, 2 }, Lit());
		run.Do("frames 6");
		Assert.Equal(new[] { 2, 3 }, Lit());
		run.Do("frames 42");
		Assert.Equal(new[] { 0, 1 }, Lit());
		run.Do("release " + at);
		Assert.Empty(Lit());

		// The argument counts from one, so 3 keeps indices 0 and 1 and disables from index 2 on.
		arrow.DeactivateArrowDotsAfterMe(3);
		Assert.Equal(new[] { true, true, false }, dots.Take(3).Select(d => d.enabled));
		Assert.All(dots.Skip(2), d => Assert.False(d.enabled));
		arrow.ActivateArrowDotsAfterMe(1);
		// Here 2 means index 1, so that dot is the only one left disabled.
		arrow.ActivateDeactivateMe(2, false);
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, dots.Length).Where(i => !dots[i].enabled));
	}

	[Fact]
	public void TheViewportCameraCoversTheScreenBetweenItsCorners()
	{
		var launch = new Launch(size: "1000x800");
		launch.Do("frames 1");
		var viewport = Launch.Live<UIViewport>().Single();
		// The corners are placed at screen points (100, 600) and (500, 200) on a 1000x800 screen.
		viewport.topLeft.position = Camera.main.ScreenPointToRay(new Vector3(100, 600, 0)).origin;
		viewport.bottomRight.position = Camera.main.ScreenPointToRay(new Vector3(500, 200, 0)).origin;
		launch.Do("frames 1");
		var camera = viewport.GetComponent<Camera>();
		// 100/1000 = 0.1, 200/800 = 0.25, 400/1000 = 0.4, and 400/800 = 0.5.
		Assert.Equal(new[] { 0.1f, 0.25f, 0.4f, 0.5f }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }.Select(v => (float)Math.Round(v, 4)));
		Assert.Equal(0.5f, camera.orthographicSize, 4);
	}
}
