/*
 * Holds one collection record: a float zoom and five byte fields.
 */
using UnityEngine;
using System;

namespace Zalledex.dbsp
{
	public class DbsCollectionData {
		
		public float Zoom;
		public byte GetSpecial = 0;
		public byte GetQuest = 0;
		public byte Enemy1 = 0;
		public byte Enemy2 = 0;
		public byte Enemy3 = 0;

		public DbsCollectionData ()
		{
		}
		
		/// <summary>
		/// Reads 9 bytes from Offset: 4 for Zoom in machine byte order, then one byte per field;
		/// Offset is a copy, so the caller advances it.
		/// </summary>
		public void DataLoadSetByte(TextAsset BinaryFile, int Offset) {
			this.Zoom = BitConverter.ToSingle(BinaryFile.bytes, Offset);Offset+=4;
			this.GetSpecial = BinaryFile.bytes[Offset++];
			this.GetQuest = BinaryFile.bytes[Offset++];
			this.Enemy1 = BinaryFile.bytes[Offset++];
			this.Enemy2 = BinaryFile.bytes[Offset++];
			this.Enemy3 = BinaryFile.bytes[Offset++];
		}
		
	}
}
