/*
 * Holds one enemy's combat, effect and sound parameters, filled from two fixed-layout byte blocks
 * inside a Unity TextAsset. DataLoadSetByte and DataLoadSetByte2 each read one block starting at
 * the offset the caller passes. Neither returns how far it read, so the caller must know each
 * block's size: 68 bytes for the first and 136 for the second. LevelDataSet can then replace the
 * core stats with values from the shared DbsCommonData instance. The getRash/getChage methods turn
 * the loaded position codes into the side names "right", "left" or "face".
 */
using UnityEngine;
using System;

namespace Zalledex.dbsp
{
    public class DbsEnemyData
    {
	    public Byte EnemyNo;		// 敵番号 
	    public Byte CharNo;			// 使用キャラ 
	    public Int32 Hp;
	    public Int32 Def;
	    public Int32 Atk;
	    /// <summary>
	    /// Neither loader writes Sp, so it stays 50 unless LevelDataSet runs.
	    /// </summary>
	    public Int16 Sp = 50;
	    /// <summary>
	    /// Neither loader writes this field either, so it keeps 10 until LevelDataSet sets it from
	    /// the level table.
	    /// </summary>
	    public Int16 SpecialMissSp = 10;
	    // 必殺技補正１〜３ 
	    public Int16 SpecialAttackRevision1;
	    public Int16 SpecialAttackRevision2;
	    public Int16 SpecialAttackRevision3;
	    public Int16 Attack1, Attack2, Attack3, Attack4, Attack5;	// 通常攻撃1〜5 
	    public Int16 ChargeAttack1, ChargeAttack2;					// チャージ攻撃1〜2 
	    public Int16 SwipeAttack;									// スワイプ攻撃 
	    public Int16 KidanAttack, ChargeKidanAttack;		// 気弾攻撃、チャージ気弾攻撃 
	    /// <summary>
	    /// Loaded from a single byte, so file values range from 0 to 255.
	    /// </summary>
	    public Int16	ChargeKidanAttackTime = 0;			// チャージ気弾最大チャージ時間 
	    /// <summary>
	    /// Stored in the file as tenths of a unit in one byte. For example, a byte of 25 becomes
	    /// 2.5f, and the largest possible value is 25.5f.
	    /// </summary>
	    public float	QteTime = 0;	// ＱＴＥ時間 
	    public Byte		QteShape;		// ＱＴＥ形状 
	    // チャージ攻撃 
	    public Byte ChargeAttack1Probability;	// 確率チャージ攻撃１ 
	    public Byte ChargeAttack2Probability;	// 確率チャージ攻撃２ 
	    public Byte ChargeAttack3Probability;
	    // 必殺技 
	    public Byte SpecialAttackProbability1;
	    public Byte SpecialAttackProbability2;
	    public Byte SpecialAttackProbability3;
	    // ガード 
	    public float GardTime;	// ガード時間 
	    public float CoolTime;	// クールタイム 
	    // セット技 
	    public Byte	SetSpecial1;
	    public Byte	SetSpecial2;
	    public Byte	SetSpecial3;
	    // 返し技 
	    public Byte	CounterSpecial1;
	    public Byte	CounterSpecial2;
	    public Byte	CounterSpecial3;
	    public Byte	CounterSpecial4;
	    public Byte	FileNo;					// ファイル番号 
	    public Byte	AutoDef;				// 自動ガード 
	    public Byte	AutoKidanPlay;			// 自動気弾 
	    public Byte	AutoAvoid;				// 自動回避 
	    public Byte	DamageWide;				// 通常ﾀﾞﾒｰｼﾞﾜｲﾄﾞ 
	    /// <summary>
	    /// This value and the four avoid-time fields below are decoded from single bytes as tenths,
	    /// like QteTime.
	    /// </summary>
	    public float ChargeSpeed;			// ミサイルチャージ増加量 
	    public float ChargeAvoidTime;		// チャージ回避可能時間 
	    public float ChargeAvoidJustTime;	// チャージ回避ジャスト時間 
	    public float ChargeDashAvoidTime;	// ダッシュ回避可能時間 
	    public float ChargeDashAvoidJustTime; // ダッシュ回避ジャスト時間 
	    public Byte	DamageWeekUp;			// 弱点に与えられるダメージ上昇量 
	    public Byte	WeekPoint;				// 弱点 
    	
