/*
 * Holds the game's shared state as one persistent Unity object: progress, options and collection
 * flags saved to a binary file, tables read from Resources binaries, and battle data for the
 * current quest. On Start it resets the saved fields to defaults, reads the save file over them,
 * loads the progress and text tables, rebuilds kill-card counts and the experience level, then
 * starts the first scene. LoadSetBattleData reloads battle data from StageNo and QuestNo and needs
 * ProgressQuestData to be loaded first. Save and Load write and read the same field order and
 * check it with a header string and a running total.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using Zalledex.dbsp;

///共通データ
public class DbsCommonData : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake. Other scripts reach it through GetInstance, which returns null until
	/// that Awake has run.
	/// </summary>
	private static DbsCommonData instance;

	///ゲーム進行情報
	public int StageNo;
	public int QuestNo;
	public int QuestDataNo;
	public int QuestSelectChk;
	/// <summary>
	/// Allocated with 300 bytes in Awake rather than here, so SeveDataInit and Load rely on Awake
	/// having run first. Save and Load each move exactly 300 bytes.
	/// </summary>
	public byte[] QuestOpen = null;
	public bool StageClearReq;
	
	public int BgmNo;
	public int KillCardSetPos;
	
	public int AddStatusExp;
	public int StatusExp;
	public int StatusExpLevel;
	
	public int DragonBallAllGetCount;
	public int DbGetMode;

	public double Old_latitude;
	public double Old_longitude;
	public double Old2_latitude;
	public double Old2_longitude;

	public int DragonBallNo;

	public int DistanceChk;
	public int SenzGetMode;
	public int SenzCount;
	
	public byte[] CollectionGetList;
	public byte CollectionGetMax;
	public byte SelectCollectionGet;
	
	public bool QuestStart;
	public float ScrollOffset;
	public float ScrollOffsetPoint;
	
	public DbsQuestData[] ProgressQuestData;
	public DbsLevelupData[] LevelupData;
	public DbsCollectionData[] CollectionData;
	public DbsGestureData[] GestureData;
	public DbsSpecialData[] SpecialData;
	public DbsQuestData QuestData;
	public DbsAIData[] AIData;
	public DbsEnemyData[] EnemyData;
	public DbsEnemyData PlayerData;
	public int EnemyMaxCount;
	
	/// <summary>
	/// One slot per stage. LoadSetProgressData fills it by counting the ProgressQuestData entries
	/// whose Stage equals the index.
	/// </summary>
	public int[] StageQuestCount = new int[DbsDataHeader.STAGE_MAX];

	///初期データ
	public byte[] StageOpen = new byte[] {1,1,1,3,3,3,0,0,0,0};

	/// <summary>
	/// 0xFF here, in KillCardSetNo and in GetCollectionNo marks "no entry". DebugInit skips any
	/// KillCardSetNo slot that holds 0xFF.
	/// </summary>
	public byte StageClearNo = 0xFF;
	public bool OptionBgm = true;
	public bool OptionSe = true;
	public double BgmVolMax = 0.5;
	public double SeVolMax = 0.8;
	
	public byte[] KillCardGetFlg = new byte[6];
	public byte[] KillCardSetNo = new byte[2] { 0xFF, 0xFF };

	public int[] StatusLevel = new int[4];
	public int[] AddStatusLevel = new int[4];
	
	public byte[] DragonBall = new byte[7];

	public byte GetCollectionNo = 0xFF;
	/// <summary>
	/// Starts at COLLECTION_MAX, one past the last collection index. SeveDataInit restores the same
	/// value.
	/// </summary>
	public byte CollectionSelectNo = (byte)DbsDataHeader.COLLECTION_MAX;
	public int CollectionMax = DbsDataHeader.COLLECTION_MAX;
	/// <summary>
	/// Per-collection state byte; the code here tests it for 0, 1 and 2. Loops bounded by
	/// COLLECTION_MAX index it, so COLLECTION_MAX must not exceed the 100 bytes that Save and Load
	/// move.
	/// </summary>
	public byte[] GetColection = new byte[100];
	public bool[] HelpMessage = new bool[10];

	///テキストデータ
	public string[] StageName;
	public string[] QuestName;
	public string[] EnemyName;
	public string[] CollectionName;
	public string[] CollectionMess;
	public string[] CollectionSpecial;
	public string[] LoadingMess;
	public string[] LoadingMessRand;
	public string[] MessageWindow;
	public string[] UIHelp;
	public string[] SpecialName;
	
	///戦闘用情報
	public int battlestate;
	public string QuestCondition = "ボスを倒せ";
	
	
	///バトル用
	private int[] D_chk;
	public int inputflag;
	public float MoveDistance;
	public float MoveFlameDistance;
	public float MoveDirection;
	public float ScreenX_Start;
	public float ScreenY_Start;
	public float Screen_Scale = 1.0f;
	/// <summary>
	/// Saved and restored as a length-prefixed string. SeveDataInit resets it to this same initial
	/// value.
	/// </summary>
	public string Uiid = "000000000000000000000000000000000000";


	public static DbsCommonData GetInstance () {
		return instance;
	}
	
	private void Awake() {
		Application.targetFrameRate = 60;
			
		// Keeps a single instance across scene loads. A later copy destroys its own GameObject, so
		// its fields, QuestOpen included, never become the shared state.
		if (null == instance) {
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
			QuestOpen = new byte[300];
		}else
		{
			Destroy(transform.gameObject);
		}
	}
	
	///セーブのみ初期化
	private void SeveDataInit() {
		// Resets every field that Save writes to its first-run value. Start calls it before Load,
		// so a missing, cut-short or mismatched file leaves these values in place. Load calls it
		// again when the stored total fails.
		OptionBgm = true;
		OptionSe = true;
		BgmVolMax = 0.5;
		SeVolMax = 0.8f;
		
		// These values repeat the StageOpen initializer, so a change to one must be made to the
		// other as well.
		StageOpen[0] = 1;
		StageOpen[1] = 1;
		StageOpen[2] = 1;
		StageOpen[3] = 3;
		StageOpen[4] = 3;
		StageOpen[5] = 3;
		StageOpen[6] = 0;
		StageOpen[7] = 0;
		StageOpen[8] = 0;
		StageOpen[9] = 0;
		
		// The count of 300 matches QuestOpen's allocation in Awake.
		for(int i=0;i<300; i++){
			QuestOpen[i] = 0;
		}
		
		StageClearReq = false;

		StageClearNo = 0xFF;

		KillCardSetNo[0] = 0xFF;
		KillCardSetNo[1] = 0xFF;

		for(int i=0;i<4; i++){
			StatusLevel[i] = 0;
		}
		
		AddStatusExp = 0;
		StatusExp = 0;

		for(int i=0;i<7; i++){
			DragonBall[i] = 0;
		}

		DragonBallAllGetCount = 0;
		DbGetMode = 0;

		Old_latitude = 0.0;
		Old_longitude = 0.0;
		Old2_latitude = 0.0;
		Old2_longitude = 0.0;
		
		SenzGetMode = 0;
		SenzCount = 0;
		
		CollectionSelectNo = (byte)DbsDataHeader.COLLECTION_MAX;

		for(int i=0;i<100; i++){
			GetColection [i] = 0;
		}
		
		for(int i=0;i<10; i++){
			HelpMessage[i] = false;
		}

		Uiid = "000000000000000000000000000000000000";
	}
	
	/// 開始時処理
	private void Start () {
		// The order matters. Load needs QuestOpen from Awake and the defaults from SeveDataInit.
		// LoadSetProgressData uses the loaded QuestOpen and GetColection. DebugInit needs
		// LevelupData, CollectionData and ProgressQuestData from LoadSetProgressData.
		SeveDataInit();
		Load();
		LoadSetProgressData();
		DbsFileLoadMng.GetInstance().InitAssetsBandle();

		DebugInit();

		DbsSceneMng.GetInstance().StartDefultScene();
	}

	private void DebugInit () {
		// Loads battle tables for whatever StageNo and QuestNo hold at this point.
		LoadSetBattleData();

		// Kill-card counts are not saved; they are rebuilt from collection state on each start.
		// Each collection in state 2 whose GetSpecial is below 6 adds one to that type, capped at
		// 10.
		KillCardGetFlg[0] = 0;
		KillCardGetFlg[1] = 0;
		KillCardGetFlg[2] = 0;
		KillCardGetFlg[3] = 0;
		KillCardGetFlg[4] = 0;
		KillCardGetFlg[5] = 0;
		for(int i=0;i<DbsDataHeader.COLLECTION_MAX;i++){
			if(GetColection[i] == 2){
				if(CollectionData[i].GetSpecial < 6){
					KillCardGetFlg[CollectionData[i].GetSpecial]++;
					if(KillCardGetFlg[CollectionData[i].GetSpecial] >= 10){
						KillCardGetFlg[CollectionData[i].GetSpecial] = 10;
					}
				}
			}
		}
		// Re-points an equipped card to the top card of its type. Example: with SPECRAL_PLAYER_TOP
		// as T, a slot value of T+23 gives type 2. If type 2 now has 4 cards, the slot becomes
		// T+20+4-1 = T+23.
		if(KillCardSetNo[0] != 0xFF){
			int type = (KillCardSetNo[0] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10;
			KillCardSetNo[0] = (byte)(DbsDataHeader.SPECRAL_PLAYER_TOP + type * 10 + KillCardGetFlg[type] - 1);
		}
		if(KillCardSetNo[1] != 0xFF){
			int type = (KillCardSetNo[1] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10;
			KillCardSetNo[1] = (byte)(DbsDataHeader.SPECRAL_PLAYER_TOP + type * 10 + KillCardGetFlg[type] - 1);
		}

		// StatusExpLevel becomes the last index i+1 whose LevelupData Exp threshold StatusExp
		// reaches. The scan runs upward and stops at the first threshold it misses. Example:
		// thresholds 0, 100, 250 and StatusExp 180 give level 1.
		StatusExpLevel = 0;
		for(int i=0;i<DbsDataHeader.LEVELUP_MAX-1;i++){
			if(StatusExp >= LevelupData[i+1].Exp){
				StatusExpLevel = i+1;
			}else{
				break;
			}
		}
		// Passes the SE volume first, then the BGM volume, each cast from the saved double.
		DbsSoundManager.GetInstance().volUpdata((float)SeVolMax , (float)BgmVolMax);
	}

	public void Save() {

		string filePath;
		int DataCheckSum = 0;
		int CheckSum = 0;
		
		// On iPhone the path drops the last five characters of dataPath, then its last folder, and
		// appends Documents/dbsp.dat. Elsewhere the file sits in persistentDataPath. Load builds
		// the identical path.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			filePath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			filePath = filePath.Substring(0, filePath.LastIndexOf('/'));
			filePath += "/Documents/dbsp.dat";
		}else
		{
			filePath = Application.persistentDataPath + "/dbsp.dat";
		}
		
		// FileMode.Create truncates any existing file, so a write that stops partway leaves a
		// short file, which Load resets to defaults.
		FileStream fs = new  FileStream(filePath, FileMode.Create, FileAccess.Write);
		BinaryWriter w = new BinaryWriter(fs);
		
		fs.Seek (0, SeekOrigin.Begin);
		// The header string goes first, and Load compares it before reading anything else.
		w.Write( DbsDataHeader.SaveDataCHKSAM );

		w.Write(OptionBgm);

		w.Write(OptionSe);
		
		w.Write(BgmVolMax);
		
		w.Write(SeVolMax);

		// Each nonzero stage byte is stored with its index added. Example: StageOpen[4] = 3 is
		// written as 7, and Load subtracts 4; a 0 stays 0. The total uses the unshifted value.
		for(int i=0;i<DbsDataHeader.STAGE_MAX;i++){
			DataCheckSum += StageOpen[i] + i%2 + 2;
			byte bufStage = StageOpen[i];
			if(bufStage != 0)bufStage += (byte)i;
			w.Write(bufStage);
		}
		// Every field added to DataCheckSum here must be added with the same formula, at the same
		// point, in Load. Otherwise every existing file fails the total and is reset.
		for(int i=0;i<300;i++){
			DataCheckSum += QuestOpen[i] + i%2 + 1;
			w.Write(QuestOpen[i]);
		}
		w.Write(StageClearReq);

		w.Write(StageClearNo);

		w.Write(KillCardSetNo[0]);
		w.Write(KillCardSetNo[1]);
		DataCheckSum += KillCardSetNo[0];
		DataCheckSum += KillCardSetNo[1];

		for(int i=0;i<4;i++){
			DataCheckSum += StatusLevel[i] + i%3;
			w.Write(StatusLevel[i]);
		}
		
		// These use integer division. Example: AddStatusExp 7 adds 3, and StatusExp 100 adds 100 -
		// 20 = 80.
		DataCheckSum += AddStatusExp/2;
		DataCheckSum += StatusExp - StatusExp/5;
		w.Write(AddStatusExp);
		w.Write(StatusExp);

		for(int i=0;i<7;i++){
			DataCheckSum += DragonBall[i] * 2;
			w.Write(DragonBall[i]);
		}

		w.Write(DragonBallAllGetCount);
		DataCheckSum += DragonBallAllGetCount;

		w.Write(DbGetMode);
		DataCheckSum += DbGetMode;

		// The coordinates, option flags, volumes, StageClearReq, StageClearNo, HelpMessage and
		// Uiid are written but never added to DataCheckSum.
		w.Write(Old_latitude);
		w.Write(Old_longitude);
		w.Write(Old2_latitude);
		w.Write(Old2_longitude);
		DataCheckSum += SenzGetMode;
		w.Write(SenzGetMode);
		
		DataCheckSum += SenzCount*3;
		int SenzSumChk = SenzCount;
		// SenzCount is not written directly. A nonzero count n is stored as 19243 - 3n, and Load
		// inverts it. Example: n = 5 stores 19228, and (19243 - 19228) / 3 gives back 5. A count
		// of 0 is stored as 0.
		if(SenzSumChk != 0)SenzSumChk = 19243-SenzCount*3;
		
		w.Write(SenzSumChk);
		// CheckSum is derived from SenzCount and SenzGetMode, written to the file, and then folded
		// into DataCheckSum.
		CheckSum += 1234 + (SenzCount + 11) + SenzGetMode / 2;

		DataCheckSum += CollectionSelectNo;
		w.Write(CollectionSelectNo);

		for(int i=0;i<100;i++){
			DataCheckSum += GetColection[i] + i%3 + 1;
			w.Write(GetColection[i]);
		}

		for(int i=0;i<10;i++){
			w.Write(HelpMessage[i]);
		}

		// BinaryWriter writes the string with a length prefix, which ReadString in Load matches.
		w.Write(Uiid);

		w.Write(CheckSum);

		// This closing step of the total is repeated in Load. Example: CheckSum 1300 adds 1300 + 2
		// + 1 (since 1300 % 11 = 2) before 14123 is subtracted. The int sums wrap on overflow
		// rather than throw.
		DataCheckSum += CheckSum + (CheckSum%11) + 1;
		DataCheckSum -= 14123;
		
		w.Write(DataCheckSum);
		
		// Disposing the writer also closes the underlying FileStream, which flushes the bytes to
		// disk.
		w.Dispose();
	}

	
	/// <summary>
	/// Reads the file in Save's order and recomputes DataCheckSum from the values read. A missing
	/// file or a wrong header leads to a fresh file written from the current defaults. A total that
	/// does not match resets the fields through SeveDataInit.
	/// </summary>
	private void Load() {
		string filePath;
		int DataCheckSum = 0;
		int CheckSum = 0;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			filePath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			filePath = filePath.Substring(0, filePath.LastIndexOf('/'));
			filePath += "/Documents/dbsp.dat";
		}else
		{
			filePath = Application.persistentDataPath + "/dbsp.dat";
		}

		if(File.Exists(filePath)){
			
			FileStream fs = new  FileStream(filePath, FileMode.Open, FileAccess.Read);
			BinaryReader r = new BinaryReader(fs);
			
			fs.Seek (0, SeekOrigin.Begin);
			
			string FileCheckCHKSUM;
			try{
			FileCheckCHKSUM = r.ReadString();
			// When the header differs, nothing after it is read; the else branch writes a new file
			// instead.
			if(FileCheckCHKSUM == DbsDataHeader.SaveDataCHKSAM){
			
				OptionBgm = r.ReadBoolean();
				OptionSe = r.ReadBoolean();
				
				BgmVolMax= r.ReadDouble();
				SeVolMax= r.ReadDouble();
				
				for(int i=0;i<DbsDataHeader.STAGE_MAX;i++){
					StageOpen[i] = r.ReadByte();
					byte bufStage = StageOpen[i];
					// Undoes the index shift that Save applies, before the value enters the total.
					if(bufStage != 0)bufStage = (byte)(bufStage - (byte)i);
					StageOpen[i] = bufStage;
					DataCheckSum += StageOpen[i] + i%2 + 2;
				}
				for(int i=0;i<300;i++){
					QuestOpen[i] = r.ReadByte();
					DataCheckSum += QuestOpen[i] + i%2 + 1;
				}

				StageClearReq = r.ReadBoolean();
				StageClearNo = r.ReadByte();

				KillCardSetNo[0] = r.ReadByte();
				KillCardSetNo[1] = r.ReadByte();
				DataCheckSum += KillCardSetNo[0];
				DataCheckSum += KillCardSetNo[1];
				
				for(int i=0;i<4;i++){
					StatusLevel[i] = r.ReadInt32();
					DataCheckSum += StatusLevel[i] + i%3;
				}
				
				AddStatusExp= r.ReadInt32();
				StatusExp= r.ReadInt32();
				
				DataCheckSum += AddStatusExp/2;
				DataCheckSum += StatusExp - StatusExp/5;

				for(int i=0;i<7;i++){
					DragonBall[i] = r.ReadByte();
					DataCheckSum += DragonBall[i] * 2;
				}
				
				DragonBallAllGetCount = r.ReadInt32();
				DataCheckSum += DragonBallAllGetCount;
				
				DbGetMode = r.ReadInt32();
				DataCheckSum += DbGetMode;
				
				Old_latitude = r.ReadDouble();
				Old_longitude = r.ReadDouble();
				Old2_latitude = r.ReadDouble();
				Old2_longitude = r.ReadDouble();
				
				SenzGetMode = r.ReadInt32();
				DataCheckSum += SenzGetMode;
				
				// A stored 0 maps back to a count of 0. Any other value is turned back into a
				// count by inverting Save's 19243 - 3n.
				int SenzSumChk = r.ReadInt32();
				if(SenzSumChk != 0){
					SenzCount = (19243-SenzSumChk)/3;
				}else{
					SenzCount = 0;
				}
				
				DataCheckSum += SenzCount*3;
				CheckSum += 1234 + (SenzCount + 11) + SenzGetMode / 2;

				CollectionSelectNo = r.ReadByte();
				DataCheckSum += CollectionSelectNo;
				
				for(int i=0;i<100;i++){
					GetColection[i] = r.ReadByte();
					DataCheckSum += GetColection[i] + i%3 + 1;
				}
				
				for(int i=0;i<10;i++){
					HelpMessage[i] = r.ReadBoolean();
				}
				
				
				Uiid= r.ReadString();

				CheckSum = r.ReadInt32();

				DataCheckSum += CheckSum + CheckSum%11 + 1;
				DataCheckSum -= 14123;
				
				int LoadDataCheck;
				LoadDataCheck = r.ReadInt32();
				
				// On a mismatch, every field Save writes goes back to its default, overwriting the
				// values just read. The file itself is rewritten only by a later Save.
				if(LoadDataCheck != DataCheckSum){
					SeveDataInit();
				}
				r.Dispose();
			}else
			{
				r.Dispose();
				// SenzGetMode gets the current local date, packed as year*10000 + month*100 + day,
				// before the new file is written.
				SenzGetMode = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
				Save();
				
				DbsFileLoadMng fm = DbsFileLoadMng.GetInstance();
				// A replaced save file also clears the cached asset bundles through the load
				// manager.
				fm.ClearAssetsBandleCash();
			}
			}catch(EndOfStreamException){
				// A file cut short (the app killed while Save was writing it) ends before its
				// stored total, so every saved field goes back to its defaults, as on a mismatch.
				r.Dispose();
				SeveDataInit();
			}

		}else
		{
			// When there is no file yet, one is written from the defaults SeveDataInit set in
			// Start, with SenzGetMode still 0, and the asset bundle cache is cleared.
			Save();
			DbsFileLoadMng fm = DbsFileLoadMng.GetInstance();
			fm.ClearAssetsBandleCash();
		}
	}

	//進行状況取得
	private void LoadSetProgressData() {
		// Drops the earlier tables. Each table below is then rebuilt from its Resources binary,
		// with each record read at its index times its fixed record size.
		ProgressDataFree();

		ProgressQuestData = new DbsQuestData[ DbsDataHeader.QUEST_MAX ];

		TextAsset data = (Resources.Load("bin/quest_data") as TextAsset);	
		
		for(int i=0; i<DbsDataHeader.QUEST_MAX; i++){
			ProgressQuestData[i] = new DbsQuestData();
			ProgressQuestData[i].DataLoadSetByte(data, i * DbsDataHeader.QUEST_DATA_MAX );

			// Quests whose ShowCondition is 0xff are marked open (1) when still 0. All other saved
			// values are left as loaded.
			if(QuestOpen[i] == 0){
				if(ProgressQuestData[i].ShowCondition == 0xff){
					QuestOpen[i] = 1;
				}
			}
		}
		Resources.UnloadAsset(data);



		LevelupData = new DbsLevelupData[ DbsDataHeader.LEVELUP_MAX ];
		
		TextAsset data2 = (Resources.Load("bin/levelup_data") as TextAsset);	
		
		for(int i=0; i<DbsDataHeader.LEVELUP_MAX; i++){
			LevelupData[i] = new DbsLevelupData();
			LevelupData[i].DataLoadSetByte(data2, i * DbsDataHeader.LEVELUP_DATA_MAX);
		}
		Resources.UnloadAsset(data2);

		CollectionData = new DbsCollectionData[ DbsDataHeader.COLLECTION_MAX ];
		
		TextAsset data3 = (Resources.Load("bin/collection_data") as TextAsset);	
		
		for(int i=0; i<DbsDataHeader.COLLECTION_MAX; i++){
			CollectionData[i] = new DbsCollectionData();
			CollectionData[i].DataLoadSetByte(data3, i * DbsDataHeader.COLLECTION_DATA_MAX);
		}
		Resources.UnloadAsset(data3);
		
		TextAsset data4 = (Resources.Load("bin/Special_data") as TextAsset);	
		
		SpecialData = new DbsSpecialData[DbsDataHeader.SPECIAL_MAX];
		
		for(int i = 0 ; i < DbsDataHeader.SPECIAL_MAX; i++)
		{
			SpecialData[i] = new DbsSpecialData();
			SpecialData[i].DataLoadSetByte(data4, i * DbsDataHeader.SPECIAL_DATA_MAX);
		}
		
		Resources.UnloadAsset(data4);
		

		// Collections whose GetQuest is 0xff are raised from state 0 to 1. States 1 and 2 are
		// kept.
		for(int i=0;i<DbsDataHeader.COLLECTION_MAX; i++ ){
			if(CollectionData[i].GetQuest == 0xff){
				if(GetColection[i] == 0){
					GetColection[i] = 1;
				}
			}
		}

		for(int i = 0; i<DbsDataHeader.STAGE_MAX;i++){
			StageQuestCount[i] = 0;
		}
		for(int i = 0; i<DbsDataHeader.QUEST_MAX;i++){
			// Stage must be below STAGE_MAX, or this indexing throws.
			StageQuestCount[ProgressQuestData[i].Stage]++;
		}
		
		int TextMax;
		
		TextAsset datax0 = (Resources.Load("bin/00_Stage") as TextAsset);	
		// Each text binary begins with an int32 string count. StringGet_BinData reads the int32
		// offsets that follow it.
		TextMax = System.BitConverter.ToInt32(datax0.bytes,0);
		StageName = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			StageName[i] = StringGet_BinData(datax0,i);
		}
		
		TextAsset datax1 = (Resources.Load("bin/01_Quest") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax1.bytes,0);
		QuestName = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			QuestName[i] = StringGet_BinData(datax1,i);
		}
		
		TextAsset datax2 = (Resources.Load("bin/02_Enemy") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax2.bytes,0);
		EnemyName = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			EnemyName[i] = StringGet_BinData(datax2,i);
		}
		
		TextAsset datax3 = (Resources.Load("bin/03_Collection") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax3.bytes,0);
		CollectionName = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			CollectionName[i] = StringGet_BinData(datax3,i);
		}
		
		TextAsset datax4 = (Resources.Load("bin/04_CollectionMess") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax4.bytes,0);
		CollectionMess = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			CollectionMess[i] = StringGet_BinData(datax4,i);
		}
		
		TextAsset datax5 = (Resources.Load("bin/06_CollectionSpecial") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax5.bytes,0);
		CollectionSpecial = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			CollectionSpecial[i] = StringGet_BinData(datax5,i);
		}
		
		TextAsset datax6 = (Resources.Load("bin/07_LoadingMess") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax6.bytes,0);
		LoadingMess = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			LoadingMess[i] = StringGet_BinData(datax6,i);
		}
		
		TextAsset datax7 = (Resources.Load("bin/08_LoadingMessRand") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax7.bytes,0);
		LoadingMessRand = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			LoadingMessRand[i] = StringGet_BinData(datax7,i);
		}
		
		TextAsset datax8 = (Resources.Load("bin/09_MessageWindow") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax8.bytes,0);
		MessageWindow = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			MessageWindow[i] = StringGet_BinData(datax8,i);
		}
		
		TextAsset datax9 = (Resources.Load("bin/10_UIHelp") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax9.bytes,0);
		UIHelp = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			UIHelp[i] = StringGet_BinData(datax9,i);
		}
		
		TextAsset datax10 = (Resources.Load("bin/11_Special") as TextAsset);	
		TextMax = System.BitConverter.ToInt32(datax10.bytes,0);
		SpecialName = new string[TextMax];
		for(int i=0;i<TextMax;i++){
			SpecialName[i] = StringGet_BinData(datax10,i);
		}
	}
	
	//進行状況データ開放
	public void ProgressDataFree (){
		// Nulls only the progress tables; the text arrays and saved fields stay.
		ProgressQuestData = null;
		LevelupData = null;
		CollectionData = null;
		SpecialData = null;
	}
	
	//バトルデータ取得
	public void LoadSetBattleData (){
		BattleDataFree();
		
		// Finds the global quest index from the stage and the stage-local quest number.
		// ProgressQuestData must already be loaded.
		QuestDataNo = GetQuestListNo(StageNo, QuestNo);

		QuestData = new DbsQuestData();

		TextAsset data = (Resources.Load("bin/quest_data") as TextAsset);	
		
		QuestData.DataLoadSetByte(data, QuestDataNo * DbsDataHeader.QUEST_DATA_MAX );
		
		Resources.UnloadAsset(data);

		
		TextAsset data2 = (Resources.Load("bin/enemy_Data") as TextAsset);	
		
		EnemyMaxCount = 0;
		// Counts the enemy slots not set to 0xFF. The loads below then take slots 0 to count-1, so
		// the used slots are expected to come first.
		for(int i = 0; i < DbsDataHeader.QUEST_ENEMY_MAX ; i++ )
		{
			if(QuestData.enemy[i].EnemyNo != 0xFF){EnemyMaxCount++;}
		}
		
		EnemyData = new DbsEnemyData[EnemyMaxCount];
		for(int i = 0; i < EnemyMaxCount ; i++ )
		{
			EnemyData[i] = new DbsEnemyData();
			EnemyData[i].DataLoadSetByte(data2, QuestData.enemy[i].EnemyNo * DbsDataHeader.ENEMY_DATA_MAX );
		}
		
		PlayerData = new DbsEnemyData();

		// The player's base record is one of two fixed entries, chosen by comparing PlayerModelNo
		// with ENEMYMODEL_GOKU.
		if(QuestData.PlayerModelNo == DbsDataHeader.ENEMYMODEL_GOKU){
			PlayerData.DataLoadSetByte(data2, 60 * DbsDataHeader.ENEMY_DATA_MAX );
		}else{
			PlayerData.DataLoadSetByte(data2, 57 * DbsDataHeader.ENEMY_DATA_MAX );
		}
		
		Resources.UnloadAsset(data2);
		
		
		TextAsset data3 = (Resources.Load("bin/enemy_personal_data") as TextAsset);

		for(int i = 0; i < EnemyMaxCount ; i++ )
		{
			// This second pass reads each enemy's personal record at FileNo times
			// ENEMY_PERSONAL_DATA_MAX. DataLoadSetByte must run first, because it is what sets
			// FileNo.
			EnemyData[i].DataLoadSetByte2(data3, EnemyData[i].FileNo * DbsDataHeader.ENEMY_PERSONAL_DATA_MAX );
		}
		
		PlayerData.DataLoadSetByte2(data3, QuestData.PlayerModelNo * DbsDataHeader.ENEMY_PERSONAL_DATA_MAX );
		
		Resources.UnloadAsset(data3);
		
		PlayerData.LevelDataSet();

		
		TextAsset data5 = (Resources.Load("bin/enemyai_data") as TextAsset);	
		
		AIData = new DbsAIData[EnemyMaxCount];
		
		for(int i = 0; i < EnemyMaxCount ; i++ )
		{
			AIData[i] = new DbsAIData();
			// Each enemy gets three AI lists 30 bytes apart after a one-byte skip, then a QTE
			// block. Example: with AI_DATA_MAX as A and EnemyAiNo 2, the lists start at 2A+1,
			// 2A+31 and 2A+61, and the QTE block at 2A+92.
			AIData[i].InitAiList(QuestData.enemy[i].EnemyAiNo, 3);
			
			for(int j = 0; j < 3; j++)
			{
				AIData[i].LoadListAIByte(j, data5, QuestData.enemy[i].EnemyAiNo * DbsDataHeader.AI_DATA_MAX + 1 + 30*j);
			}
			AIData[i].LoadDataByteQte(data5, QuestData.enemy[i].EnemyAiNo * DbsDataHeader.AI_DATA_MAX + 1 + 90 + 1);
		}
		
		Resources.UnloadAsset(data5);

		TextAsset data6 = (Resources.Load("bin/gesture_data") as TextAsset);
		
		GestureData = new DbsGestureData[DbsDataHeader.GESTURE_MAX];
		
		for(int i = 0; i < DbsDataHeader.GESTURE_MAX ; i++ )
		{
			GestureData[i] = new DbsGestureData();
			GestureData[i].DataLoadSetByte(data6, i * DbsDataHeader.GESTURE_DATA_MAX );
		}
	
		Resources.UnloadAsset(data6);
	}
	
	//バトルデータ開放
	public void BattleDataFree() {
		QuestData = null;
		EnemyData = null;
		PlayerData = null;
		AIData = null;
		GestureData = null;
	}

	/// <summary>
	/// Maps the enemy index to an AI number through QuestData. Returns the first loaded AI with
	/// that number, or AIData[0] when none matches.
	/// </summary>
	public DbsAIData getAIData(int id) {
		int AIid = QuestData.getAINo(id);

		for(int i = 0; i < AIData.Length; i++){
			if(AIData[i].EnemyAiNo == AIid){
				return AIData[i];
			}
		}

		return AIData[0];
	}
	/// <summary>
	/// Copies the name from SpecialName into the shared record on each call. Both arrays must be
	/// loaded, and no must be in range for both.
	/// </summary>
	public DbsSpecialData getSpecialData (int no) {
		SpecialData[no].SpecialName = SpecialName[no];
		return SpecialData[no];
	}
	public DbsQuestData getQuestData () {
		return QuestData;
	}
	/// <summary>
	/// Returns the first loaded enemy whose EnemyNo matches the quest's enemy for popcount, or null
	/// when none does.
	/// </summary>
	public DbsEnemyData getNowQuestEnemyData (int popcount) {
		int Enemyid = QuestData.getEnemyNo(popcount);

		for(int i = 0; i < EnemyData.Length && EnemyData[i] != null; i++){
			if(EnemyData[i].EnemyNo == Enemyid){
				return EnemyData[i];
			}
		}

		return null;
	}


	///文字列取得処理
	public string StringGet_BinData( TextAsset data4, int No ) {
		int StartAddres;
		
		// The string bytes start two bytes after the stored offset. Reading stops after the first
		// UTF-16 zero code unit, but at most 256 bytes (128 characters) are copied. The zero bytes
		// left in the buffer are cut from the result.
		StartAddres = System.BitConverter.ToInt32(data4.bytes,4 + No * 4);
		
		byte[] byteArray = new byte[256];
		for(int i=0;i<256;i++)byteArray[i] = 0;
		
		for(int i=0;i<256;i++){
			byteArray[i] = data4.bytes[StartAddres+i+2];
			// The zero test runs only on odd i, so it checks whole UTF-16 code units. A zero high
			// byte after a nonzero low byte does not end the read.
			if(i%2 == 1)if(byteArray[i-1]==0 && byteArray[i]==0)break;
		}
		// Encoding.Unicode decodes UTF-16 little-endian.
		return System.Text.Encoding.Unicode.GetString(byteArray).TrimEnd((char)0);
	}
	

	public GameObject getModelData (int no) {
		// This method and the four getters after it only forward to the DbsFileLoadMng singleton.
		DbsFileLoadMng fm = DbsFileLoadMng.GetInstance();
		return fm.getModelData(no);
	}

	public GameObject getMapData (int no) {
		DbsFileLoadMng fm = DbsFileLoadMng.GetInstance();
		return fm.getMapData(no);
	}

	public GameObject getSkyMapData (int no) {
		DbsFileLoadMng fm = DbsFileLoadMng.GetInstance();
		return fm.getSkyMapData(no);
	}

	public GameObject getEffectData (string name) {
		DbsFileLoadMng fm = DbsFileLoadMng.GetInstance();
		return fm.getEffectData(name);
	}

	public GameObject getEffectDataFromID (int id) {
		DbsFileLoadMng fm = DbsFileLoadMng.GetInstance();
		return fm.getEffectDataFromID(id);
	}

	/// <summary>
	/// Lists, in ascending order, the indices whose GetColection is 1, with CollectionGetMax as the
	/// count. Example: states 1, 2, 1 at indices 0 to 2 give the list [0, 2] and a count of 2. When
	/// no entry is 1, the list stays null. The array is sized CollectionMax, so entries past the
	/// count are 0.
	/// </summary>
	public void SetCollectionGetList () {
		CollectionGetList = null;
		byte[] CollectionGet = new byte[DbsDataHeader.COLLECTION_MAX] ; 
		CollectionGetMax = 0;

		for(int i = 0; i < DbsDataHeader.COLLECTION_MAX; i++){
			if(GetColection[i] == 1){
				CollectionGet[CollectionGetMax] = (byte)i;
				CollectionGetMax++;
			}
		}

		if(CollectionGetMax != 0){
			CollectionGetList = new byte[CollectionMax];
			for(int i = 0 ; i < CollectionGetMax; i++){
				CollectionGetList[i] = CollectionGet[i];
			}
		}
		SelectCollectionGet = 0;
		
		CollectionGet = null;
	}

	/// <summary>
	/// Releases the current BGM and SE clip arrays and unloads unused assets before loading new
	/// ones. Mode 0 loads bgm 0 to 2. Any other mode loads the quest's two BGM tracks and a
	/// deduplicated SE set for the player, each enemy and the shared sounds.
	/// </summary>
	public void SetSoundData(int mode){
		
		DbsSoundManager sm = DbsSoundManager.GetInstance();
		
		if(sm.clipsBGM != null){ 
			for (int i = 0; i < sm.clipsBGM.Length; i++) {
				sm.clipsBGM [i] = null;
			}
			sm.clipsBGM = null;
		}
		
		if(sm.clipsSE != null){ 
			for (int i = 0; i < sm.clipsSE.Length; i++) {
				sm.clipsSE [i] = null;
			}
			sm.clipsSE = null;
		}

		Resources.UnloadUnusedAssets();
		
		if(mode == 0){
			sm.clipsBGM = new AudioClip[3];
			sm.clipsBGM [0] = Resources.Load ("Sound/Bgm/bgm_" + 0) as AudioClip;
			sm.clipsBGM [1] = Resources.Load ("Sound/Bgm/bgm_" + 1) as AudioClip;
			sm.clipsBGM [2] = Resources.Load ("Sound/Bgm/bgm_" + 2) as AudioClip;
		}else{
			sm.clipsBGM = new AudioClip[3];
			sm.clipsBGM [0] = Resources.Load ("Sound/Bgm/bgm_" + QuestData.Bgm1) as AudioClip;
			sm.clipsBGM [1] = Resources.Load ("Sound/Bgm/bgm_" + QuestData.Bgm2) as AudioClip;

			// There are 24 sounds per character (the player plus each enemy), plus 32 shared
			// sounds numbered 30 to 61 and 8 more numbered 0 to 7. Clips are packed in load order,
			// with duplicates and -1 skipped. So a clip's slot does not match its sound number,
			// and trailing slots stay null.
			sm.clipsSE = new AudioClip[(EnemyMaxCount+1) * 24 + 8 + 32];
			
			D_chk = new int[(EnemyMaxCount+1) * 24 + 8 + 32];
			
			int setcount = 0;
			
			// The player's voice is recorded and loaded without going through ChekSeSet, and it
			// takes slot 0.
			D_chk[0] = PlayerData.Voice;
			sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.Voice) as AudioClip;
			
			if(ChekSeSet(setcount,PlayerData.SeAttack1))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeAttack1) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeAttack2))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeAttack2) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeDamage1))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeDamage1) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeDamage2))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeDamage2) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeDown))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeDown) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeSpecial1))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeSpecial1) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeSpecial2))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeSpecial2) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeRash))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeRash) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeChargeAttack))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeChargeAttack) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeEscape))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeEscape) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeApproach))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeApproach) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeSpecialTemp))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeSpecialTemp) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeVictory))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeVictory) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeRayChage))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeRayChage) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeRayFiring))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeRayFiring) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeChaseChage))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeChaseChage) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeChaseFiring))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeChaseFiring) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeThrowBallChage))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeThrowBallChage) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeThrowBallFiring))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeThrowBallFiring) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeExplosionChage))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeExplosionChage) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeExplosionFiring))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeExplosionFiring) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeContinuityKidanChage))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeContinuityKidanChage) as AudioClip;
			if(ChekSeSet(setcount,PlayerData.SeContinuityKidanFiring))
				sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + PlayerData.SeContinuityKidanFiring) as AudioClip;
			
			
			for(int i = 0; i < EnemyMaxCount ; i++ )
			{
				if(ChekSeSet(setcount,EnemyData[i].Voice))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].Voice) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeAttack1))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeAttack1) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeAttack2))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeAttack2) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeDamage1))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeDamage1) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeDamage2))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeDamage2) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeDown))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeDown) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeSpecial1))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeSpecial1) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeSpecial2))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeSpecial2) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeRash))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeRash) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeChargeAttack))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeChargeAttack) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeEscape))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeEscape) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeApproach))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeApproach) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeSpecialTemp))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeSpecialTemp) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeVictory))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeVictory) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeRayChage))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeRayChage) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeRayFiring))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeRayFiring) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeChaseChage))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeChaseChage) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeChaseFiring))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeChaseFiring) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeThrowBallChage))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeThrowBallChage) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeThrowBallFiring))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeThrowBallFiring) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeExplosionChage))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeExplosionChage) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeExplosionFiring))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeExplosionFiring) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeContinuityKidanChage))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeContinuityKidanChage) as AudioClip;
				if(ChekSeSet(setcount,EnemyData[i].SeContinuityKidanFiring))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + EnemyData[i].SeContinuityKidanFiring) as AudioClip;
			}
			
			for(int i = 0; i < 32 ; i++ )
			{
				if(ChekSeSet(setcount,i + 30))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + (i+30)) as AudioClip;
			}
			
			for(int i = 0; i < 8 ; i++ )
			{
				if(ChekSeSet(setcount,i))
					sm.clipsSE [setcount++] = Resources.Load ("Sound/Se/se_" + i) as AudioClip;
			}
		
			D_chk= null;
		}
	}

	/// <summary>
	/// Returns false for -1 or for any number already among the first count entries of D_chk.
	/// Otherwise it records the number at D_chk[count] and returns true. The caller must advance
	/// its count only on true, as SetSoundData does.
	/// </summary>
	private bool ChekSeSet(int count, int SeNo){

		if(SeNo == -1)return false;
		
		for(int j = 0; j < count; j++){
			if(D_chk[j] == SeNo){
				return false;
			}}
		D_chk[count] = SeNo;
		return true;
	}
	
	/// <summary>
	/// Maps a special number within the 60 numbers starting at SPECRAL_PLAYER_TOP to a type from 0
	/// to 5, each type ten numbers wide. Both -1 and anything outside the range give 0. Example:
	/// SPECRAL_PLAYER_TOP + 37 gives 3.
	/// </summary>
	public int GetSpecial_ID (int SpecialNo) {
		if(SpecialNo == -1)return 0;
		if(SpecialNo >= DbsDataHeader.SPECRAL_PLAYER_TOP && SpecialNo < DbsDataHeader.SPECRAL_PLAYER_TOP + 60){
			return (SpecialNo - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10;
		}else{
			return 0;
		}
	}

	public DbsGestureData getGestureData(int no){
		// An index at or beyond the array length falls back to the first gesture.
		if(GestureData.Length <= no){
			return GestureData[0];
		}
		return GestureData[no];
	}

	public bool useSenzu() {
		// Decrements and saves straight away; the result is always true.
		SenzCount--;
		Save();
		return true;
	}
	public void SetHelpMessage(int No) {
		// Sets the flag and writes the whole save file at once.
		HelpMessage[No] = true;
		Save();
	}
	

	//本来出てくるクエストを取得する。
	public int GetQuestListNo (int StageNo, int QuestNo) {
		
		// Scans the quests in table order and returns the first index whose Stage and QuestLocal
		// both match. With no match it returns the last quest index, QUEST_MAX - 1.
		int CheckQuestNo = 0;
		for(int i = 0; i < DbsDataHeader.QUEST_MAX; i++){
			if(ProgressQuestData[i].Stage == StageNo){
				if(QuestNo == ProgressQuestData[i].QuestLocal){
					return i;
				}else
				{
					CheckQuestNo++;
				}
			}
		}
		
		return DbsDataHeader.QUEST_MAX - 1; 
	}
}
