/*
 * Checks the stage select buttons built from StageOpen and QuestOpen, the quest list a button
 * opens, and the ways on to battle and shop. ButtonOf returns the live DbsStageClick object for a
 * stage number, or null when none has it. Data is changed after ToTitle and before the start tap,
 * so stage select is built from it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageSelectTests
{
	static GameObject ButtonOf(int stage)
	{
		return Object.FindObjectsOfType(typeof(DbsStageClick)).Cast<DbsStageClick>().Where(b => b.StageNo == stage).Select(b => b.gameObject).FirstOrDefault();
	}

	[Fact]
	public void StageButtonsFollowStageOpenAndQuestOpen()
	{
		using (Play play = new Play())
		{
			play.ToTitle();
			DbsCommonData data = Play.Data;
			for (int i = 13; i < 46; i++) data.QuestOpen[i] = 2;	// every quest of stage 1 cleared
			data.QuestOpen[data.GetQuestListNo(2, 1)] = 1;			// stage 2 has one still to clear
			data.QuestOpen[data.GetQuestListNo(5, 0)] = 0;			// stage 5's first quest closed
			data.StageOpen[4] = 0;									// stage 4 not open
			Game.Tap("TitleScene/StartButton");
			Game.Wait(5);
			Game.Tap("GetSenzScene");
			Game.Wait(2);

			// With StageOpen[4] at 0, buttons exist only for stages 0 to 3.
			Assert.Equal(new[] { 0, 1, 2, 3 }, Object.FindObjectsOfType(typeof(DbsStageClick)).Cast<DbsStageClick>().Select(b => b.StageNo).OrderBy(n => n));
			Assert.True(ButtonOf(1).transform.FindChild("Clear").gameObject.active);
			Assert.False(ButtonOf(2).transform.FindChild("Clear").gameObject.active);
			Assert.False(ButtonOf(2).transform.FindChild("Lock").gameObject.active);
			// Stage 1, all cleared, shows Clear; stage 2, with one quest at 1, shows neither Clear
			// nor Lock; stage 3 shows Lock.
			Assert.True(ButtonOf(3).transform.FindChild("Lock").gameObject.active);
			Assert.Equal("hanyou_main_button1", ButtonOf(3).transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName);
			Assert.Equal(2, data.StageOpen[1]);
		}
	}

	[Fact]
	public void AQuestTapSetsUpThatQuestsBattle()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Game.Drag(-300, 0);
			Game.Wait(1);
			Game.Tap("StageButton(Clone)#1");
			Game.Wait(1);
			Assert.Contains("Label \"Quest 2-1\"", Game.Show("QuestScene"));
			Game.Tap("QuestButton(Clone)");
			Game.Wait(0.5f);
			Assert.Contains("Get ready for quest 2-1!", Game.Show("WindowLoad"));
			Game.Wait(3);
			// Quest 2-1 is entry 13 of the quest list and stage 1 counting from 0, matching the
			// range from 13 used above for stage 1.
			Assert.Equal(13, Play.Data.QuestDataNo);
			Assert.Equal(1, Play.Data.QuestData.Stage);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_BATTLE, Play.Scenes.NowScene);
		}
	}

	[Fact]
	public void ALongQuestListScrollsWithADragFromItsEnd()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			// Opening quests 1 to 7 makes the list long enough to scroll.
			for (int i = 1; i < 8; i++) Play.Data.QuestOpen[i] = 2;
			Game.Tap("StageButton(Clone)#0");
			Game.Wait(1);
			Assert.Equal(600, Game.Find("QuestButton(Clone)#0").transform.localPosition.y);
			Assert.Contains("scroll=1.00", Game.Show("QuestScene/Scroll Bar"));
			Game.Drag(0, -300);
			Game.Wait(2);
			Assert.Equal(125, Game.Find("QuestButton(Clone)#0").transform.localPosition.y);
			// A 300 drag down from the end moves the first button from y 600 to 125, 475 units,
			// and the bar from 1.00 to 0.00.
			Assert.Contains("scroll=0.00", Game.Show("QuestScene/Scroll Bar"));
		}
	}

	[Fact]
	public void ReturnClosesTheQuestListAndAStageForSaleLeadsToTheShop()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Game.Tap("StageButton(Clone)#0");
			Game.Wait(1);
			Assert.NotEqual("", Game.Show("QuestScene"));
			Game.Tap("MenuScene/Return");
			Assert.Equal("", Game.Show("QuestScene"));
			// Three ScrollRight taps bring StageButton#3 into reach; a stage for sale opens the
			// shop.
			for (int i = 0; i < 3; i++) { Game.Tap("ScrollRight"); Game.Wait(1); }
			Game.Tap("StageButton(Clone)#3");
			Game.Wait(2);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_SHOP, Play.Scenes.NowScene);
		}
	}
}
