using UnityEngine;

namespace Zalledex.dbsp {
	public class DbsActorHeader {
		///使用エフェクトタイプ
		public enum ActorEffectType{
			kidan , 		///奇弾
			chargekidan , 	///溜め奇弾
			burst_in , 		///ブランド開始エフェクト
			burst_loop , 	///ブランド中エフェクト
			burst_out ,		///ブランド終了エフェクト
			aura , 			///オーラ
			kidame , 		///気溜め
			kidame_end , 	///気溜め終了
			chargekidaneffect,  ///溜め奇弾エフェクト
		}

		/// <summary>
		/// Same ordering rule as above: fields saved as this enum keep their number, not their
		/// name.
		/// </summary>
		public enum DistanceMode{
			NEAR,
			FAR
		}

		/// <summary>
		/// Charge and firing cues come in adjacent pairs; keep each pair together when adding
		/// entries.
		/// </summary>
		public enum VoiceType {
			Voice,				///戦闘前セリフ
			SeAttack1,			///攻撃1
			SeAttack2,			///攻撃2
			SeDamage1,			///ダメージ1
			SeDamage2,			///ダメージ2
			SeDown,				///ダウン
			SeSpecial1,			///必殺技１
			SeSpecial2,			///必殺技２
			SeRash,				///気弾ラッシュ
			SeChargeAttack,		///気溜め開始
			SeEscape,			///逃走
			SeApproach,			///接近
			SeSpecialSpare,		///必殺技セリフ余り
			SeWin,				///勝利
			SeRayChage,			///ダブルビームチャージ音
			SeRayFiring,		///ダブルビーム発射音
			SeChaseChage,		///追尾キ弾チャージ音
			SeChaseFiring,		///追尾キ弾発射音
			SeThrowBallChage,	///投げキ弾チャージ音
			SeThrowBallFiring,	///投げキ弾発射音
			SeExplosionChage,	///爆発キ弾チャージ音
			SeExplosionFiring,	///爆発キ弾発射音　
			SeContinuityKidanChage,  ///3WAYチャージ音
			SeContinuityKidanFiring ,///3WAY発射音
		}
	}
}
