/*
 * Holds game-wide tables as public static fields: save-data marker strings, size limits for
 * quests, level-ups, enemies and other data, and name lists for models, maps, effects and icons.
 * Enemy model numbers 0 to 20 line up with positions in ModelName and IconTbl2, and ENEMY_MODEL_NO
 * gives one of those numbers for each of its 230 entries. No field is readonly or const, so any
 * code can reassign a value at run time and every later reader sees the change. Static
 * initializers run top to bottom when the class is first used, which is why the model constants
 * come before the array that reads them.
 */
namespace Zalledex.dbsp
{
	using System;

	/// <summary>
	/// Has no instance members; every value is reached through the class name.
	/// </summary>
	public class DbsDataHeader
	{
		/// <summary>
		/// Holds the same text as SaveAssetDataCHKSAM, but the two are separate fields, so editing
		/// one leaves the other unchanged.
		/// </summary>
		public static String SaveDataCHKSAM = "DbSP_100228";
		
		public static String SaveAssetDataCHKSAM = "DbSP_100228";

		public static int QUEST_MAX = 178;

		public static int LEVELUP_MAX = 100;

		public static int LEVELUP_STATUSUP_MAX = 5;

		/// <summary>
		/// The HP value is ten times the general value: 500 against 50.
		/// </summary>
		public static int LEVELUP_STATUSUP_POINT_HP = 500;

		public static int LEVELUP_STATUSUP_POINT = 50;

		public static int COLLECTION_MAX = 60;

		public static int SHOP_MAX = 10;
		
		public static int AI_MAX = 92;

		/// <summary>
		/// Equals the length of ENEMY_MODEL_NO (63 + 13 + 40 + 57 + 57 = 230), so indices into that
		/// table run 0 to 229; adding or removing entries there without changing this number puts
		/// the two out of step.
		/// </summary>
		public static int ENEMY_MAX = 230;
		
		public static int SPECIAL_MAX = 157;

		public static int GESTURE_MAX = 10;
		
		/// <summary>
		/// These _DATA_MAX values are separate numbers from the matching _MAX counts above, for
		/// example QUEST_MAX is 178 while QUEST_DATA_MAX is 38; neither is computed from the other.
		/// </summary>
		public static int QUEST_DATA_MAX = 38;

		public static int LEVELUP_DATA_MAX = 40;

		public static int COLLECTION_DATA_MAX = 12;

		public static int AI_DATA_MAX = 98;

		public static int ENEMY_DATA_MAX = 68;
		
		public static int ENEMY_PERSONAL_DATA_MAX = 136;
		
		public static int SPECIAL_DATA_MAX = 28;
		
		public static int GESTURE_DATA_MAX = 20;		
		
		public static int STAGE_MAX = 10;
		
		public static int QUEST_ENEMY_MAX = 5;
		
		/// <summary>
		/// Equals 63, the size of the first block of ENEMY_MODEL_NO (21 models times three), so
		/// index 63 is the first entry of the 13-entry FRIEZASOLDIER run that follows it.
		/// </summary>
		public static int SPECRAL_PLAYER_TOP = 63;

		/// <summary>
		/// Model numbers run 0 to 20 without gaps and match positions in ModelName and IconTbl2,
		/// for example ENEMYMODEL_CELL is 11 and ModelName[11] is "cell_3"; a new model needs the
		/// next number here plus an entry at that position in both arrays.
		/// </summary>
		public static int ENEMYMODEL_SAIBAIMAN = 0;
		
		public static int ENEMYMODEL_FRIEZASOLDIER = 1;
		
		public static int ENEMYMODEL_DODORIA = 2;
		
		public static int ENEMYMODEL_ZARBON = 3;
		
		public static int ENEMYMODEL_RECOOME = 4;
		
		public static int ENEMYMODEL_GINYU = 5;
		
		public static int ENEMYMODEL_FRIEZA1 = 6;
		
		public static int ENEMYMODEL_FRIEZA4 = 7;
		
		public static int ENEMYMODEL_CELLJR = 8;
		
		public static int ENEMYMODEL_ANDROID16 = 9;
		
		public static int ENEMYMODEL_ANDROID18 = 10;
		
		public static int ENEMYMODEL_CELL = 11;
		
		public static int ENEMYMODEL_BUU0 = 12;
		