    	// ２つ目のデータ 
	    public float Distance;					// 追尾幅 
	    public float Height;					// 追尾高さ 
	    public float LongDistance;				// 遠距離状態の追尾幅 
	    public float LongHeight;				// 遠距離状態の追尾高さ 
	
	    public Byte	KidanType;					// 気弾ST出現場所タイプ 
	    /// <summary>
	    /// getBone reads this code and maps 0 to "right", 1 to "left" and 2 to "face"; any other
	    /// value gives "none".
	    /// </summary>
	    public Byte	KidanPosition1;				// 気弾１の出現場所 
	    public Byte	KidanPosition2;				// 気弾２の出現場所 
	    public Byte	KidanOrbit;					// 気弾の軌道の種類 
	    public Byte	KidanTiming;				// 気弾のタイミングタイプ 
	
	    public Byte	ChargeKidanType;			// チャージ気弾Sの出現場所タイプ 
	    /// <summary>
	    /// getChageHandName uses this code with the same 0/1/2 mapping; ChargeKidanPosition2 is not
	    /// consulted there.
	    /// </summary>
	    public Byte	ChargeKidanPosition1;		// チャージ気弾１の出現場所 
	    public Byte	ChargeKidanPosition2;		// チャージ気弾２の出現場所 
	    public Byte	ChargeKidanOrbit;			// チャージ気弾の軌道の種類 
	    public Byte	ChargeKidanTiming;			// チャージ気弾のタイミングタイプ 

	    public Int16	BurstColor;				// 気弾が弾けるときのカラー 
	    public Int16	BurstLooptColor;		// 気弾が弾けてから終了までのループカラー 
	    public Int16	BurstEndColor;			// 気弾が弾けたエフェクトのあとのｶﾗｰ 
	    public Int16	OoraColor;				// オーラのカラー 
	    public Int16	StoreColor;				// 気弾が溜まるときのカラー 
	    public Byte	StoreEffectDistance;		// たまるﾀｲﾌﾟの気弾の遠距離サイズ 
	    public Byte	ChargeAttackEffectPosition;	// チャージ攻撃のエフェクトを移動するか 
	    public Byte	EffectStartTime;			// 気弾が飛び始めるまでの時間 
	
	    public Int16	Voice;					// ボイス 
	    public Int16	SeAttack1;				// SE:攻撃1 
	    public Int16	SeAttack2;				// SE:攻撃2 
	    public Int16	SeDamage1;				// SE:ダメージ1 
	    public Int16	SeDamage2;				// SE:ダメージ2 
	    public Int16	SeDown;					// SE:ダウン 
	    public Int16	SeSpecial1;				// SE:必殺技 
	    public Int16	SeSpecial2;				// SE:必殺技(ボイスを優先) 
	    public Int16	SeRash;					// SE:ラッシュ 
	    public Int16	SeChargeAttack;			// SE:チャージ攻撃 
	    public Int16	SeEscape;				// SE:後方クロス出現 
	    public Int16	SeApproach;				// SE:前方クロス出現 
	    public Int16	SeSpecialTemp;			// SE:必殺技出現 
	    public Int16	SeVictory;				// SE:ゲームセット 

	    public float	MoveSpeed;				// 位置調整時の移動速度 
	    public float	MoveAngleL;				// 位置調整時の横回転移動角度 
	    public float	MoveAngleR;				// 位置調整時の横回転移動角度 
	    public float	Hit_x, Hit_y, Hit_z;	// ＨＩＴオフセット 
	    public float	LongHit_x, LongHit_y, LongHit_z;	// ＨＩＴオフセット(長距離の時) 
	    public float	KidanAngleLow;			// 気弾の出現角度下の角度 
	    public float	KidanAngleHigh;			// 気弾の出現角度上の角度 
	    public Byte	KidanStartEffect;			// 気弾の出現エフェクトID 
	    public Byte	ChargeKidanStartEffect;		// 気弾の出現エフェクトID 
	    public Byte	ChargeKidanEffect;			// 気弾の出現エフェクトID 

