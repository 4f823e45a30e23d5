/*
 * Loses battles on purpose to check the senzu offered afterwards, whether used or bought through
 * Billing, and checks that the tutorial waits for its buttons. The using static Play directive
 * gives Player, Enemy, Data and the rest without the class name.
 */
using System.IO;
using Xunit;
using static Play;

// A lost battle's senzu, and the battle tutorial.
public class ContinueTests
{
	/// <summary>
	/// Hits the player with smash blows until isDown, then waits a second for the senzu window.
	/// </summary>
	static void Lose()
	{
		while (!Player.isDown()) Player.Attacked("smash:smash");
		Game.Wait(1);
	}

	[Fact]
	public void ASenzuBringsTheFightBackWithFullHpAndIsSpent()
	{
		using (Play play = new Play())
		{
			play.StartWith(d => d.SenzCount = 1);
			play.Fight();
			// Read after Fight, since the start may already have added the daily senzu.
			int senzu = Data.SenzCount;
			Lose();
			Enemy.thinking = true;				// the enemy thinks no more while the senzu is offered
			float thinktime = Enemy.ai.thinktime;
			Game.Wait(1);
			Assert.Equal(thinktime, Enemy.ai.thinktime);
			Game.Tap("SenzuUse/Yes");
			Game.Wait(1);
			Assert.Equal(Player.actordata.Hp, Hp(Player));
			Assert.Equal(senzu - 1, Data.SenzCount);
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Manager.state);
			Assert.Contains("Time \"179\"", Game.Show("BattleUi"));		// the timer starts again
			play.ToTitle();
			Assert.Equal(senzu - 1, Data.SenzCount);
		}
	}

	[Fact]
	public void AnUnpaidSenzuEndsTheBattleWithNothingBoughtAndAPaidOneIsUsed()
	{
		using (Play play = new Play())
		{
			play.StartWith(d => d.SenzCount = 0);
			play.Fight();
			// Set to 0 after the start so the loss offers SenzuBuy; with Billing left unpaid the
			// purchase gives nothing, and the battle ends at STAGE.
			Data.SenzCount = 0;
			Lose();
			Game.Tap("SenzuBuy/Buy");
			Game.Wait(8);
			Assert.Equal(0, Data.SenzCount);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_STAGE, Scenes.NowScene);

			Billing.AnswerPaid(true);			// paid, the senzu comes and is offered
			play.Fight();
			Lose();
			Game.Tap("SenzuBuy/Buy");
			Game.Wait(1);
			Game.Tap("SenzuUse/Yes");
			Game.Wait(1);
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Manager.state);
			Assert.Equal(0, Data.SenzCount);
		}
	}

	[Fact]
	public void TheTutorialGoesOnOnlyWhenItsButtonsArePressed()
	{
		using (Play play = new Play())
		{
			play.StartWith(d => d.QuestOpen[1] = 1);
			Game.Tap("StageButton(Clone)#0");
			Game.Wait(1);
			Game.Tap("QuestButton(Clone)#1");
			Game.Wait(6);
			Assert.Contains("TutorialPanel(Clone)", Game.Show("Tutorial"));
			Game.Tap("TutorialPanel(Clone)/Next");
			Game.Wait(3);
			Assert.Equal("Tutorial\n", Game.Show("Tutorial").Replace("\r", ""));
			// Next alone leaves the battle in PROLOGUE; only the Guard press moves it to BATTLE.
			Assert.Equal(DbsBattleManager.MANAGER_STATE.PROLOGUE, Manager.state);
			Game.Tap("Guard");
			Game.Wait(2);
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Manager.state);
		}
	}
}
