/*
 * Drives the menu bar's screens inside a Play session and asserts on the shown view text, the
 * scene mode and the shared DbsCommonData. Each test reaches stage select through ToStage or
 * StartWith, then Open taps a menu button and clears any help windows. A later ToStage or ToTitle
 * restarts the game on the same data folder, so values read after it are the saved ones.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A menu bar button, then that screen with its first help closed.
	static void Open(string button)
	{
		Game.Tap("MenuScene/" + button);
		// The loop below taps until MessageWindowFlg clears, so stacked help windows all close
		// before the test goes on.
		Game.Wait(2);
		while (Play.Scenes.MessageWindowFlg) Game.Tap("MessageWindow");
	}

	[Fact]
	public void UpRaisesAStatRedoTakesItBackAndOkKeepsIt()
	{
		using (Play play = new Play())
		{
			play.StartWith(d => d.StatusExp = d.LevelupData[2].Exp);
			Open("Status");
			Assert.Contains("LevelNo \"3\"", Game.Show("StatuViewScene"));
			Game.Tap("StatuViewScene/Status/Status2/UpButton");
			// One raise moves Status2 from 110 to 160 and the points from 10 to 9: 50 added for
			// one point.
			Assert.Contains("No \"160\"", Game.Show("StatuViewScene/Status/Status2"));
			Assert.Contains("ExpNo \"9\"", Game.Show("StatuViewScene"));
			Game.Wait(0.5f);
			Game.Tap("StatuViewScene/Status/ButtonNo");
			Game.Wait(0.5f);
			// ButtonNo undoes the pending raise, putting back both the 110 and the point.
			Assert.Contains("No \"110\"", Game.Show("StatuViewScene/Status/Status2"));
			Assert.Contains("ExpNo \"10\"", Game.Show("StatuViewScene"));
			Game.Tap("StatuViewScene/Status/Status2/UpButton");
			Game.Wait(0.5f);
			Game.Tap("StatuViewScene/Status/ButtonOk");
			Game.Wait(2);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_STAGE, Play.Scenes.NowScene);
			play.ToStage();
			// StatusLevel is read after a restart, so {0, 0, 1, 0} shows that only the raise kept
			// with ButtonOk, on the third stat, was saved.
			Assert.Equal(new[] { 0, 0, 1, 0 }, Play.Data.StatusLevel);
		}
	}

	[Fact]
	public void ACardWonInPlayIsSetInTheSameRunSavedAndShownOnTheStatusScreen()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Play.Data.QuestOpen[5] = 1;
			play.ToBattle("QuestButton(Clone)#1");					// quest 1-6: collection 0, which gives card 0
			Play.Enemy.thinking = false;
			Game.Wait(125);
			Game.Tap("GetCollectionScene");
			Game.Wait(3);
			Game.Tap("ResultScene");
			while (Play.Scenes.MessageWindowFlg) Game.Tap("MessageWindow");
			Game.Wait(1);
			Game.Tap("MenuScene/Return");
			Game.Wait(3);
			Open("Status");
			Game.Tap("StatusScene/Kill/Button0");
			Game.Wait(2);
			Game.Press("SpecialSetScene/KillSet/Hissatu/Button0");
			Game.Drag(-150, -250);							// released over slot 0
			Game.Tap("MenuScene/Return");
			Game.Wait(2);
			Assert.Contains("[status_hissatu_on1]", Game.Show("StatusScene/Kill/Button0"));
			play.ToStage();
			// 63 is the card number the special tests set with collection 0 owned; reading it
			// after the restart shows the slot was saved.
			Assert.Equal(63, Play.Data.KillCardSetNo[0]);
		}
	}

	[Fact]
	public void TheCollectionListsWhatIsOwnedAndATapShowsItsTextAndModel()
	{
		using (Play play = new Play())
		{
			play.StartWith(d => { d.GetColection[2] = 2; d.GetColection[5] = 1; d.GetColection[9] = 2; });
			Open("Collection");
			// A value of 1 gets no button while 2 does, and 60 is listed though the change sets
			// nothing for it.
			Assert.Equal(new[] { 2, 9, 60 }, UnityEngine.Object.FindObjectsOfType(typeof(DbsCollectionClick)).Cast<DbsCollectionClick>().Select(b => b.CollectionNo).OrderBy(n => n));
			Game.Tap("CollectionButton(Clone)#1");
			Game.Wait(1);
			Assert.Contains("number 10.", Game.Show("PanelCollection"));
			Assert.NotEqual("", Game.Show("Collection3D/zarbon_0(Clone)"));
		}
	}

	[Fact]
	public void APausedFrameLeavesTheSpunModelAsItWas()
	{
		using (Play play = new Play())
		{
			play.StartWith(d => d.GetColection[2] = 2);
			Open("Collection");
			Game.Tap("CollectionButton(Clone)#0");
			Game.Wait(1);
			Game.Drag(200, 0);
			string spun = Game.Show("Collection3D");
			Time.timeScale = 0;						// paused: frames with no time
			Game.Wait(0.1f);
			Time.timeScale = 1;
			Game.Wait(0.1f);
			Assert.Equal(spun, Game.Show("Collection3D"));
		}
	}

	[Fact]
	public void TheOptionSavesTheVolumesOnLeaving()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Open("BGM_SE");
			Assert.Contains("BgmScroll slider=0.50", Game.Show("OptionScene"));
			Game.Press("OptionScene/BgmScroll");
			Game.Drag(-150, 0);
			Assert.DoesNotContain("playing", Game.Show("DbsSoundManager"));
			Game.Tap("MenuScene/Return");
			Game.Wait(2);
			play.ToTitle();
			// Return saves the options, and the restart reads them back: a slider at zero gives
			// BgmVolMax 0 and OptionBgm false.
			Assert.Equal(0, Play.Data.BgmVolMax);
			Assert.False(Play.Data.OptionBgm);
		}
	}

	[Fact]
	public void NoSceneChangeWhileAPurchaseRuns()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Open("Shop");
			// The Play constructor set Billing to answer unpaid; with this purchase running,
			// releasing Return leaves the scene on SHOP.
			DbsStoreMng.GetInstance().BuyItem(2);
			Game.Release("MenuScene/Return");
			Game.Wait(2);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_SHOP, Play.Scenes.NowScene);
		}
	}
}