	    public Int16	SeRayChage;			// ﾚｲ系の準備SE 
	    public Int16	SeRayFiring;		// ﾚｲ系の発射SE 
	    public Int16	SeChaseChage;		// ﾁｪｰｽ系の準備SE 
	    public Int16	SeChaseFiring;		// ﾁｪｰｽ系の発射SE 
	    public Int16	SeThrowBallChage;	// 投げ系の準備SE 
	    public Int16	SeThrowBallFiring;	// 投げ系の発射SE 
	    public Int16	SeExplosionChage;	// 爆発系の準備SE 
	    public Int16	SeExplosionFiring;	// 爆発系の発射SE 
	    public Int16	SeContinuityKidanChage;		// 連射系の準備SE 
	    public Int16	SeContinuityKidanFiring;	// 連射系の発射SE 
	    
		/// <summary>
		/// Reads the 68-byte first block. Offset is passed by value, so the advances inside only
		/// track the read position and are never seen by the caller. Fields are read strictly in
		/// file order, and every later field depends on the byte counts before it. Inserting,
		/// removing or resizing any read shifts all following fields. A block that ends before
		/// offset + 68 makes BitConverter or the array index throw.
		/// </summary>
		public void DataLoadSetByte( TextAsset BinaryFile, int Offset)
		{
	    	// BitConverter reads in the platform's byte order, which is little-endian on usual
	    	// Unity targets. Hp, Def and Atk occupy relative bytes 0–11.
	    	this.Hp = BitConverter.ToInt32(BinaryFile.bytes, Offset);				Offset += 4;
	    	this.Def = BitConverter.ToInt32(BinaryFile.bytes, Offset);				Offset += 4;
	    	this.Atk = BitConverter.ToInt32(BinaryFile.bytes, Offset);				Offset += 4;
	    	// EnemyNo and CharNo are single bytes at relative 12 and 13, taken directly from the
	    	// array.
	    	this.EnemyNo = BinaryFile.bytes[Offset++];
	    	this.CharNo = BinaryFile.bytes[Offset++];
	    	// Three Int16 revisions at 14–19, then Attack1–5 at 20–29 and ChargeAttack1–2 at
	    	// 30–33.
	    	this.SpecialAttackRevision1 = BitConverter.ToInt16(BinaryFile.bytes, Offset);	Offset += 2;
	    	this.SpecialAttackRevision2 = BitConverter.ToInt16(BinaryFile.bytes, Offset);	Offset += 2;
	    	this.SpecialAttackRevision3 = BitConverter.ToInt16(BinaryFile.bytes, Offset);	Offset += 2;
	    	this.Attack1 = BitConverter.ToInt16(BinaryFile.bytes, Offset);					Offset += 2;
	    	this.Attack2 = BitConverter.ToInt16(BinaryFile.bytes, Offset);					Offset += 2;
	    	this.Attack3 = BitConverter.ToInt16(BinaryFile.bytes, Offset);					Offset += 2;
	    	this.Attack4 = BitConverter.ToInt16(BinaryFile.bytes, Offset);					Offset += 2;
	    	this.Attack5 = BitConverter.ToInt16(BinaryFile.bytes, Offset);					Offset += 2;
		    this.ChargeAttack1 = BitConverter.ToInt16(BinaryFile.bytes, Offset);	Offset += 2;
		    this.ChargeAttack2 = BitConverter.ToInt16(BinaryFile.bytes, Offset);	Offset += 2;
		    // Single bytes widened into Int16 fields, so KidanAttack and ChargeKidanAttack load
		    // only 0–255 here, from relative 34 and 35.
		    this.KidanAttack = BinaryFile.bytes[Offset++];
		    this.ChargeKidanAttack = BinaryFile.bytes[Offset++];
		    this.ChargeKidanAttackTime = BinaryFile.bytes[Offset++];
		    // The tenths decode only works because 10.0f is a float. Integer division by 10 would
		    // drop the fraction, turning a byte of 25 into 2 instead of 2.5.
		    this.QteTime = BinaryFile.bytes[Offset++] / 10.0f;
		    this.QteShape = BinaryFile.bytes[Offset++];
		    // The probability, set-special and counter-special bytes follow one per field, from
		    // relative 39 through 52.
		    this.ChargeAttack1Probability = BinaryFile.bytes[Offset++];
		    this.ChargeAttack2Probability = BinaryFile.bytes[Offset++];
		    this.SpecialAttackProbability1 = BinaryFile.bytes[Offset++];
		    this.SpecialAttackProbability2 = BinaryFile.bytes[Offset++];
		    this.SpecialAttackProbability3 = BinaryFile.bytes[Offset++];
		    this.GardTime = BinaryFile.bytes[Offset++] / 10.0f;
		    this.CoolTime = BinaryFile.bytes[Offset++] / 10.0f;
		    this.SetSpecial1 = BinaryFile.bytes[Offset++];
		    this.SetSpecial2 = BinaryFile.bytes[Offset++];
		    this.SetSpecial3 = BinaryFile.bytes[Offset++];
		    this.CounterSpecial1 = BinaryFile.bytes[Offset++];
		    this.CounterSpecial2 = BinaryFile.bytes[Offset++];
		    this.CounterSpecial3 = BinaryFile.bytes[Offset++];
		    this.CounterSpecial4 = BinaryFile.bytes[Offset++];
		    this.FileNo = BinaryFile.bytes[Offset++];
		    this.AutoDef = BinaryFile.bytes[Offset++];
		    this.AutoKidanPlay = BinaryFile.bytes[Offset++];
		    this.AutoAvoid = BinaryFile.bytes[Offset++];
		    this.DamageWide = BinaryFile.bytes[Offset++];
		    // Bytes 58–62 are five tenths-encoded timings and rates.
		    this.ChargeSpeed = BinaryFile.bytes[Offset++] / 10.0f;
		    this.ChargeAvoidTime = BinaryFile.bytes[Offset++] / 10.0f;
		    this.ChargeAvoidJustTime = BinaryFile.bytes[Offset++] / 10.0f;
		    this.ChargeDashAvoidTime = BinaryFile.bytes[Offset++] / 10.0f;
		    this.ChargeDashAvoidJustTime = BinaryFile.bytes[Offset++] / 10.0f;
		    // Relative byte 63 is skipped without being stored, so SwipeAttack reads from 64.
		    // Removing this increment would misread SwipeAttack, DamageWeekUp and WeekPoint.
		    Offset++;
		    // SwipeAttack is stored in this block after the auto flags, even though it is declared
		    // earlier in the class.
		    this.SwipeAttack = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		    this.DamageWeekUp = BinaryFile.bytes[Offset++];
		    // WeekPoint is the last byte read, at relative 67, giving the block its 68-byte
		    // length.
		    this.WeekPoint = BinaryFile.bytes[Offset++];
			
		}

