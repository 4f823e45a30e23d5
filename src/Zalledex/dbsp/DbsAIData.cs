/*
 * Holds an enemy AI definition and its switchable behaviour profiles in one class. A container
 * instance gets an id and a slot array from InitAiList, and each slot is a profile filled by
 * LoadListAIByte from a binary asset. At runtime, checkAIUpdate and getNowAi compare a value
 * against the profiles' conditions thresholds to move through slots 0, 1 and 2. Each profile
 * carries the near and far weights, the combo chances and the precomputed weight totals that the
 * actor AI rolls against.
 */
namespace Zalledex.dbsp
{
	using UnityEngine;

	public class DbsAIData
	{

		/// <summary>
		/// These three fields are used only on the container instance; nowaiindex records which
		/// slot getNowAi last returned.
		/// </summary>
		public int				EnemyAiNo;
		public int				nowaiindex;
		/// <summary>
		/// checkAIUpdate and getNowAi read slots 1 and 2 directly, so the list needs at least three
		/// loaded entries.
		/// </summary>
		public DbsAIData[]		list;

		/// <summary>
		/// Threshold for entering this profile: it applies when the tested value is at or below it.
		/// </summary>
		public int				conditions;
		public float			cycle_thinking;
		public int				max_comb;
		public int[]			prob_comb;
		public int				prob_idol;
		public int				prob_nomal_attack;
		public int				prob_charge_attack;
		public int				prob_guard;
		public int				prob_repel;
		public int				prob_avoid;
		public int				prob_move;
		public int				prob_chage_ki;
		public int				prob_escape;
		public int				prob_special;

		public int[]			prob_comb2;
		public int				prob_idol2;
		public int				prob_nomal_attack2;
		public int				prob_charge_attack2;
		public int				prob_guard2;
		public int				prob_repel2;
		public int				prob_avoid2;
		public int				prob_move2;
		public int				prob_chage_ki2;
		public int				prob_escape2;
		public int				prob_special2;

		public int				qte_counter_shoot;
		public int				qte_counter_attack;
		public int				qte_avoid;
		public int				qte_guard;
		public int				qte_general;

		private int[]			prob_near;
		private int[]			prob_far;
		public int				prob_nearmax;
		public int				prob_farmax;

		public void InitAiList( int id,int count )
		{
			EnemyAiNo	 = id;
			list		 = new DbsAIData[count];
		}

		public void LoadListAIByte( int index,TextAsset BinaryFile, int Offset )
		{
			// Offset is passed by value, so the caller must advance its own offset by each
			// record's size.
			list[index]				= new DbsAIData();
			list[index].LoadDataByte( BinaryFile,Offset );
		}


		public void LoadDataByte( TextAsset BinaryFile, int Offset )
		{
			// A null asset leaves every field at its default, with no combo arrays.
			if( BinaryFile == null)
				return ;

			// Reads 30 consecutive bytes per profile, each as an unsigned value from 0 to 255.
			conditions							= BinaryFile.bytes[ Offset++ ];
			// Stored in tenths of a second, so a byte of 15 gives a cycle of 1.5 seconds.
			cycle_thinking						= BinaryFile.bytes[ Offset++ ] / 10f;
			max_comb							= 4;
			prob_comb							= new int[max_comb];
			prob_comb[0]						= BinaryFile.bytes[ Offset++ ];
			prob_comb[1]						= BinaryFile.bytes[ Offset++ ];
			prob_comb[2]						= BinaryFile.bytes[ Offset++ ];
			prob_comb[3]						= BinaryFile.bytes[ Offset++ ];
			prob_idol							= BinaryFile.bytes[ Offset++ ];
			prob_nomal_attack					= BinaryFile.bytes[ Offset++ ];
			prob_charge_attack					= BinaryFile.bytes[ Offset++ ];
			prob_guard							= BinaryFile.bytes[ Offset++ ];
			prob_repel							= BinaryFile.bytes[ Offset++ ];
			prob_avoid							= BinaryFile.bytes[ Offset++ ];
			prob_move							= BinaryFile.bytes[ Offset++ ];
			prob_chage_ki						= BinaryFile.bytes[ Offset++ ];
			prob_escape							= BinaryFile.bytes[ Offset++ ];
			prob_special						= BinaryFile.bytes[ Offset++ ];

			prob_comb2							= new int[max_comb];
			prob_comb2[0]						= BinaryFile.bytes[ Offset++ ];
			prob_comb2[1]						= BinaryFile.bytes[ Offset++ ];
			prob_comb2[2]						= BinaryFile.bytes[ Offset++ ];
			prob_comb2[3]						= BinaryFile.bytes[ Offset++ ];
			prob_idol2							= BinaryFile.bytes[ Offset++ ];
			prob_nomal_attack2					= BinaryFile.bytes[ Offset++ ];
			prob_charge_attack2					= BinaryFile.bytes[ Offset++ ];
			prob_guard2							= BinaryFile.bytes[ Offset++ ];
			prob_repel2							= BinaryFile.bytes[ Offset++ ];
			prob_avoid2							= BinaryFile.bytes[ Offset++ ];
			prob_move2							= BinaryFile.bytes[ Offset++ ];
			prob_chage_ki2						= BinaryFile.bytes[ Offset++ ];
			prob_escape2						= BinaryFile.bytes[ Offset++ ];
			prob_special2						= BinaryFile.bytes[ Offset++ ];

			// The near total leaves out repel and move, and the far total leaves out avoid,
			// matching exactly the weights that the actor AI subtracts in each range.
			prob_nearmax = prob_idol+prob_nomal_attack+prob_charge_attack+prob_guard+prob_avoid+prob_chage_ki+prob_escape+prob_special;
			prob_farmax  = prob_idol2+prob_nomal_attack2+prob_charge_attack2+prob_guard2+prob_repel2+prob_move2+prob_chage_ki2+prob_escape2+prob_special2;
		}

		public void LoadDataByteQte( TextAsset BinaryFile, int Offset )
		{
			// Reads five consecutive bytes into the quick-time-event values.
			qte_counter_shoot = BinaryFile.bytes[ Offset++ ];
			qte_counter_attack= BinaryFile.bytes[ Offset++ ];
			qte_avoid		  = BinaryFile.bytes[ Offset++ ];
			qte_guard		  = BinaryFile.bytes[ Offset++ ];
			qte_general		  = BinaryFile.bytes[ Offset++ ];
		}

		/// <summary>
		/// Reports whether the next profile's threshold has been reached. Slot 2 never changes, and
		/// slot 0 checks only slot 1's threshold. With thresholds 60 and 30, a value of 25 at slot
		/// 0 returns true and getNowAi then jumps straight to slot 2.
		/// </summary>
		public bool checkAIUpdate( int hp )
		{
			if( nowaiindex == 2 )
				return false;

			else if( nowaiindex == 1 ){
				if( hp <= list[2].conditions ){
					return true;
				}else{
					return false;
				}
			}else if( nowaiindex == 0 ){
				if( hp <= list[1].conditions ){
					return true;
				}else{
					return false;
				}
			}

			return false;
		}

		public DbsAIData getNowAi( int hp )
		{
			// The lowest bands are tested first, so slot 2 wins whenever both thresholds match;
			// slot 0's own conditions value is never read.
			if( hp <= list[2].conditions ){
				nowaiindex = 2;
				return list[2];
			}

			else if( hp <= list[1].conditions ){
				nowaiindex = 1;
				return list[1];
			}

			nowaiindex = 0;
			return list[0];
		}

	}

}
