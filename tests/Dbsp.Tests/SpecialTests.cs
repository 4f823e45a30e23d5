/*
 * Tests the gesture recogniser and the battle moves it drives, with strokes written as flat x, y
 * pairs that Game.Draw plays as pointer movement. GestureSystem records between StartMouseRecord
 * and StopMouseRecord and hands its match out once through GetCurrentGesture; a Gestures.txt in
 * the data folder sets the templates it reads. The battle tests compare enemy and player Hp with
 * values worked from actor and special data.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Gestures, the special moves and the QTE.
public class SpecialTests
{
	// Strokes as the templates know them: right then down is gesture 0, and with a step up still is
	// (one edit), and so is a hand's unsteady right then down; two diagonals match none.
	static readonly float[] RightDown = { 300, 400, 350, 400, 400, 400, 400, 350, 400, 300 };
	/// <summary>
	/// Each point of Unsteady is within two pixels of RightDown's.
	/// </summary>
	static readonly float[] Unsteady = { 300, 400, 350, 402, 400, 399, 401, 350, 399, 300 };
	/// <summary>
	/// Diagonals' y values rise for two steps and then fall: two slanted legs.
	/// </summary>
	static readonly float[] Diagonals = { 300, 300, 346, 320, 392, 339, 412, 293, 431, 247 };

	[Fact]
	public void AStrokeIsTheTemplateWithinItsCostAndAForeignOneIsNone()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			GestureSystem gestures = Play.Manager.gesturesystem;
			foreach (float[] stroke in new[] { RightDown, Diagonals, RightDown.Concat(new float[] { 400, 350 }).ToArray(), Unsteady })
			{
				Game.Draw(stroke.Take(2).ToArray());		// the pointer to the stroke's start
				// Recording starts after the pointer reaches the start, so the jump there is not
				// recorded.
				gestures.StartMouseRecord();
				Game.Draw(stroke);
				gestures.StopMouseRecord();
				Assert.Equal(stroke == Diagonals ? "none" : "0", gestures.GetCurrentGesture());
				Assert.Equal("none", gestures.GetCurrentGesture());		// a result is taken once
			}
		}
	}

	[Fact]
	public void ASavedGesturesFileIsReadNameByName()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			// Written before Fight builds the battle, which reads each line as a name and a
			// number.
			File.WriteAllText(Path.Combine(play.Folder, "Gestures.txt"), "5 20\n7 60\n");
			play.Fight();
			GestureData[] saved = Play.Manager.gesturesystem.m_Gestures;
			Assert.Equal(new[] { "5", "7" }, saved.Select(g => g.Output));
			// Name 5 with 20 gives ByteArray {2, 0}, one element per digit.
			Assert.Equal(new[] { 2, 0 }, saved[0].ByteArray);
		}
	}

	[Fact]
	public void ADrawnShapeStartsTheMoveAndAStrokeOfNoShapeFails()
	{
		using (Play play = new Play())
		{
			// Cards 63 and 73 in the two slots, their collections owned, give one shape prompt
			// each.
			play.StartWith(d => { d.GetColection[0] = 2; d.GetColection[1] = 2; d.KillCardSetNo[0] = 63; d.KillCardSetNo[1] = 73; });
			play.Fight();
			Game.Tap("SpecialButton");
			Assert.Contains("Arrow [qte_gesture_arrow_000]", Game.Show("Sp1Gesture"));
			Assert.Contains("Arrow [qte_gesture_arrow_001]", Game.Show("Sp2Gesture"));
			Assert.Contains("SpTimer", Game.Show("SpecialWindow"));
			Game.Draw(Diagonals);
			Game.Wait(0.2f);
			Assert.Contains("Fail(Clone)", Game.Show("BattleUi"));
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Play.Manager.state);

			Game.Tap("SpecialButton");
			Game.Draw(RightDown);
			Game.Wait(0.2f);
			// RightDown is gesture 0, the shape the first prompt asks for, so the move starts.
			Assert.Equal(DbsBattleManager.MANAGER_STATE.SPECIAL, Play.Manager.state);
			Assert.Contains("Label \"" + Play.Data.getSpecialData(63).SpecialName + "\"", Game.Show("SpecialBar"));
			Game.Wait(4);
			Zalledex.dbsp.DbsEnemyData p = Player.actordata, e = Enemy.actordata;
			// The plain blow less the defence, raised by the move's Attack percent.
			Assert.Equal(e.Hp - (p.Atk - e.Def * 0.5f) * Play.Data.getSpecialData(63).Attack / 100f, Hp(Enemy));
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Play.Manager.state);
			Assert.DoesNotContain("Exception", play.Output);
		}
	}

	[Fact]
	public void TheEnemysMoveIsLessenedByTheAskedShapeAndFullWhenTheQteRunsOut()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			float full = Player.actordata.Hp;
			Enemy.SendMessage("StartAISpecial", SendMessageOptions.RequireReceiver);
			Game.Wait(1.5f);
			Assert.Equal(0.5f, Time.timeScale);
			Assert.Contains("Icon", Game.Show("Qte"));
			Assert.Contains("[qte_gesture_arrow_000]", Game.Show("Qte"));
			Game.Draw(RightDown);
			Game.Wait(3);
			Assert.Equal(1f, Time.timeScale);
			float lessened = full - Hp(Player);

			// Run again with nothing drawn, the QTE runs out and the move lands in full.
			Enemy.StartAISpecialNo(0);
			Game.Wait(9);
			Assert.Equal(1f, Time.timeScale);
			float whole = full - lessened - Hp(Player);
			Assert.True(lessened > 0);
			// The answered blow must be a fifth of the full one to whole units, for example 40
			// against 200.
			Assert.Equal(whole * 0.2f, lessened, 0);
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Play.Manager.state);
		}
	}
}
