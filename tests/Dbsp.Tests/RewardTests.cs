/*
 * Wins battles and checks the reward screens after them: counted experience and the level-up, a
 * quest's collection, a radar ball, and the pick after seven balls. WinBattle hits the enemy
 * through Attacked each frame while the manager is in BATTLE, so waves fall by the game's own
 * damage path. Results are read from DbsCommonData, the scene mode and the [scene] lines Play
 * captures from the console.
 */
using System;
using UnityEngine;
using Xunit;

public class RewardTests
{
	static readonly float[] Here = { 35.0f, 139.0f };

	// Brings each wave down through the game's damage path until the battle is left.
	static void WinBattle()
	{
		// 3600 frames bound the loop so a battle that does not end cannot hang a test.
		for (int frame = 0; frame < 3600 && Play.Scenes.NowScene == DbsSceneMng.SCENE_MODE.SCENE_BATTLE; frame++)
		{
			// The null check comes first so Play.Manager is only read when BattleManager exists; a
			// downed enemy is not hit again.
			if (GameObject.Find("BattleManager") != null && Play.Manager.state == DbsBattleManager.MANAGER_STATE.BATTLE && !Play.Enemy.isDown())
				Play.Enemy.Attacked("kidan:kidans");
			Game.Step();
		}
	}

	[Fact]
	public void ASkipAddsTheRestAtOnceAndStillShowsTheLevelUp()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.ToBattle();
			WinBattle();
			while (Play.Data.AddStatusExp == 100) Game.Step();		// quest 1-1's first clear, counting up
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_RESULT, Play.Scenes.NowScene);
			// Between 1 and 49 the count toward the 100 earned has begun but not reached level 2's
			// mark of 50.
			Assert.InRange(Play.Data.StatusExp, 1, 49);
			Game.Tap("ResultScene");
			Assert.Contains("Congratulations!", Game.Show("MessageWindow"));
			Assert.Contains("LevelNo \"2\"", Game.Show("StatuViewScene"));
			Assert.Equal(50, Play.Data.StatusExp);					// level 2 at 50; the rest counts on
			Game.Tap("MessageWindow");
			Assert.Contains("You levelled up!", Game.Show("MessageWindow"));
		}
	}

	[Fact]
	public void AQuestsRewardCollectionIsShownBeforeTheResult()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Play.Data.QuestOpen[5] = 1;
			play.ToBattle("QuestButton(Clone)#1");					// quest 1-6, won when its time runs out
			Play.Enemy.thinking = false;
			Game.Wait(125);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTION, Play.Scenes.NowScene);
			Assert.Equal(100, Play.Data.AddStatusExp);
			Assert.Equal(1, Play.Data.QuestOpen[6]);
			Assert.Equal(0, Play.Data.SelectCollectionGet);
			// Running out the timer still wins: 100 exp, the next quest open at 1, and collection
			// 0 recorded as 2.
			Assert.Equal(2, Play.Data.GetColection[0]);
			Assert.NotEqual("", Game.Show("Collection3D/goku_0(Clone)"));
			Game.Tap("GetCollectionScene");
			Game.Wait(3);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_RESULT, Play.Scenes.NowScene);
			// The model shown on the collection screen is gone once the result is reached.
			Assert.Equal("", Game.Show("Collection3D"));
		}
	}

	// The radar used today finds the lowest ball not owned; a win on quest 2-1 takes it.
	[Theory]
	[InlineData(0, "DBDISCOVERY\n[scene] RESULT\n")]
	[InlineData(6, "DBDISCOVERY\n[scene] XENLON\n[scene] GETCOLLECTIONSELECT\n")]
	public void ABallFoundByTheRadarIsShownThenTheResultOrAtTheSeventhXenlon(int owned, string scenes)
	{
		using (Play play = new Play())
		{
			play.StartWith(d =>
			{
				d.DbGetMode = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
				for (int i = 0; i < owned; i++) d.DragonBall[i] = 1;
				d.GetColection[1] = 1;
			}, Here);
			Game.Drag(-300, 0);
			Game.Wait(1);
			play.ToBattle("QuestButton(Clone)", "StageButton(Clone)#1");
			WinBattle();
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_DBDISCOVERY, Play.Scenes.NowScene);
			Assert.Equal(120, Play.Data.AddStatusExp);
			Assert.Equal(1, Play.Data.QuestOpen[14]);
			// DragonBall[owned] is the lowest index the loop above left unset, so the found ball
			// takes it.
			Assert.Equal(1, Play.Data.DragonBall[owned]);
			Assert.Contains("[result_dorBall" + (owned + 1) + "]", Game.Show("DbDiscoveryScene/DB1"));
			Game.Wait(16);
			// Carriage returns are removed so the expected text, joined with \n, matches the
			// captured output.
			Assert.Contains("[scene] BATTLE\n[scene] " + scenes, play.Output.Replace("\r", ""));
		}
	}

	[Fact]
	public void TheRewardPickMarksTheChosenCollectionOwnedAndResetsTheBalls()
	{
		using (Play play = new Play())
		{
			play.ToTitle();
			// The balls are set after the title loads and before Start is tapped, so the run uses
			// them without a save.
			for (int i = 0; i < 7; i++) Play.Data.DragonBall[i] = 1;
			Play.Data.GetColection[1] = 1;
			Play.Data.GetColection[6] = 1;
			Game.Tap("TitleScene/StartButton");
			Game.Wait(5);
			Game.Tap("GetSenzScene");
			Game.Wait(10);											// stage select with seven balls: Xenlon, then the pick
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTIONSELECT, Play.Scenes.NowScene);
			Game.Tap("MessageWindow");
			Assert.Contains("Background [status_hissatu_kyara2]", Game.Show("PanelCollectionSelect"));
			Game.Tap("CollectionSelectButton(Clone)#1");
			Game.Wait(1);
			Assert.Contains("Background [status_hissatu_kyara1]", Game.Show("PanelCollectionSelect"));
			Assert.NotEqual("", Game.Show("Collection3D/dodoria(Clone)"));
			Game.Tap("GetCollectionSelectScene/Button");
			Game.Wait(3);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_STAGE, Play.Scenes.NowScene);
			// Picking the second button marks collection 6 as 2 and leaves collection 1 at 1.
			Assert.Equal(new byte[] { 1, 2 }, new[] { Play.Data.GetColection[1], Play.Data.GetColection[6] });
			Assert.Equal(1, Play.Data.KillCardGetFlg[0]);				// collection 6's card, settable at once
			Assert.Equal(new byte[7], Play.Data.DragonBall);
			// All seven balls are cleared and DragonBallAllGetCount counts the finished set.
			Assert.Equal(1, Play.Data.DragonBallAllGetCount);
		}
	}
}
