/*
 * Drives an NPC actor's decisions on a timer. Load fetches the AI data for an id and copies the
 * starting profile's weights into the public fields. The caller then feeds UpdateThinking a value
 * each frame. The wait counts down, and at zero CheckThinking may switch profiles when that
 * floored value crosses a threshold, then rolls an action from the near or far weight set chosen
 * by setDistance. actionState sends the matching message to actorcontroller and restarts the wait,
 * while checkCombo reads the same active profile's combo table.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsActorAI : MonoBehaviour
{
	public enum AISTATE
	{
		IDOL,				//棒立ち
		THINKING,			//考え中
		ERR,				//エラー
		NOMAL_ATTACK,		//通常攻撃
		CHARGE_ATTACK,		//必殺攻撃
		GUARD,				//ガード
		CHARGE_KI,			//Gエネ蓄積
		ESCAPE_AREA,		//遠ざかれない時に
		AVOID,				//回避中。避け避け避け
		REPEL,				//かめはめを出されたので蹴りで弾こうとする
		MOVE,				//もにょもにょ動く 移動
		SPECIAL,			//移動しながら特技
	};

	/// <summary>
	/// Only IDOL (set by Load) and THINKING (set after any action) are assigned here, so the
	/// countdown in UpdateThinking runs in both.
	/// </summary>
	private AISTATE		aistate							= AISTATE.IDOL;
	/// <summary>
	/// Picks the weight set, the combo table and the near or far variant of each action; it stays
	/// NEAR until setDistance changes it.
	/// </summary>
	private DbsActorHeader.DistanceMode	distancemode	= DbsActorHeader.DistanceMode.NEAR;

	public DbsActorController	actorcontroller;

	/// <summary>
	/// Copied from the active profile each time the profile is loaded or switched.
	/// </summary>
	public float		thinkingcycle;			//考えなおしが発生する周期
	/// <summary>
	/// Seconds left before the next decision; it can dip slightly below zero before UpdateThinking
	/// acts on it.
	/// </summary>
	public float		thinktime;				//考えているので止まっている余裕が無い時間
	/// <summary>
	/// Container of all profiles for this AI id; nowai is the entry currently in use.
	/// </summary>
	private DbsAIData	aidata;
	public DbsAIData	nowai;

	/// <summary>
	/// Working copies of the active profile's near weights, subtracted by Thinking_Near in this
	/// order.
	/// </summary>
	public int			prob_idol;
	public int			prob_nomal_attack;
	public int			prob_charge_attack;
	public int			prob_guard;
	public int			prob_avoid;
	public int			prob_chage_ki;
	public int			prob_escape;
	public int			prob_special;

	/// <summary>
	/// Far-range weights, subtracted by Thinking_Far in this order; repel and move replace avoid
	/// here.
	/// </summary>
	public int			prob_idol2;
	public int			prob_nomal_attack2;
	public int			prob_charge_attack2;
	public int			prob_guard2;
	public int			prob_repel2;
	public int			prob_move2;
	public int			prob_chage_ki2;
	public int			prob_escape2;
	public int			prob_special2;

	private	int			thinkwk;

	public void Load( int no )
	{
		aidata				= DbsCommonData.GetInstance().getAIData( no );
		// With 100 the last profile wins if its threshold is at least 100, then the middle one,
		// otherwise the first.
		nowai				= aidata.getNowAi( 100 );

		aistate				= AISTATE.IDOL;
		distancemode		= DbsActorHeader.DistanceMode.NEAR;

		thinkingcycle		= nowai.cycle_thinking;
		// The first decision comes one full cycle after loading.
		thinktime			= thinkingcycle;

		prob_idol			= nowai.prob_idol;
		prob_nomal_attack	= nowai.prob_nomal_attack;
		prob_charge_attack	= nowai.prob_charge_attack;
		prob_guard			= nowai.prob_guard;
		prob_avoid			= nowai.prob_avoid;
		prob_chage_ki		= nowai.prob_chage_ki;
		prob_escape			= nowai.prob_escape;
		prob_special		= nowai.prob_special;

		prob_idol2			= nowai.prob_idol2;
		prob_nomal_attack2	= nowai.prob_nomal_attack2;
		prob_charge_attack2	= nowai.prob_charge_attack2;
		prob_guard2			= nowai.prob_guard2;
		prob_repel2			= nowai.prob_repel2;
		prob_move2			= nowai.prob_move2;
		prob_chage_ki2		= nowai.prob_chage_ki2;
		prob_escape2		= nowai.prob_escape2;
		prob_special2		= nowai.prob_special2;

	}

	public void setDistance( DbsActorHeader.DistanceMode mode )
	{
		distancemode = mode;
	}

	/// <summary>
	/// True when rnd is below the combo chance for this hit index, e.g. prob_comb[1] = 60 gives
	/// true for rnd 59 and false for 60; an index at or past max_comb ends the combo.
	/// </summary>
	public bool checkCombo( int count, int rnd )
	{
		if( distancemode == DbsActorHeader.DistanceMode.NEAR ) {
			if (count < nowai.max_comb)
				return (rnd < nowai.prob_comb[count]);
		}else{
			if (count < nowai.max_comb)
				return (rnd < nowai.prob_comb2[count]);
		}
		return false;
	}

	private int actionState( AISTATE state )
	{
		int		rnd;

		// Rolled for every state but read only by AVOID at close range, where 0–49 steps left and
		// 50–99 steps right.
		rnd					= Random.Range( 0,100 );

		switch( state ) {
		case AISTATE.IDOL:
			break;

		case AISTATE.NOMAL_ATTACK:
			// At FAR range the ranged variant is sent instead of the melee one.
			if( distancemode == DbsActorHeader.DistanceMode.FAR ){
				actorcontroller.SendMessage("Action_Kidan", SendMessageOptions.DontRequireReceiver );
			}else{
				actorcontroller.SendMessage("Action_Attack", SendMessageOptions.DontRequireReceiver );
			}
			break;

		case AISTATE.CHARGE_ATTACK:
			if( distancemode == DbsActorHeader.DistanceMode.FAR ){
				actorcontroller.SendMessage("Action_Charge_Kidan", SendMessageOptions.DontRequireReceiver );
			}else{
				actorcontroller.SendMessage("Action_ChargeAttack", SendMessageOptions.DontRequireReceiver );
			}
			break;

		case AISTATE.MOVE:
			actorcontroller.SendMessage("Action_MoveLine", SendMessageOptions.DontRequireReceiver );
			break;


		case AISTATE.AVOID:
			if( distancemode == DbsActorHeader.DistanceMode.FAR ){
				actorcontroller.SendMessage("Action_MoveLine", SendMessageOptions.DontRequireReceiver );
			}else{
				if( rnd < 50){
					actorcontroller.SendMessage("Step","left", SendMessageOptions.DontRequireReceiver );
				}else{
					actorcontroller.SendMessage("Step","right", SendMessageOptions.DontRequireReceiver );
				}
			}
			break;

		case AISTATE.GUARD:
			actorcontroller.SendMessage("Action_Guard", SendMessageOptions.DontRequireReceiver );
			break;

		case AISTATE.CHARGE_KI:
			actorcontroller.SendMessage("Accumulate", SendMessageOptions.DontRequireReceiver );
			break;

		case AISTATE.ESCAPE_AREA:
			// Asks for the other band: FAR requests "near", NEAR requests "far".
			if( distancemode == DbsActorHeader.DistanceMode.FAR ){
				actorcontroller.SendMessage("Escape_Area","near", SendMessageOptions.DontRequireReceiver );
			}else{
				actorcontroller.SendMessage("Escape_Area","far", SendMessageOptions.DontRequireReceiver );
			}
			break;

		case AISTATE.SPECIAL:
			actorcontroller.SendMessage("StartAISpecial", SendMessageOptions.DontRequireReceiver );
			break;

		default:
			break;

		}

		// Adds rather than assigns, so overshoot is kept: thinktime −0.02 with a 1.5 cycle becomes
		// 1.48. IDOL also passes here, so standing still still costs a full cycle.
		thinktime	+= thinkingcycle;
		aistate		 = AISTATE.THINKING;

		return 0;
	}

	public void UpdateThinking( float pal )
	{
		// Decisions happen only when the countdown reaches zero, so at most one action is chosen
		// per call.
		if( aistate == AISTATE.THINKING || aistate == AISTATE.IDOL ){
			thinktime -= Time.deltaTime;
			if (thinktime <= 0) {
				CheckThinking( pal );
			}
		}
	}

	private int CheckThinking( float pal )
	{
		// The value is floored first, so 30.9 is tested as 30 against the thresholds.
		if( true == aidata.checkAIUpdate( Mathf.FloorToInt( pal ) ) ) {
			nowai				= aidata.getNowAi( Mathf.FloorToInt( pal ) );

			thinkingcycle		= nowai.cycle_thinking;
			// A profile change restarts the wait, which the action below sets to one new cycle;
			// the action still runs now.
			thinktime			= 0;
			
			prob_idol			= nowai.prob_idol;
			prob_nomal_attack	= nowai.prob_nomal_attack;
			prob_charge_attack	= nowai.prob_charge_attack;
			prob_guard			= nowai.prob_guard;
			prob_avoid			= nowai.prob_avoid;
			prob_chage_ki		= nowai.prob_chage_ki;
			prob_escape			= nowai.prob_escape;
			prob_special		= nowai.prob_special;
			
			prob_idol2			= nowai.prob_idol2;
			prob_nomal_attack2	= nowai.prob_nomal_attack2;
			prob_charge_attack2	= nowai.prob_charge_attack2;
			prob_guard2			= nowai.prob_guard2;
			prob_repel2			= nowai.prob_repel2;
			prob_move2			= nowai.prob_move2;
			prob_chage_ki2		= nowai.prob_chage_ki2;
			prob_escape2		= nowai.prob_escape2;
			prob_special2		= nowai.prob_special2;
		}


		// Runs after any profile switch so the roll uses the new weights.
		if( distancemode == DbsActorHeader.DistanceMode.NEAR )
			return Thinking_Near();

		return Thinking_Far();
	}

	public void noUseSpecial()
	{
		// Schedules the next decision 0.3 seconds from now instead of after a full cycle;
		// UpdateThinking keeps counting because the state stays THINKING.
		thinktime = 0.3f;
	}

	public int Thinking_Near()
	{
		int				rnd;

		// Weighted pick: each weight is subtracted in turn and the first one that brings rnd to
		// zero or below wins. With prob_idol 10 and prob_nomal_attack 30, a roll of 25 becomes 15,
		// then −15, so NOMAL_ATTACK runs.
		rnd	= Random.Range( 0, nowai.prob_nearmax );

		rnd-= prob_idol;
		if( rnd <= 0 ){
			return actionState( AISTATE.IDOL );
		}

		rnd-= prob_nomal_attack;
		if( rnd <= 0 ){
			return actionState( AISTATE.NOMAL_ATTACK );
		}
		
		rnd-= prob_charge_attack;
		if( rnd <= 0 ){
			return actionState( AISTATE.CHARGE_ATTACK );
		}
		
		rnd-= prob_guard;
		if( rnd <= 0 ){
			return actionState( AISTATE.GUARD );
		}
		
		rnd-= prob_avoid;
		if( rnd <= 0 ){
			return actionState( AISTATE.AVOID );
		}

		rnd-= prob_chage_ki;
		if( rnd <= 0 ){
			return actionState( AISTATE.CHARGE_KI );
		}

		rnd-= prob_escape;
		if( rnd <= 0 ){
			return actionState( AISTATE.ESCAPE_AREA );
		}

		// Whatever is left after the escape weight falls through to SPECIAL.
		return actionState( AISTATE.SPECIAL );
	}


	public int Thinking_Far()
	{
		int				rnd;
		
		// prob_farmax is the sum of exactly the nine far weights subtracted below.
		rnd	= Random.Range( 0, nowai.prob_farmax );

		rnd-= prob_idol2;
		if( rnd <= 0 ){
			return actionState( AISTATE.IDOL );
		}
		
		rnd-= prob_nomal_attack2;
		if( rnd <= 0 ){
			return actionState( AISTATE.NOMAL_ATTACK );
		}
		
		rnd-= prob_charge_attack2;
		if( rnd <= 0 ){
			return actionState( AISTATE.CHARGE_ATTACK );
		}
		
		rnd-= prob_guard2;
		if( rnd <= 0 ){
			return actionState( AISTATE.GUARD );
		}

		rnd-= prob_repel2;
		if( rnd <= 0 ){
			return actionState( AISTATE.REPEL );
		}

		rnd-= prob_move2;
		if( rnd <= 0 ){
			return actionState( AISTATE.MOVE );
		}

		rnd-= prob_chage_ki2;
		if( rnd <= 0 ){
			return actionState( AISTATE.CHARGE_KI );
		}
		
		rnd-= prob_escape2;
		if( rnd <= 0 ){
			return actionState( AISTATE.ESCAPE_AREA );
		}
		
		return actionState( AISTATE.SPECIAL );
	}

	public DbsAIData getAIData()
	{
		// Exposes the shared profile container so other code reads the same instance.
		return aidata;
	}

}