	    /// <summary>
	    /// Reads the 136-byte second block, independent of the first; the caller supplies its own
	    /// offset. The same rules apply as in DataLoadSetByte: a by-value offset, strict field
	    /// order, and an exception if the array ends early.
	    /// </summary>
	    public void DataLoadSetByte2( TextAsset BinaryFile, int Offset)
	    { 
	    	// Four floats at relative 0–15 set the normal and long-range tracking width and
	    	// height.
	    	this.Distance = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.Height = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.LongDistance = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.LongHeight = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		
		 	// Five single-byte codes for normal kidan at 16–20, then five for charge kidan at
		 	// 21–25.
		 	this.KidanType = BinaryFile.bytes[Offset++];
		 	this.KidanPosition1 = BinaryFile.bytes[Offset++];
		 	this.KidanPosition2 = BinaryFile.bytes[Offset++];
		 	this.KidanOrbit = BinaryFile.bytes[Offset++];
		 	this.KidanTiming = BinaryFile.bytes[Offset++];
		
		 	this.ChargeKidanType = BinaryFile.bytes[Offset++];
		 	this.ChargeKidanPosition1 = BinaryFile.bytes[Offset++];
		 	this.ChargeKidanPosition2 = BinaryFile.bytes[Offset++];
		 	this.ChargeKidanOrbit = BinaryFile.bytes[Offset++];
		 	this.ChargeKidanTiming = BinaryFile.bytes[Offset++];
		
		 	// Five Int16 colour values at 26–35, then three single bytes at 36–38.
		 	this.BurstColor = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.BurstLooptColor = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.BurstEndColor = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.OoraColor = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.StoreColor = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.StoreEffectDistance = BinaryFile.bytes[Offset++];
		 	this.ChargeAttackEffectPosition = BinaryFile.bytes[Offset++];
		 	this.EffectStartTime = BinaryFile.bytes[Offset++];
		 	// Relative byte 39 is skipped, so Voice and the sound IDs begin at 40; dropping this
		 	// would shift every value through the end of the block.
		 	Offset++;
		
		 	// Fourteen Int16 sound IDs occupy 40–67.
		 	this.Voice = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeAttack1 = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeAttack2 = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeDamage1 = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeDamage2 = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeDown = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeSpecial1 = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeSpecial2 = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeRash = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeChargeAttack = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeEscape = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeApproach = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeSpecialTemp = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeVictory = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		
		 	// Eleven floats at 68–111 give movement speed and angles, then the normal and
		 	// long-range hit offsets, then the kidan angle range.
		 	this.MoveSpeed = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.MoveAngleL = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.MoveAngleR = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.Hit_x = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.Hit_y = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.Hit_z = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.LongHit_x = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.LongHit_y = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.LongHit_z = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.KidanAngleLow = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	this.KidanAngleHigh = BitConverter.ToSingle(BinaryFile.bytes, Offset); Offset += 4;
		 	// Four bytes at 112–115 are consumed here, so the sound IDs that follow start at 116.
		 	this.KidanStartEffect = BinaryFile.bytes[Offset++];
		 	this.ChargeKidanStartEffect = BinaryFile.bytes[Offset++];
		 	this.ChargeKidanEffect = BinaryFile.bytes[Offset++];
		 	this.ChargeKidanEffect = BinaryFile.bytes[Offset++];
		
		 	// Ten Int16 sound IDs at 116–135 end the block.
		 	this.SeRayChage = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeRayFiring = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeChaseChage = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeChaseFiring = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeThrowBallChage = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeThrowBallFiring = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeExplosionChage = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeExplosionFiring = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeContinuityKidanChage = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
		 	this.SeContinuityKidanFiring = BitConverter.ToInt16(BinaryFile.bytes, Offset); Offset += 2;
	    }
	    
