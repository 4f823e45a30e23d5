/*
 * One row of the growth table, filled from a binary TextAsset by DataLoadSetByte, which reads the
 * fields in declaration order at fixed positions; nothing here checks or converts the values.
 */
using System;
using UnityEngine;

namespace Zalledex.dbsp {
	/// <summary>
	/// One level of the player's growth table: the Exp that reaches it and the stats it gives.
	/// </summary>
	public class DbsLevelupData {
		public int Exp;
		public int Hp;
		public short Sp;
		public short Atk;
		public short Def;
		public short Attack1;
		public short Attack2;
		public short Attack3;
		public short Attack4;
		public short Attack5;
		public short Charge1;
		public short Charge2;
		public short SpecialAttack1;
		public short SpecialAttack2;
		public short KidanAttack;
		public short ChargeKidanAttack;
		public short SpecialMissSp;
		public short LevelCap;

		public DbsLevelupData() {
		}

		/// <summary>
		/// Reads one 40-byte record at Offset: two 32-bit values, then sixteen 16-bit values, in
		/// the order of the fields above.
		/// </summary>
		public void DataLoadSetByte(TextAsset BinaryFile, int Offset){
			// Offset is a local copy, so the caller never sees it move; each read advances it by
			// the field's size, so reordering these reads or the fields shifts every later value.
			Exp = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			Hp = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			// The 16-bit fields start at byte 8: Sp at 8, Atk at 10, Def at 12, Attack1 at 14, up
			// to LevelCap at 38.
			Sp = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Atk = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Def = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Attack1 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Attack2 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Attack3 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Attack4 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Attack5 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Charge1 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			Charge2 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			SpecialAttack1 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			SpecialAttack2 = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			KidanAttack = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			ChargeKidanAttack = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			SpecialMissSp = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;

			// BitConverter reads in the machine's byte order and throws when fewer bytes remain
			// than the field needs, so a record cut short at the end of the file fails rather than
			// reading zeros.
			LevelCap = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;
		}
	}
}
