using System;
using UnityEngine;

namespace Zalledex.dbsp {
	/// <summary>
	/// One QTE shape: the gesture numbers the player may draw, the first one being the main one.
	/// </summary>
	public class DbsGestureData {
		public int[] Gesture = new int[5];

		public DbsGestureData() {
		}

		/// <summary>
		/// Reads one 20-byte record at Offset: five 32-bit gesture numbers.
		/// </summary>
		public void DataLoadSetByte(TextAsset BinaryFile, int Offset){
			for(int i=0;i<5;i++){
				Gesture[i] = System.BitConverter.ToInt32(BinaryFile.bytes, Offset);
				Offset += 4;
			}
		}

		public int[] getGestureData(){
			return Gesture;
		}
	}
}
