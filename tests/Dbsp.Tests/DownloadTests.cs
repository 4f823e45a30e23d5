/*
 * Checks the bundle download started from the title: the dbspAsset.dat state it writes, message 36
 * when the server lacks a bundle, the daily senzu, and battles whose bundles cannot be fetched.
 * CopyServer gives a test its own server folder, reached by a file URL.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DownloadTests
{
	[Fact]
	public void StartDownloadsTheBundlesRecordsThemAndGoesOn()
	{
		using (Play play = new Play())
		{
			play.ToTitle();
			Game.Tap("TitleScene/StartButton");
			Game.Wait(5);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_GETSENZ, Play.Scenes.NowScene);
			// BinaryReader reads back in written order: the fixed tag string, a URL ending in
			// saibamen.unity3d, the byte 1 and a true flag, with each string length-prefixed.
			using (BinaryReader state = new BinaryReader(File.OpenRead(Path.Combine(play.Folder, "dbspAsset.dat"))))
			{
				Assert.Equal("DbSP_100228", state.ReadString());
				Assert.EndsWith("/Android/saibamen.unity3d", state.ReadString());
				Assert.Equal(1, state.ReadByte());
				Assert.True(state.ReadBoolean());
			}
		}
	}

	[Fact]
	public void AServerFaultShowsMessage36AndKeepsTheTitle()
	{
		using (Play play = new Play())
		{
			string server = CopyServer(play);
			File.Delete(Path.Combine(server, "Android", "dodoria.unity3d"));
			play.ToTitle(new Uri(server).AbsoluteUri);
			Game.Tap("TitleScene/StartButton");
			Game.Wait(5);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_TITLE, Play.Scenes.NowScene);
			Assert.Equal(36, Play.Window.MessageNo);
			Assert.Contains("ERROR_NO=S2", Game.Show("MessageWindow"));
			// Five bytes are one string as BinaryWriter writes it: the length prefix 4 followed by
			// four dashes.
			Assert.Equal(new byte[] { 4, (byte)'-', (byte)'-', (byte)'-', (byte)'-' }, File.ReadAllBytes(Path.Combine(play.Folder, "dbspAsset.dat")));

			// With no asset map at all, start may be pressed again once the message is closed.
			Game.Tap("MessageWindow");
			// With the top URL pointing nowhere, a second start keeps the title and opens a
			// message window, but one without ERROR_NO.
			DbsFileLoadMng.GetInstance().url_Top = "file:///nowhere/";
			Game.Tap("TitleScene/StartButton");
			Game.Wait(2);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_TITLE, Play.Scenes.NowScene);
			Assert.True(Play.Scenes.MessageWindowFlg);
			Assert.DoesNotContain("ERROR_NO", Game.Show("MessageWindow"));
		}
	}

	[Fact]
	public void TheDailySenzuIsGivenOnceADay()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			Assert.Equal(1, Play.Data.SenzCount);
			play.ToStage();
			Assert.Equal(1, Play.Data.SenzCount);
			// Split gives one part more than there are matches, so 2 parts means GETSENZ showed
			// once over two starts. After SenzGetMode is lowered and saved, 3 parts means a second
			// grant.
			Assert.Equal(2, play.Output.Split("[scene] GETSENZ").Length);
			Play.Data.SenzGetMode -= 1;
			Play.Data.Save();
			play.ToStage();
			Assert.Equal(2, Play.Data.SenzCount);
			Assert.Equal(3, play.Output.Split("[scene] GETSENZ").Length);
		}
	}

	[Fact]
	public void BundlesMissingAtBattleLoadingShowTheirMessagesAndTheBattleRunsAndEnds()
	{
		using (Play play = new Play())
		{
			string server = CopyServer(play);
			play.ToStage(null, new Uri(server).AbsoluteUri);
			foreach (string bundle in new[] { "Loading_ch_Saibamen", "goku_0", "kouya_ground" })
				File.Delete(Path.Combine(server, "Android", bundle + ".unity3d"));
			// The cache folder goes too, so the removed bundles cannot come from the cache either.
			Directory.Delete(Path.Combine(play.Folder, "Cache"), true);
			play.ToBattle();
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_BATTLE, Play.Scenes.NowScene);
			Assert.Contains("PlayerHp slider=", Game.Show("BattleUi"));
			Assert.Equal(36, Play.Window.MessageNo);
			Game.Tap("MessageWindow");
			// Each missing bundle gets its own message, 36 first and then 37 after a tap; taps go
			// on until the window closes.
			Assert.Equal(37, Play.Window.MessageNo);
			while (Play.Scenes.MessageWindowFlg) Game.Tap("MessageWindow");

			Play.Enemy.thinking = false;
			Game.Wait(180);
			Game.Tap("SenzuUse/No");
			Game.Wait(5);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_STAGE, Play.Scenes.NowScene);
			Assert.DoesNotContain("Exception", play.Output);
		}
	}

	// A copy of the asset server, whose files a test may take away.
	static string CopyServer(Play play)
	{
		string from = Path.Combine(new Uri(new Settings().Server).LocalPath, "Android");
		string to = Path.Combine(play.Folder, "server", "Android");
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		// Returns the parent of the Android folder, so callers add Android themselves or turn it
		// into a file URL.
		return Path.GetDirectoryName(to);
	}
}
