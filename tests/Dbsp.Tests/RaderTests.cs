/*
 * Calls the radar's GetDragonBall directly against DbsCommonData fields, and the radar menu button
 * through stage select, with the player's location fixed at 35.0, 139.0. Today packs the local
 * date as year * 10000 + month * 100 + day, the form DbGetMode holds when the radar was used that
 * day.
 */
using System;
using UnityEngine;
using Xunit;

public class RaderTests
{
	static readonly float[] Here = { 35.0f, 139.0f };
	static int Today { get { return DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day; } }

	[Fact]
	public void ABallLiesOnlyFarFromTheLastTwoSpotsOnTheDayTheRadarWasUsed()
	{
		using (Play play = new Play())
		{
			play.Start(null, Here);
			Game.Step();
			DbsDragonRader radar = Play.Scenes.ProgressPanel.transform.FindChild("DragonRaderScene").GetComponent<DbsDragonRader>();
			DbsCommonData data = Play.Data;
			data.DbGetMode = Today;
			data.Old_latitude = 35.1; data.Old_longitude = 139.0;
			data.Old2_latitude = 35.0; data.Old2_longitude = 139.0;
			radar.GetDragonBall(false);
			// The current point equals the older spot, 35.0, so no ball is found.
			Assert.Equal(0, data.DragonBallNo);

			data.Old2_latitude = 34.9;
			data.DragonBall[0] = 1;
			radar.GetDragonBall(false);
			Assert.Equal(2, data.DragonBallNo);
			// Both spots now lie 0.1 degree of latitude away, about 11.1 km, which the 11000 to
			// 11200 range checks in metres.
			Assert.InRange(data.DistanceChk, 11000, 11200);
			Assert.Equal(35.0, data.Old_latitude, 3);
			// The spots shift: the current point becomes Old and the former Old becomes Old2.
			Assert.Equal(35.1, data.Old2_latitude, 3);

			// That spot is now taken, and without the radar today nothing is found.
			radar.GetDragonBall(false);
			Assert.Equal(0, data.DragonBallNo);
			data.Old_latitude = 0; data.Old2_latitude = 0;
			data.DbGetMode = Today - 1;
			radar.GetDragonBall(false);
			Assert.Equal(0, data.DragonBallNo);
		}
	}

	[Fact]
	public void TheRadarIsOfferedOnceADay()
	{
		using (Play play = new Play())
		{
			play.ToStage(Here);
			Assert.NotEqual("", Game.Show("MenuScene/DragonRader"));
			Game.Tap("MenuScene/DragonRader");
			Game.Wait(2);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_DRAGONRADER, Play.Scenes.NowScene);
			Assert.Contains("DB [result_dorBall1]", Game.Show("DragonRaderScene"));
			Game.Tap("DragonRaderScene");
			Game.Wait(2);
			Assert.Equal(DbsSceneMng.SCENE_MODE.SCENE_STAGE, Play.Scenes.NowScene);
			Assert.Equal("", Game.Show("MenuScene/DragonRader"));
			play.ToStage(Here);
			// The button stays gone after a restart, so the day's use is saved.
			Assert.Equal("", Game.Show("MenuScene/DragonRader"));
		}
	}
}
