/*
 * Starts a battle through ToStage and Fight and checks the fight's rules. These cover the damage
 * of taps, combos, smashes and ki blasts, guarding on both sides, dodging, the invincible second
 * after a blow, and the AI's switch at HP thresholds. Expected HP is computed from each actor's
 * actordata, so the checks follow whatever the tables hold.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;
using Zalledex.dbsp;

// The fight: the player's taps and buttons, the enemy's AI, and the damage rules they rest on.
public class FightTests
{
	[Fact]
	public void ATapOnTheBodyDealsTheDamageRuleAndATapInTheComboWindowTheNextBlow()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			Assert.Equal(DbsBattleManager.MANAGER_STATE.BATTLE, Play.Manager.state);
			DbsEnemyData p = Player.actordata, e = Enemy.actordata;
			Assert.Equal(0, e.DamageWide);
			// Attack1 of the player's Atk, less half the enemy's Def, raised on its weak point (the body).
			float first = (float)Math.Floor((p.Atk * p.Attack1 / 100f - e.Def * 0.5f) * (1 + e.DamageWeekUp / 100f));
			Game.Tap("Body");
			Game.Wait(0.3f);
			Assert.Equal(e.Hp - first, Hp(Enemy));
			Assert.Contains("ComboIndicator(Clone)", Game.Show("BattleUi"));
			Game.Tap("Head");
			Game.Wait(0.3f);
			// The head blow, inside the combo window, uses Attack2 with no weak-point raise, and
			// the combo label counts 2.
			Assert.Equal(e.Hp - first - (float)Math.Floor(p.Atk * p.Attack2 / 100f - e.Def * 0.5f), Hp(Enemy));
			Assert.Contains("Label \"2\"", Game.Show("Comb"));
			Assert.DoesNotContain("Exception", play.Output);
		}
	}

	[Fact]
	public void AHeldPressChargesAndItsReleaseLandsASmash()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			Game.Press("Body");
			Game.Wait(1.3f);
			Assert.Contains("ChargeM(Clone)", Game.Show("p1"));
			Game.Release("Body");
			Game.Wait(0.3f);
			// A charged smash takes Atk times ChargeAttack1 percent, with no defence taken off and
			// no rounding down.
			Assert.Equal(Enemy.actordata.Hp - Player.actordata.Atk * Player.actordata.ChargeAttack1 / 100f, Hp(Enemy));
		}
	}

	[Fact]
	public void GuardLowersWhatTheEnemysBlowsTake()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			DbsEnemyData p = Player.actordata, e = Enemy.actordata;
			Game.Press("Guard");
			Game.Wait(0.3f);
			Enemy.SendMessage("Action_Attack", SendMessageOptions.RequireReceiver);
			Game.Wait(1.5f);
			// Guarding, the defence counts four times as much: here nothing is left but the least, 1.
			Assert.Equal(p.Hp - 1, Hp(Player));
			Game.Release("Guard");
			Game.Wait(0.5f);
			Enemy.SendMessage("Action_Attack", SendMessageOptions.RequireReceiver);
			Game.Wait(1.5f);
			// Unguarded, the second blow takes at least the plain formula, so HP is at most full
			// HP less the guarded 1 and that blow.
			Assert.True(Hp(Player) <= p.Hp - 1 - Math.Floor(e.Atk * e.Attack1 / 100f - p.Def * 0.5f));
		}
	}

	[Fact]
	public void TheEnemysGuardEndsAfterItsTimeWhileItIsBeingHit()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			Enemy.SendMessage("Action_Guard", SendMessageOptions.RequireReceiver);
			Game.Wait(0.1f);
			Assert.True(Enemy.ckGuard());
			Enemy.thinking = true;							// the AI counts the guard's time down
			float hp = Hp(Enemy);
			// Taps go on while t, growing 0.4 a pass, stays under GardTime + 0.5: a GardTime of 2
			// gives passes at 0 to 2.4, seven taps.
			for (float t = 0; t < Enemy.actordata.GardTime + 0.5f; t += 0.4f)
			{
				Game.Tap("Body");
				Game.Wait(0.3f);
			}
			Assert.True(Hp(Enemy) < hp);
			Assert.False(Enemy.ckGuard());
		}
	}

	[Fact]
	public void AFlickWhileTheEscapeMarkShowsDodgesTheBlow()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			Enemy.SendMessage("Action_Attack", SendMessageOptions.RequireReceiver);
			Game.Wait(0.1f);
			Assert.Contains("EscapeIndicator(Clone)", Game.Show("BattleUi"));
			Game.Drag(200, 0);
			Game.Wait(1.5f);
			Assert.Equal(Player.actordata.Hp, Hp(Player));
		}
	}

	[Fact]
	public void AFirstBlowOpensASecondOfInvincibility()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			Enemy.Attacked("body:comb1");
			float once = Hp(Enemy);
			Assert.True(once < Enemy.actordata.Hp);
			Enemy.Attacked("body:comb1");
			// A second blow at once does nothing; 1.1 seconds later, blows land again.
			Assert.Equal(once, Hp(Enemy));
			Game.Wait(1.1f);
			Enemy.Attacked("body:comb1");
			Assert.True(Hp(Enemy) < once);
		}
	}

	[Fact]
	public void TheEnemyChangesItsWaysAtItsHpThresholds()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			DbsActorAI ai = Enemy.ai;
			DbsAIData data = ai.getAIData();
			Enemy.thinking = true;
			Game.Wait(1);
			Assert.Same(data.list[0], ai.nowai);
			foreach (int percent in new[] { 55, 25 })
			{
				// With thinking off, smash blows take HP down to 55% and then 25% of full, such as
				// 550 and 250 of 1000. A second of thinking must then switch to the next AI list
				// entry.
				Enemy.thinking = false;
				while (Hp(Enemy) > Enemy.actordata.Hp * percent / 100f) Enemy.Attacked("smash:smash");
				Enemy.thinking = true;
				Game.Wait(1);
				Assert.Same(data.list[percent == 55 ? 1 : 2], ai.nowai);
			}
		}
	}

	[Fact]
	public void AFarTapFiresAKiBlastThatHitsAndTooLittleKiRefusesIt()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			Enemy.SendMessage("Escape_Area", "far", SendMessageOptions.RequireReceiver);
			Game.Wait(0.5f);
			Player.kidame_now = 5;
			Game.Tap("Far");
			Game.Wait(0.3f);
			// Five ki is too little: the empty mark shows and KidanList holds only its own line.
			Assert.Contains("EnergyEmpty", Game.Show("BattleUi"));
			Assert.Equal("KidanList\n", Game.Show("KidanList").Replace("\r", ""));
			Player.kidame_now = 50;
			Game.Tap("Far");
			Game.Wait(0.3f);
			Assert.Contains("kidan0_ball(Clone)", Game.Show("KidanList"));
			Assert.Contains("PlayerKi slider=0.40", Game.Show("BattleUi"));
			Game.Wait(1.5f);
			DbsEnemyData p = Player.actordata, e = Enemy.actordata;
			// The ki blast takes Atk times KidanAttack percent less half the Def, with no rounding
			// down and no weak-point raise.
			Assert.Equal(e.Hp - (p.Atk * p.KidanAttack / 100f - e.Def * 0.5f), Hp(Enemy));
		}
	}

	[Fact]
	public void TheKiChargeButtonFillsKiWhileHeld()
	{
		using (Play play = new Play())
		{
			play.ToStage();
			play.Fight();
			Player.kidame_now = 50;
			Game.Press("Accumulate");
			Game.Wait(2);
			Game.Release("Accumulate");
			// Holding the button two seconds takes ki from 50 to a slider of 0.52.
			Assert.Contains("PlayerKi slider=0.52", Game.Show("BattleUi"));
		}
	}
}
