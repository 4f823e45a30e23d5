using System;
using UnityEngine;

namespace Zalledex.dbsp {
	/// <summary>
	/// One special move: its damage, ki cost, effects and the gesture and distance it needs.
	/// </summary>
	public class DbsSpecialData {
		public int Attack;
		public int UsePower;
		public int SpecialEffect1;
		public int SpecialEffect2;
		public int SpecialEffect3;
		public int SpecialEffect4;
		public byte QteType;
		public byte GesTure;
		public byte UseDistance;	// 0:近距離 1:遠距離 2:両方
		public byte EffectBoon;
		public string SpecialName;

		public DbsSpecialData() {
		}

		/// <summary>
		/// Reads one 28-byte record at Offset: six 32-bit values, then four single bytes.
		/// </summary>
		public void DataLoadSetByte(TextAsset BinaryFile, int Offset){
			Attack = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			UsePower = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			SpecialEffect1 = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			SpecialEffect2 = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			SpecialEffect3 = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			SpecialEffect4 = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
			Offset += 4;

			QteType = BinaryFile.bytes[Offset];
			Offset ++;

			GesTure = BinaryFile.bytes[Offset];
			Offset ++;

			UseDistance = BinaryFile.bytes[Offset];
			Offset ++;

			EffectBoon = BinaryFile.bytes[Offset];
			Offset ++;
		}

		/// <summary>
		/// True when the move can be used at this distance (UseDistance 2 allows both).
		/// </summary>
		public bool checkDistance(DbsActorHeader.DistanceMode mode){
			if(UseDistance == 2) return true;
			return UseDistance == (byte)mode;
		}

		/// <summary>
		/// True when the drawn gesture's name is this move's gesture number; "none" never is.
		/// </summary>
		public bool checkGesture(string name){
			int no;
			if(!int.TryParse(name, out no)) return false;
			return no == GesTure;
		}
	}
}