		public static int ENEMYMODEL_BUU3 = 13;
		
		public static int ENEMYMODEL_PICCOLO = 14;
		
		public static int ENEMYMODEL_KRILLIN = 15;
		
		public static int ENEMYMODEL_BEGETA = 16;
		
		public static int ENEMYMODEL_BROLLY = 17;
		
		public static int ENEMYMODEL_BIRZ = 18;
		
		public static int ENEMYMODEL_SGOKU = 19;
		
		public static int ENEMYMODEL_GOKU = 20;
		
		/// <summary>
		/// Gives a model number for each enemy index, in five blocks: all 21 models three times
		/// each (63 entries), thirteen FRIEZASOLDIER entries, twenty models twice each without
		/// ANDROID16 (40), then models 0 to 18 three times each, twice over (57 each). Because the
		/// initializer reads the ENEMYMODEL_ fields, those fields must stay declared above it;
		/// moved below, they would still hold 0 when this runs and every entry would become
		/// SAIBAIMAN.
		/// </summary>
		public static int[] ENEMY_MODEL_NO = new int[]
		{
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_CELL,
			ENEMYMODEL_CELL,
			ENEMYMODEL_CELL,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_SGOKU,
			ENEMYMODEL_SGOKU,
			ENEMYMODEL_SGOKU,
			ENEMYMODEL_GOKU,
			ENEMYMODEL_GOKU,
			ENEMYMODEL_GOKU,

			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			
			
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_CELL,
			ENEMYMODEL_CELL,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_SGOKU,
			ENEMYMODEL_SGOKU,
			ENEMYMODEL_GOKU,
			ENEMYMODEL_GOKU,
			
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_CELL,
			ENEMYMODEL_CELL,
			ENEMYMODEL_CELL,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_BIRZ,
			
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_SAIBAIMAN,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_FRIEZASOLDIER,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_DODORIA,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_ZARBON,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_RECOOME,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_GINYU,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA1,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_FRIEZA4,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_CELLJR,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID16,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_ANDROID18,
			ENEMYMODEL_CELL,
			ENEMYMODEL_CELL,
			ENEMYMODEL_CELL,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU0,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_BUU3,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_PICCOLO,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_KRILLIN,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BEGETA,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BROLLY,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_BIRZ,
			ENEMYMODEL_BIRZ
		};
		
		/// <summary>
		/// Has 21 entries in the same order as the ENEMYMODEL_ numbers, so a value taken from
		/// ENEMY_MODEL_NO picks its name directly, for example 7 gives "frieza_4"; inserting an
		/// entry mid-list would shift every later model onto the wrong name.
		/// </summary>
		public static string[] ModelName = new String[]
		{
			"saibamen",
			"frieza_soldier",
			"dodoria",
			"zarbon_0",
			"recoome",
			"ginyu",
			"frieza_1",
			"frieza_4",
			"cell_jr",
			"android_16",
			"android_18",
			"cell_3",
			"buu_0",
			"buu_3",
			"piccolo",
			"krillin",
			"vegeta_3",
			"brolly_2",
			"beers",
			"god",
			"goku_0"
		};

		/// <summary>
		/// Six entries, so valid indices are 0 to 5.
		/// </summary>
		public static string[] MapName = new String[]
		{
			"kouya",
			"namek",
			"cell",
			"ruins",
			"kai",
			"namek_b"
		};
		
