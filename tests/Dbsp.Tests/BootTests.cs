/*
 * Starts the game from the files in play.Folder and checks the boot. It covers the logo scenes in
 * order, the tables loaded and the save and asset-state files written, a save that survives a
 * restart, and files that are altered or cut short.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootsThroughTheLogosToTheTitleWithTheTablesLoaded()
	{
		using (Play play = new Play())
		{
			play.ToTitle();
			Assert.Contains("[scene] GARRIREX\n[scene] JALRIVIA\n[scene] EVLAVAN\n[scene] TITLE\n", play.Output.Replace("\r", ""));
			Assert.DoesNotContain("Error", play.Output);
			Assert.DoesNotContain("Exception", play.Output);
			Assert.Equal("Quest 1-1", Play.Data.QuestName[0]);
			Assert.Equal(1, Play.Data.QuestOpen[13]);
			Assert.True(File.Exists(play.SaveFile));
			Assert.True(File.Exists(Path.Combine(play.Folder, "dbspAsset.dat")));
		}
	}

	[Fact]
	public void TheSaveRoundTripsAndAChangedByteResetsProgress()
	{
		using (Play play = new Play())
		{
			play.ToTitle();
			Play.Data.SenzCount = 7;
			Play.Data.StageOpen[3] = 1;
			Play.Data.QuestOpen[20] = 2;
			Play.Data.Save();
			// ToTitle starts over from the files, as the reset after the byte change below shows,
			// so these values come back from disk.
			play.ToTitle();
			Assert.Equal(7, Play.Data.SenzCount);
			Assert.Equal(1, Play.Data.StageOpen[3]);
			Assert.Equal(2, Play.Data.QuestOpen[20]);

			byte[] file = File.ReadAllBytes(play.SaveFile);
			file[40 + 20] = 1;
			File.WriteAllBytes(play.SaveFile, file);
			// After one byte changes, progress is reset: SenzCount 0, QuestOpen[20] 0, and
			// StageOpen[3] 3 instead of the 1 saved.
			play.ToTitle();
			Assert.Equal(0, Play.Data.SenzCount);
			Assert.Equal(3, Play.Data.StageOpen[3]);
			Assert.Equal(0, Play.Data.QuestOpen[20]);
		}
	}

	[Fact]
	public void ASaveOrAssetStateCutShortStartsWithDefaultsAndReachesTheTitle()
	{
		using (Play play = new Play())
		{
			play.ToTitle();
			Play.Data.QuestOpen[20] = 2;
			Play.Data.Save();
			foreach (string file in new[] { play.SaveFile, Path.Combine(play.Folder, "dbspAsset.dat") })
				foreach (int length in new[] { 100, 0 })
				{
					// OpenWrite does not truncate, so SetLength cuts each file first to 100 bytes
					// and then to none, and each cut is followed by a fresh start.
					using (FileStream cut = File.OpenWrite(file)) cut.SetLength(length);
					play.ToTitle();
					Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_TITLE, Play.Scenes.NowScene);
					Assert.Equal(0, Play.Data.QuestOpen[20]);
				}
			Assert.DoesNotContain("Exception", play.Output);
		}
	}

	[Fact]
	public void ALogoTapSkipsOnlyAfterItsDelay()
	{
		using (Play play = new Play())
		{
			play.Start();
			// A tap after one second leaves the next scene at GARRIREX; after two seconds a tap
			// moves it on to JALRIVIA.
			Game.Wait(1);
			Game.Tap("GarrirexScene");
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_GARRIREX, Play.Scenes.NextScene);
			Game.Wait(1);
			Game.Tap("GarrirexScene");
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_JALRIVIA, Play.Scenes.NextScene);
		}
	}
}