		/// <summary>
		/// Replaces stats with the level-table row selected by the shared singleton's
		/// StatusExpLevel, plus per-stat bonus points. Calling DataLoadSetByte afterwards would put
		/// file values back into Hp, Def, Atk, the attack fields, the revisions and the kidan
		/// attacks. Fields the table does not cover keep whatever was loaded, including
		/// SpecialAttackRevision3.
		/// </summary>
		public void LevelDataSet()
		{
			// The singleton is re-fetched on each call, so the result reflects the common data's
			// current level and point allocation.
			DbsCommonData cd = DbsCommonData.GetInstance();
			// StatusLevel[0] counts HP points, scaled by their own constant. For example, a base
			// Hp of 1000 with 2 points gives 1000 + 2 × LEVELUP_STATUSUP_POINT_HP.
			this.Hp 	= cd.LevelupData[cd.StatusExpLevel].Hp 	+ (cd.StatusLevel[0] * DbsDataHeader.LEVELUP_STATUSUP_POINT_HP);
			// StatusLevel indices 1, 2 and 3 feed Sp, Atk and Def in that order. Each sum is cast
			// to Int16, so Atk and Def here are limited to the Int16 range even though their
			// fields are Int32, and a sum above 32767 wraps negative.
			this.Sp 	= (Int16)( cd.LevelupData[cd.StatusExpLevel].Sp 	+ (cd.StatusLevel[1] * DbsDataHeader.LEVELUP_STATUSUP_POINT) );
			this.Atk 	= (Int16)( cd.LevelupData[cd.StatusExpLevel].Atk 	+ (cd.StatusLevel[2] * DbsDataHeader.LEVELUP_STATUSUP_POINT) );
			this.Def 	= (Int16)( cd.LevelupData[cd.StatusExpLevel].Def 	+ (cd.StatusLevel[3] * DbsDataHeader.LEVELUP_STATUSUP_POINT) );
	
			// Normal and charge attack powers are copied from the row without any point bonus.
			this.Attack1 = cd.LevelupData[cd.StatusExpLevel].Attack1;
			this.Attack2 = cd.LevelupData[cd.StatusExpLevel].Attack2;
			this.Attack3 = cd.LevelupData[cd.StatusExpLevel].Attack3;
			this.Attack4 = cd.LevelupData[cd.StatusExpLevel].Attack4;
			this.Attack5 = cd.LevelupData[cd.StatusExpLevel].Attack5;
			
			this.ChargeAttack1 = cd.LevelupData[cd.StatusExpLevel].Charge1;
			this.ChargeAttack2 = cd.LevelupData[cd.StatusExpLevel].Charge2;
			
			// Only two special-attack revisions come from the table; the third stays as loaded
			// from the file.
			this.SpecialAttackRevision1 = cd.LevelupData[cd.StatusExpLevel].SpecialAttack1;
			this.SpecialAttackRevision2 = cd.LevelupData[cd.StatusExpLevel].SpecialAttack2;
			
			this.KidanAttack = cd.LevelupData[cd.StatusExpLevel].KidanAttack;
			this.ChargeKidanAttack = cd.LevelupData[cd.StatusExpLevel].ChargeKidanAttack;
			
			// Sets the value that otherwise stays at its initializer of 10.
			this.SpecialMissSp = cd.LevelupData[cd.StatusExpLevel].SpecialMissSp;
		}

