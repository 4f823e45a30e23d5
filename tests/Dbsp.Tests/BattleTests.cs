/*
 * Plays quests from stage select to their end. Each test sets up a Play, then taps UI objects by
 * name and advances simulated seconds through Game. It reads the outcome from the scene manager,
 * the battle manager, Play.Data, the text Game.Show gives for an object and the log in
 * play.Output.
 */
using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void AQuestLeftAloneTimesOutBackToStageSelectWithNothingWon()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Game.Tap("StageButton(Clone)#0");
			Game.Wait(1);
			Game.Tap("QuestButton(Clone)");
			Game.Wait(0.5f);
			Assert.Contains("Get ready for quest 1-1!", Game.Show("WindowLoad"));
			Game.Wait(1);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_BATTLE, Play.Scenes.NowScene);
			string screen = Game.Show("BattleUi");
			Assert.Contains("PlayerHp slider=1.00", screen);
			Assert.Contains("EnemyHp slider=1.00", screen);
			Assert.Contains("Time \"180\"", screen);
			Game.Wait(4);
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Play.Manager.state);
			Play.Enemy.thinking = false;
			Assert.DoesNotContain("Time \"180\"", Game.Show("BattleUi"));

			// Waiting 180 seconds lets the 180-second timer run out; declining the offered senzu
			// then ends the quest.
			Game.Wait(180);
			Assert.Contains("Yes", Game.Show("SenzuUse"));		// the day's senzu is offered
			Game.Tap("SenzuUse/No");
			Game.Wait(5);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_STAGE, Play.Scenes.NowScene);
			// Carriage returns are stripped so the check holds with any line ending; STAGE right
			// after BATTLE means no result scene came between them.
			Assert.Contains("[scene] BATTLE\n[scene] STAGE\n", play.Output.Replace("\r", ""));
			Assert.Equal(0, Play.Data.battlestate);
			Assert.Equal(0, Play.Data.AddStatusExp);
			Assert.Equal(1, Play.Data.QuestOpen[0]);
			Assert.Equal(0, Play.Data.QuestOpen[1]);
			Assert.DoesNotContain("Exception", play.Output);
			Assert.DoesNotContain("Error", play.Output);
		}
	}

	[Fact]
	public void ASurvivalQuestLeftAloneIsWonWhenTheTimeRunsOut()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Play.Data.QuestOpen[8] = 1;
			play.ToBattle("QuestButton(Clone)#1");
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_BATTLE, Play.Scenes.NowScene);
			// QuestContents 2 is the quest kind under test; for it a timeout after 125 seconds
			// ends in RESULT with battlestate 1, unlike the quest 1-1 timeout above.
			Assert.Equal(2, Play.Data.QuestData.QuestContents);
			Play.Enemy.thinking = false;
			Game.Wait(125);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_RESULT, Play.Scenes.NowScene);
			Assert.Equal(1, Play.Data.battlestate);
			Assert.Equal(2, Play.Data.QuestOpen[8]);
		}
	}

	[Fact]
	public void BringingEveryWaveDownWinsTheQuest()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.ToBattle();
			Play.Enemy.thinking = false;
			Game.Wait(1);
			for (int wave = 0; wave < 2; wave++)
			{
				Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Play.Manager.state);
				while (!Play.Enemy.isDown()) Play.Enemy.Attacked("kidan:kidans");
				Assert.Contains("EnemyHp slider=0.00", Game.Show("BattleUi"));
				Game.Wait(3);
			}
			Game.Wait(6);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_RESULT, Play.Scenes.NowScene);
			Assert.Equal(1, Play.Data.battlestate);
			// The sum is 100 whichever of the two fields the result's count-up has reached.
			Assert.Equal(100, Play.Data.StatusExp + Play.Data.AddStatusExp);	// the result counts it up
			Assert.Equal(2, Play.Data.QuestOpen[0]);
			Assert.Equal(1, Play.Data.QuestOpen[1]);
			Assert.DoesNotContain("Exception", play.Output);
		}
	}
}
