using Xunit;

public class MenuTests
{
	// A menu bar button, then that screen with its first help closed.
	static void Open(string button)
	{
		Game.Tap("MenuScene/" + button);
		Game.Wait(2);
		while (Play.Scenes.MessageWindowFlg) Game.Tap("MessageWindow");
	}

	[Fact]
	public void NoSceneChangeWhileAPurchaseRuns()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Open("Shop");
			DbsStoreMng.GetInstance().BuyItem(2);
			Game.Release("MenuScene/Return");
			Game.Wait(2);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_SHOP, Play.Scenes.NowScene);
		}
	}
}
