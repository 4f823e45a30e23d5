/*
 * Holds one quest's settings and enemy groups, parsed from a fixed-layout record in a binary
 * TextAsset. DataLoadSetByte must run before the lookup methods, because the enemy array's slots
 * stay null until it fills them. The lookups treat the groups as consecutive runs: a zero-based
 * spawn index is walked through each group's Count to find the group it falls in.
 */
using System;
using UnityEngine;

namespace Zalledex.dbsp {
	public class DbsQuestData {
		public byte Stage;
		public byte PlayerModelNo;
		public short Exp;
		public short FastExp;
		public short QuestCount;
		public float MaxTime;
		public byte ShowCondition;
		public byte QuestLocal;
		public byte BattleIcon;
		public byte Bgm1;
		public byte Bgm2;
		public byte QuestContents;
		public byte QuestEnemy;
		public DbsQuestEnemyData[] enemy = new DbsQuestEnemyData[DbsDataHeader.QUEST_ENEMY_MAX];
		public string QuestName;
		public byte QuestLoadMode;
		public byte QuestLoadBg;
		public byte QuestLoadFont;
		public byte GetCollection;
		public byte TutorialID;
		public byte StageClearNo;
		
		public DbsQuestData() {
		}
		
		/// <summary>
		/// Reads 23 + 3×QUEST_ENEMY_MAX bytes starting at Offset. Offset is passed by value, so the
		/// caller must advance its own position by that size. BitConverter reads in the platform's
		/// byte order.
		/// </summary>
		public void DataLoadSetByte(TextAsset BinaryFile, int Offset){
			Stage = BinaryFile.bytes[Offset];
			Offset ++;
			
			PlayerModelNo = BinaryFile.bytes[Offset];
			Offset ++;
			
			Exp = System.BitConverter.ToInt16(BinaryFile.bytes, Offset);
			Offset += 2;
			
			FastExp = System.BitConverter.ToInt16(BinaryFile.bytes,Offset);
			Offset += 2;

			QuestCount = System.BitConverter.ToInt16(BinaryFile.bytes,Offset);
			Offset += 2;
			
			// Stored as a 16-bit integer and widened to float, so MaxTime is always a whole
			// number.
			MaxTime = System.BitConverter.ToInt16(BinaryFile.bytes,Offset);
			Offset += 2;
			
			ShowCondition = BinaryFile.bytes[Offset];
			Offset ++;
			
			QuestLocal = BinaryFile.bytes[Offset];
			Offset ++;
			
			BattleIcon = BinaryFile.bytes[Offset];
			Offset ++;
			
			Bgm1 = BinaryFile.bytes[Offset];
			Offset ++;
			
			Bgm2 = BinaryFile.bytes[Offset];
			Offset ++;
			
			QuestContents = BinaryFile.bytes[Offset];
			Offset ++;
			
			QuestEnemy = BinaryFile.bytes[Offset];
			Offset ++;

			for(int i=0;i<DbsDataHeader.QUEST_ENEMY_MAX;i++){
				enemy[i] = new DbsQuestEnemyData();
				enemy[i].EnemyNo = BinaryFile.bytes[Offset];
				Offset ++;
				enemy[i].Count = BinaryFile.bytes[Offset];
				Offset ++;
				enemy[i].EnemyAiNo = BinaryFile.bytes[Offset];
				Offset ++;
			}
			
			QuestLoadMode = BinaryFile.bytes[Offset];
			Offset ++;
			
			QuestLoadBg = BinaryFile.bytes[Offset];
			Offset ++;
			
			QuestLoadFont = BinaryFile.bytes[Offset];
			Offset ++;
			
			GetCollection = BinaryFile.bytes[Offset];
			Offset ++;
			
			TutorialID = BinaryFile.bytes[Offset];
			Offset ++;
			
			StageClearNo = BinaryFile.bytes[Offset];
			Offset ++;
			
			// For this quest kind, the stored QuestCount is replaced by the total of all groups'
			// counts.
			if(QuestContents == (byte)DbsCommon.QuestContentsKind.SCAL_KILL){
				QuestCount = 0;
				for(int i=0;i<DbsDataHeader.QUEST_ENEMY_MAX;i++){
					QuestCount += enemy[i].Count;
				}
			}
		}
		
		public void debugPrint(){
		}
		
		/// <summary>
		/// With counts 3 and 2, index 4 skips the first group, drops to 1 and lands in the second
		/// group. An index at or past the total returns -1, while getAINo returns 0 in that case.
		/// </summary>
		public int getEnemyNo(int count){
			for(int i=0;i<enemy.Length;i++){
				if(count < enemy[i].Count){
					return enemy[i].EnemyNo;
				}
				count -= enemy[i].Count;
			}
			return -1;
		}
		
		public int getAINo(int count){
			for(int i=0;i<enemy.Length;i++){
				if(count < enemy[i].Count){
					return enemy[i].EnemyAiNo;
				}
				count -= enemy[i].Count;
			}
			return 0;
		}
		
		public bool isLastBGM(int count){
			int NowSet = 0;
			for(;NowSet<enemy.Length;NowSet++){
				if(count < enemy[NowSet].Count){
					break;
				}
				count -= enemy[NowSet].Count;
			}
			// A group index of 4 or more counts as last; otherwise the group is last only when the
			// next slot is empty.
			if(NowSet >= 4) return true;
			if(enemy[NowSet + 1].isEnmpty() == false) return false;
			return true;
		}
		
		public bool isTimeOverWin(){
			if(QuestContents == (byte)DbsCommon.QuestContentsKind.SCAL_SURVIVE){
				return true;
			}
			return false;
		}
	}
	
	public class DbsQuestEnemyData {
		public byte EnemyNo;
		public byte Count;
		public byte EnemyAiNo;
		
		public DbsQuestEnemyData() {
		}
		
		public bool isEnmpty(){
			// EnemyNo 255 marks an unused slot.
			if(EnemyNo == 255) return true;
			return false;
		}
	}
}
