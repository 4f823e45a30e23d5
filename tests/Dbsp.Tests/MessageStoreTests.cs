/*
 * Checks that message windows stack and close in order, and that shop purchases follow the Billing
 * answer set before the tap. The Play constructor answers unpaid, so only a test that calls
 * AnswerPaid(true) buys anything.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MessageStoreTests
{
	[Fact]
	public void AWindowOpenedBehindAnotherShowsWhenTheFirstIsTappedShut()
	{
		using (Play play = new Play())
		{
			play.ToTitle();
			Play.Window.InitScene(3, 23);
			// The second window waits behind the first: 23's text shows first, and 24's only after
			// a tap.
			Play.Window.InitScene(3, 24);
			Assert.True(Play.Scenes.MessageWindowFlg);
			Assert.Contains("Choose a stage, then a quest.", Game.Show("MessageWindow"));
			Game.Tap("MessageWindow");
			Assert.True(Play.Scenes.MessageWindowFlg);
			Assert.Contains("Buy new stages here.", Game.Show("MessageWindow"));
			Game.Tap("MessageWindow");
			Assert.False(Play.Scenes.MessageWindowFlg);
			Assert.Equal("", Game.Show("MessageWindow/Window"));

			// A download window is closed by the program, not by a tap.
			Play.Window.InitScene(8, 35);
			Game.Tap("MessageWindow");
			Assert.True(Play.Scenes.MessageWindowFlg);
			Play.Window.EndScene(1);
			Assert.False(Play.Scenes.MessageWindowFlg);
		}
	}

	static void OpenShop(Play play)
	{
		play.ToStage();
		Game.Tap("MenuScene/Shop");
		Game.Wait(2);
		while (Play.Scenes.MessageWindowFlg) Game.Tap("MessageWindow");
	}

	[Fact]
	public void AnUnpaidPurchaseCallsBackWithNothingBought()
	{
		using (Play play = new Play())
		{
			OpenShop(play);
			// The save bytes are taken before the tap so the unpaid answer can be shown to write
			// nothing.
			byte[] saved = File.ReadAllBytes(play.SaveFile);
			Game.Tap("ShopButton(Clone)");
			Assert.Contains("[quest__button_k]", Game.Show("ShopButton(Clone)"));
			Game.Wait(1);
			// Unpaid leaves StoreSelectNo at 9 or more, where a paid answer on the same button
			// sets 2.
			Assert.True(DbsStoreMng.GetInstance().StoreSelectNo >= 9);
			Assert.Contains("[shop_button_n]", Game.Show("ShopButton(Clone)"));
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_SHOP, Play.Scenes.NowScene);
			Assert.Equal(saved, File.ReadAllBytes(play.SaveFile));
			Assert.Equal(3, Play.Data.StageOpen[3]);
		}
	}

	[Fact]
	public void APaidPurchaseOfItemTwoOpensStageThreeForGood()
	{
		using (Play play = new Play())
		{
			OpenShop(play);
			Billing.AnswerPaid(true);
			Game.Tap("ShopButton(Clone)");
			Game.Wait(1);
			Assert.Equal(2, DbsStoreMng.GetInstance().StoreSelectNo);
			Assert.Equal(1, Play.Data.StageOpen[3]);
			play.ToTitle();
			// Read again after ToTitle restarts from the folder, so the opened stage was saved.
			Assert.Equal(1, Play.Data.StageOpen[3]);
		}
	}
}