		/// <summary>
		/// Names vary in case and some contain spaces or hyphens, such as "crash 1" and
		/// "S-kamehameha", so any match against them has to use the exact text; inserting a name in
		/// the middle shifts the index of every entry after it, while appending at the end keeps
		/// existing indices.
		/// </summary>
		public static string[] EffectName = new string[]
		{
			"aura_1",
			"aura_2",
			"aura_3",
			"aura_4",
			"burst_E0",
			"burst_E1",
			"burst_E2",
			"burst_E3",
			"burst_E4",
			"burst_L0",
			"burst_L1",
			"burst_L2",
			"burst_L3",
			"burst_L4",
			"burst_S0",
			"burst_S1",
			"burst_S2",
			"burst_S3",
			"burst_S4",
			"charge",
			"conflict",
			"crash",
			"death_beam1",
			"death_beam2",
			"energy_cannon_GREEN1",
			"energy_cannon_GREEN2",
			"energy_cannon_PINK1",
			"energy_cannon_PINK2",
			"energy_cannon_YELLOW1",
			"energy_cannon_YELLOW2",
			"explosion",
			"Hit_Normal",
			"hit_small",
			"kaiouken1",
			"kaiouken2",
			"kamehame1",
			"kamehame2",
			"kidame",
			"kidame0",
			"kidame0_end",
			"kidame2",
			"kidame2_end",
			"kidame3",
			"kidame3_end",
			"kidame4",
			"kidame4_end",
			"kidame_camera",
			"kidame_end",
			"kidan0_ball",
			"kidan0_fire",
			"kidan1_ball",
			"kidan1_fire",
			"kidan2_ball",
			"kidan2_fire",
			"kidan3_ball",
			"kidan3_fire",
			"kidan4_ball",
			"kidan4_fire",
			"kidan5_ball",
			"kidan5_fire",
			"kidan6_ball",
			"kidan6_fire",
			"kidan7_ball",
			"kidan7_fire",
			"kidan_hit",
			"line01",
			"line02",
			"line03",
			"line04",
			"makan1",
			"makan2",
			"S-kamehameha",
			"S-kamehameha2",
			"S-ki_charge0",
			"S-ki_charge1",
			"S-ki_charge2",
			"S-ki_charge3",
			"S-kidan0_ball",
			"S-kidan0_fire",
			"S-kidan1_fire",
			"S-kidan2_ball",
			"S-kidan2_fire",
			"S-kidan3_ball",
			"S-kidan3_fire",
			"S-kidan4_ball",
			"S-kidan4_fire",
			"S-kidan5_ball",
			"S-kidan5_fire",
			"S-kidan6_ball",
			"S-kidan6_fire",
			"S-kidan7_ball",
			"S-kidan7_fire",
			"guard",
			"hit_large",
			"bomber_buu1",
			"bomber_buu2",
			"bomber_cell1",
			"bomber_cell2",
			"bomber_recoome1",
			"bomber_recoome2",
			"charge_L",
			"charge_M",
			"charge_M2",
			"charge_S",
			"charge_S2",
			"crash 1",
			"crash 2",
			"explosion_large",
			"genki_tame",
			"kidan_repel",
			"kienzan1",
			"kienzan1_pink",
			"kienzan2",
			"kienzan2_pink",
			"kienzan3",
			"kienzan3_pink",
			"koudan omega1",
			"koudan omega2",
			"koudan2",
			"koudan2_bigban1",
			"koudan2_bigban2",
			"koudan2_bigban3",
			"koudan2_death1",
			"koudan2_death2",
			"koudan2_planet1",
			"koudan2_planet2",
			"koudan2flash",
			"koudan2flash_death",
			"koudan2flash_planet",
			"maximum1",
			"maximum2",
			"Pgurd",
			"burst_L0B",
			"burst_L1B",
			"burst_L2B",
			"burst_L3B",
			"burst_L4B"
		};
		
		/// <summary>
		/// Holds seven values, the same count as StatusIcon has entries.
		/// </summary>
		public static int[] IconTbl = new int[]
		{
			6, 2, 6, 3, 4, 6,
			6
		};

		/// <summary>
		/// Has 21 entries, one for each model number, so IconTbl2[n] and ModelName[n] belong to the
		/// same model number n; the names here are capitalised differently from ModelName and are
		/// not interchangeable with it.
		/// </summary>
		public static string[] IconTbl2 = new String[]
		{
			"Saibamen",
			"Frieza_soldier",
			"Dodoria",
			"Zarbon",
			"Recoome",
			"Ginyu",
			"Frieza1",
			"Frieza2",
			"Cell_Jr",
			"Android18",
			"Android18",
			"Cell",
			"Buu1",
			"Buu2",
			"Piccolo",
			"Krillin",
			"Vegeta",
			"Brolly",
			"Beers",
			"God",
			"Vegeta"
		};
		
		/// <summary>
		/// Six numbered "on" names at indices 0 to 5, followed by a single "off" name at index 6.
		/// </summary>
		public static string[] StatusIcon = new string[]
		{
			"status_hissatu_on1",
			"status_hissatu_on2",
			"status_hissatu_on3",
			"status_hissatu_on4",
			"status_hissatu_on5",
			"status_hissatu_on6",
			"status_hissatu_off"
		};
	}
}