	    /// <summary>
	    /// Returns the side name for the first kidan's spawn point, based on KidanPosition1.
	    /// </summary>
	    public String getRashKidanA()
	    {
	    	return this.getBone(GETBONETYPE.kidanA);
	    }
	    /// <summary>
	    /// Same lookup as getRashKidanA, but using KidanPosition2.
	    /// </summary>
	    public String getRashKidanB()
	    {
	    	return this.getBone(GETBONETYPE.kidanB);
	    }
	    /// <summary>
	    /// Side name for the charge kidan's hand, taken from ChargeKidanPosition1.
	    /// </summary>
	    public String getChageHandName()
	    {
	    	return this.getBone(GETBONETYPE.chargehand);
	    }
	    /// <summary>
	    /// Two steps: first pick the stored position byte for the requested slot, then map that
	    /// code to a name. For example, KidanPosition2 = 1 requested through kidanB returns "left".
	    /// </summary>
	    private String getBone(GETBONETYPE name)
	    {
	    	int num = 0;
	    	switch(name)
	    	{
		    	case GETBONETYPE.kidanA: num = this.KidanPosition1;	break;
		    	case GETBONETYPE.kidanB: num = this.KidanPosition2;	break;
		    	case GETBONETYPE.chargehand: num = this.ChargeKidanPosition1;	break;
	    	}	
	    	
	    	// Only codes 0–2 have names; a file byte such as 3 or 255 falls through to "none".
	    	switch(num)
	    	{
		    	case 0 : return "right";
		    	case 1 : return "left";
		    	case 2 : return "face";
	    	}
	    	
	    	return "none";
	    	
	    }
	    /// <summary>
	    /// Private selector used only to route the three public getters through getBone.
	    /// </summary>
	    private enum GETBONETYPE
	    {
	    	kidanA,
	    	kidanB,
	    	chargehand,
	    }
    }
}
