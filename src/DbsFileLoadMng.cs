/*
 * Keeps one persistent table of 54 asset bundles (character models, ground maps, sky maps and
 * loading-screen textures), records which ones each stage needs, downloads them into Unity's
 * bundle cache and then loads them on demand into fixed slots for a battle. InitAssetsBandle must
 * run first: it sizes the per-asset arrays, marks the base set as requested and then overlays the
 * saved table from dbspAsset.dat. LoadAllAssetts downloads every requested asset whose stored
 * version is stale and saves the table. The battle coroutines later load from that cache into
 * slots 0-5 (models), 6 (ground), 7 (sky) and 8 (texture), and the get methods instantiate from
 * those slots or fall back to Resources.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using Zalledex.dbsp;

public class DbsFileLoadMng :MonoBehaviour
{
	/// <summary>
	/// The first DbsFileLoadMng to wake is kept here and survives scene loads; Awake destroys any
	/// later copy.
	/// </summary>
	private static DbsFileLoadMng instance;

	/// <summary>
	/// Count of entries in AssetsTbl and of every per-asset array. Indices 0-20 are character
	/// models, 21-26 ground maps, 27-32 sky maps and 33-53 loading textures, as LoadMapData and
	/// LoadingStageData index them.
	/// </summary>
	private int AssetMax = 54;
	/// <summary>
	/// Slots 0-7 hold models and maps; slot 8 (MODEL_LOADMAX + TEX_LOADMAX - 1) is the single
	/// texture slot.
	/// </summary>
	public static int MODEL_LOADMAX = 8;
	public static int TEX_LOADMAX = 1;
	public static int TEX_LOADTOPX = 33;
	/// <summary>
	/// First texture index in AssetsTbl; ButtleLoadLoad adds an offset of 0-20 to it.
	/// </summary>
	private int TEXDataTop = 33;
	private string[] AssetsTbl = new string[]{
		"saibamen"			,"frieza_soldier"	,"dodoria"			,"zarbon_0"			,"recoome",
		"ginyu"				,"frieza_1"			,"frieza_4"			,"cell_jr"			,"cell_jr",
		"android_18"		,"cell_3"			,"buu_0"			,"buu_3"			,"piccolo",
		"krillin"			,"vegeta_3"			,"brolly_2"			,"beers"			,"god",
		"goku_0"			,"kouya_ground"		,"namek_ground"		,"cell_ground"		,"ruins_ground",
		"kai_ground"		,"namek_b_ground"	,"kouya_sky"		,"namek_sky"		,"cell_sky",
		"ruins_sky"			,"kai_sky"			,"namek_b_sky"		,"Loading_ch_Saibamen"	,"Loading_ch_Frieza_soldier",
		"Loading_ch_Dodoria",
		"Loading_ch_Zarbon"	,"Loading_ch_Recoome"	,"Loading_ch_Ginyu"	,"Loading_ch_Frieza_0"	,"Loading_ch_Frieza_1",
		"Loading_ch_Cell_Jr","Loading_ch_Android_18","Loading_ch_Android_18","Loading_ch_Cell_1","Loading_ch_Buu_1",
		"Loading_ch_Buu_0"	,"Loading_ch_Piccolo"	,"Loading_ch_Krillin","Loading_ch_Vegeta"	,"Loading_ch_Brolly",
		"Loading_ch_Goku"	,"Loading_ch_Goku"		,"Loading_ch_Goku"
	};
	private string[] AssetsPathTbl;
	private byte[] AssetsVersion;
	/// <summary>
	/// AssetsLoadEnd is true once the asset is in the cache at AssetsVersion; AssetsLoadReq is true
	/// once some stage needs it. Both are persisted by Save.
	/// </summary>
	private bool[] AssetsLoadEnd;
	private bool[] AssetsLoadReq;
	
	private WWW[] wwwLoadAssetsModel;
	/// <summary>
	/// Per slot: 1 while a bundle load is running, 0 when idle or finished, -1 after a failed load.
	/// The battle coroutines wait while it is 1.
	/// </summary>
	public int[] NowLoadingAssetsFlg;
	public GameObject[] PrefabModel;
	/// <summary>
	/// Asset or map number held by each slot, or -1 when empty; getModelData, getMapData and
	/// getSkyMapData match on it.
	/// </summary>
	public int[] LoadingAssetsNo;
	public Texture[] AssetTex;

	public string ServerAddr = "http://";
	public string url_Top;
	public bool LoadTexNowFlg;

	public static DbsFileLoadMng GetInstance() {
		return instance;
	}
	
	private void Awake()
	{
		if (null == instance) {
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
			// url_Top is derived from ServerAddr only on the surviving instance.
			url_Top = ServerAddr + "Android/";
		} else {
			Destroy (transform.gameObject);
		}
	}

	/// <summary>
	/// Order matters: the arrays must exist before LoadingStageData marks requests, and Load runs
	/// last so saved flags and versions override those defaults when the file is valid.
	/// </summary>
	public void InitAssetsBandle() {
		AssetsPathTbl = new string[AssetMax];
		for(int i=0;i<AssetMax;i++) {
			AssetsPathTbl[i] = AssetsTbl[i];
		}
		AssetsVersion = new byte[AssetMax];
		AssetsLoadEnd = new bool[AssetMax];
		AssetsLoadReq = new bool[AssetMax];

		LoadingStageData(0,false);

		Load ();

		// Nine slots in all; the loop below resets only the eight model slots, so the texture slot
		// 8 keeps its array defaults.
		wwwLoadAssetsModel = new WWW[MODEL_LOADMAX+TEX_LOADMAX];
		NowLoadingAssetsFlg = new int[MODEL_LOADMAX+TEX_LOADMAX];
		LoadingAssetsNo = new int[MODEL_LOADMAX+TEX_LOADMAX];
		PrefabModel = new GameObject[MODEL_LOADMAX];
		AssetTex = new Texture[TEX_LOADMAX];

		for(int count = 0;count < MODEL_LOADMAX;count++) {
			wwwLoadAssetsModel[count] = null;
			NowLoadingAssetsFlg[count] = 0;
			PrefabModel[count] = null;
			LoadingAssetsNo[count] = -1;
		}
	}

	/// <summary>
	/// Overwrites the save file with one short string and no per-asset records. On the next Load
	/// either the header does not match or the reads run past the end, and both paths clean the
	/// cache and rewrite the table.
	/// </summary>
	public void ClearAssetsBandleCash() {
		FileStream st;
		
		string path;
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// On iOS this cuts "/Data" and then the last path component from dataPath and appends
			// Documents; for ".../App.app/Data" that gives ".../Documents/dbspAsset.dat".
			path = Application.dataPath.Substring(0, Application.dataPath.Length - "/Data".Length);
			path = path.Substring(0, path.LastIndexOf('/'));
			path += "/Documents/dbspAsset.dat";
		} else {
			path = Application.persistentDataPath + "/dbspAsset.dat";
		}
		st = new FileStream(path, FileMode.Create, FileAccess.Write);
		BinaryWriter bw = new BinaryWriter(st);
		st.Seek (0, SeekOrigin.Begin);
		bw.Write("----");
		st.Dispose ();
	}

	/// <summary>
	/// Adds the requests of stages 3, 4 and 5 unless that stage's StageOpen entry is 3, then starts
	/// the download pass. Requests already set are never cleared here.
	/// </summary>
	public void AssetsBandleAllLoad() {
		DbsCommonData Cd = DbsCommonData.GetInstance ();

		if (Cd.StageOpen [3] != 3) {
			LoadingStageData (3, false);
		}
		if (Cd.StageOpen [4] != 3) {
			LoadingStageData (4, false);
		}
		if (Cd.StageOpen [5] != 3) {
			LoadingStageData (5, false);
		}

		StartCoroutine(LoadAllAssetts ());
	}

	/// <summary>
	/// Download pass: waits for the server map to initialise, counts stale requested assets,
	/// downloads each one with a 180-second stall limit and then saves the table and moves to the
	/// stage scene. Any failure shows an error scene, wipes the save file with
	/// ClearAssetsBandleCash and stops, so the next run re-checks everything.
	/// </summary>
	public IEnumerator LoadAllAssetts() {
		DbsSceneMng Sm = DbsSceneMng.GetInstance ();
		DbsSmapMng Dsmap = DbsSmapMng.GetInstance ();
		Dsmap.InitSmap();
		DbsMessageWindow Mw = Sm.MessageWindow.GetComponent<DbsMessageWindow> ();
		Mw.InitScene ( 8, 35 );
		while ( !Dsmap.initializeflg ) {
			yield return 0;
		}
		if (Dsmap.Error_No != 0) {
			Mw.EndScene(1);
			Mw.InitScene ( 3, 36 );
			Dsmap.Error_No=0;
			yield break;
		}

		// The GC.Collect and yield pairs through this method spread memory clean-up over frames
		// between downloads.
		System.GC.Collect();
		yield return 0;

		Mw.SetLoadingParsent (0.01f);
		int LoadFileCount = 0;
		bool chk=false;
		for(int i=0;i < AssetMax;i++) {
			if ( AssetsLoadReq[i] ) {
				// A requested asset is forced to reload when its URL/version is not cached or
				// when the server version differs from the stored one.
				if ( !Caching.IsVersionCached ( Dsmap.GetURL(i), Dsmap.GetVersion(i) ) ) {
					AssetsLoadEnd[i]=false;
				}
				if ( Dsmap.GetVersion(i) != AssetsVersion[i] ) {
					AssetsLoadEnd[i]=false;
				}
			}
			// Assets already in the cache at the stored version keep AssetsLoadEnd true and are
			// neither counted nor downloaded.
			if ( AssetsLoadReq[i] && !AssetsLoadEnd[i] ) {
				LoadFileCount ++;
				chk=true;
			}
		}
		System.GC.Collect();
		yield return 0;
		if ( chk ) {
			string url = null;
			int Version=0;
			int j = 0;
			for(int i=0;i < AssetMax;i++) {
				if ( AssetsLoadReq[i] && !AssetsLoadEnd[i] ) {
					// The progress value is the download index divided by the count minus one
					// (at least 1). With 4 files it shows 0, 1/3, 2/3 and 1; with 1 file, 0.
					Mw.SetLoadingParsent((float)j / (float)Math.Max(LoadFileCount-1, 1));
					j++;

					// Metadata is fetched per asset before its URL and version are read;
					// initmetaflg turns true when that fetch ends.
					Dsmap.loadMetaData(i);
					while(!Dsmap.initmetaflg){
						yield return 0;
					}
					if(Dsmap.Error_No != 0){
						AssetsLoadEnd[i]=false;
						Mw.EndScene(1);
						Mw.InitScene ( 3, 36 );
						ClearAssetsBandleCash();
						yield break;
					}
					
					url = Dsmap.GetURL(i);
					Version = Dsmap.GetVersion(i);
					if(url == null){
						AssetsLoadEnd[i]=false;
						Mw.EndScene(1);
						Mw.InitScene ( 3, 36 );
						ClearAssetsBandleCash();
						yield break;
					}

					System.GC.Collect();
					yield return 0;
					WWW www = WWW.LoadFromCacheOrDownload(url,Version);
					// The budget is reduced by half a second once per half-second wait, so a
					// stalled download gives up after 180 seconds.
					float Remainingtime=180f;
					while(!www.isDone){
						if(Remainingtime <= 0){
							AssetsLoadEnd[i]=false;
							Mw.EndScene(1);
							Mw.InitScene ( 3, 36 );
							ClearAssetsBandleCash();
							yield break;
						}
						yield return new WaitForSeconds(0.5f);
						Remainingtime -= 0.5f;
					}
					// A download counts only if there is no error and a bundle came back; the
					// bundle is unloaded at once because this pass only fills the cache, and later
					// loads reopen it by the same URL and version.
					if(www.error == null && null != www.assetBundle){
						AssetsPathTbl[i] = url;
						// Versions are stored as a byte, the same width Save and Load use.
						AssetsVersion[i] = (byte)Version;
						www.assetBundle.Unload (true);
						AssetsLoadEnd[i] = true;
							
						Resources.UnloadUnusedAssets();
						yield return 0;
						System.GC.Collect();
						yield return 0;
					}else{
						AssetsLoadEnd[i]=false;
						Mw.EndScene(1);
						if ( www.error != null ) {
							Mw.SetErrorMessage("ERROR_NO=S"+i);
						}
						Mw.InitScene ( 3, 36 );
						ClearAssetsBandleCash();
						yield break;
					}
				}
			}
		}
		Mw.SetLoadingParsent (1.0f);
		yield return 0;

		Mw.EndScene (1);
		
		// Save runs only after the whole pass succeeds, so the file records the new URLs, versions
		// and done flags together.
		Save();
		
		Sm.SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_STAGE);
		
	}

	/// <summary>
	/// Returns the prefab itself, not an instance; an id at or beyond EffectName.Length gives null.
	/// </summary>
	public GameObject getEffectDataFromID(int id) {
		if (id < DbsDataHeader.EffectName.Length) {
			string name = DbsDataHeader.EffectName[id];
			return getEffectData (name);
		}
		return null;
	}

	/// <summary>
	/// Record layout, which Load reads back in the same order: header string, then for each of the
	/// AssetMax assets a length-prefixed path string, a version byte, the done flag and the request
	/// flag.
	/// </summary>
	private void Save() {
		FileStream st;
		
		string path;
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			path = Application.dataPath.Substring(0, Application.dataPath.Length - "/Data".Length);
			path = path.Substring(0, path.LastIndexOf('/'));
			path += "/Documents/dbspAsset.dat";
		} else {
			path = Application.persistentDataPath + "/dbspAsset.dat";
		}
		st = new FileStream(path, FileMode.Create, FileAccess.Write);
		BinaryWriter bw = new BinaryWriter(st);
		st.Seek (0, SeekOrigin.Begin);
		bw.Write(DbsDataHeader.SaveAssetDataCHKSAM);
		for (int i=0;i<AssetMax;i++) {
			bw.Write(AssetsPathTbl[i]);
			bw.Write(AssetsVersion[i]);
			bw.Write(AssetsLoadEnd[i]);
			bw.Write(AssetsLoadReq[i]);
		}
		st.Dispose ();
	}
	
	/// <summary>
	/// With no file, or with a file whose header or length does not match, the whole bundle cache
	/// is cleaned and the current in-memory table is saved as the new file.
	/// </summary>
	private void Load() {
		FileStream st;

		string path;
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			path = Application.dataPath.Substring(0, Application.dataPath.Length - "/Data".Length);
			path = path.Substring(0, path.LastIndexOf('/'));
			path += "/Documents/dbspAsset.dat";
		} else {
			path = Application.persistentDataPath + "/dbspAsset.dat";
		}
		if(File.Exists(path)){
			st = new FileStream(path, FileMode.Open, FileAccess.Read);
			BinaryReader br = new BinaryReader(st);
			st.Seek (0, SeekOrigin.Begin);
			try{
			string chksam = br.ReadString();
			if(chksam == DbsDataHeader.SaveAssetDataCHKSAM){
				for (int i=0;i<AssetMax;i++) {
					AssetsPathTbl[i] = br.ReadString();
					AssetsVersion[i] = br.ReadByte();
					AssetsLoadEnd[i] = br.ReadBoolean();
					AssetsLoadReq[i] = br.ReadBoolean();
				}
				st.Dispose();
			}else{
				st.Dispose();
				Caching.CleanCache();
				Save();
			}
			}catch(EndOfStreamException){
				// A file cut short (the app killed while Save was writing it) counts as a
				// header mismatch.
				st.Dispose();
				Caching.CleanCache();
				Save();
			}
		}
		else{
			Caching.CleanCache();
			Save();
		}
	}
	
	/// <summary>
	/// Mode 0 loads a model from Resources with no yield, so it finishes inside StartCoroutine and
	/// the caller can read PrefabModel at once. Mode 1 loads the model's bundle at
	/// AssetsPathTbl[Charno] and AssetsVersion[Charno]. Numbers outside 0..ENEMYMODEL_GOKU only set
	/// LoadingAssetsNo.
	/// </summary>
	private IEnumerator LoadCharData(int mode, int count, int Charno){
		LoadingAssetsNo[count] = Charno;
		if (Charno >= 0 && Charno <= DbsDataHeader.ENEMYMODEL_GOKU) {
			switch(mode){
			case	0:
				LoadingAssetsNo[count] = 0;
				PrefabModel[count] = null;
				Resources.UnloadUnusedAssets();
				string name = DbsDataHeader.ModelName[Charno];
				PrefabModel[count] = Resources.Load("CharModel/"+name) as GameObject;
				NowLoadingAssetsFlg[count] = 0;
				break;
			case	1:
				string name2 = DbsDataHeader.ModelName[Charno];
				string url = AssetsPathTbl[Charno];

				// A slot being reused first drops its old prefab and bundle; Unload(false) keeps
				// objects already made from it.
				if(wwwLoadAssetsModel[count] != null){
					PrefabModel[count] = null;
					if (wwwLoadAssetsModel [count].assetBundle) {
						wwwLoadAssetsModel [count].assetBundle.Unload (false);
						wwwLoadAssetsModel [count].Dispose ();
					}
					wwwLoadAssetsModel[count] = null;
					Resources.UnloadUnusedAssets();
				}
				NowLoadingAssetsFlg[count] = 1;
				wwwLoadAssetsModel[count] = WWW.LoadFromCacheOrDownload(url,AssetsVersion[Charno]);

				yield return wwwLoadAssetsModel[count];
				// On failure the asset is marked not downloaded and saved, so the next download
				// pass fetches it again.
				if(wwwLoadAssetsModel[count].error != null){
					NowLoadingAssetsFlg[count] = -1;
					DbsSceneMng Sm = DbsSceneMng.GetInstance ();
					DbsMessageWindow Mw = Sm.MessageWindow.GetComponent<DbsMessageWindow> ();
					Mw.EndScene ( 1 );
					Mw.InitScene ( 3, 37 );
					AssetsLoadEnd[Charno]=false;
					Save();
				}else{
					PrefabModel[count] = (GameObject)wwwLoadAssetsModel[count].assetBundle.Load(name2);
					NowLoadingAssetsFlg[count] = 0;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Slot 6 loads the ground bundle at index 21 + MapNo and slot 7 the sky bundle at 27 + MapNo;
	/// for MapNo 2 that is 23 and 29. The prefab name inside is the MapName entry plus "_ground" or
	/// "_sky".
	/// </summary>
	private IEnumerator LoadMapData(int mode, int count, int MapNo){
		LoadingAssetsNo [count] = MapNo;
		switch(mode){
		case	0:
			LoadingAssetsNo[count] = 0;
			PrefabModel[count] = null;
			Resources.UnloadUnusedAssets();
			string name = DbsDataHeader.ModelName[MapNo];
			PrefabModel[count] = Resources.Load("MapModel/"+name) as GameObject;
			NowLoadingAssetsFlg[count] = 0;
			break;
		case	1:
			string name2;
			if (count == 6) {
				name2 = DbsDataHeader.MapName [MapNo] + "_ground";
			} else {
				name2 = DbsDataHeader.MapName [MapNo] + "_sky";
			}
			string url;
			int Version;
			if (count == 6) {
				url = AssetsPathTbl [21 + MapNo];
				Version = AssetsVersion [21 + MapNo];
			} else {
				url = AssetsPathTbl [27 + MapNo];
				Version = AssetsVersion [27 + MapNo];
			}

			if(wwwLoadAssetsModel[count] != null){
				PrefabModel[count] = null;
				// Unlike the model slots, Unload(true) here also destroys objects loaded from the
				// old map bundle.
				if(wwwLoadAssetsModel[count].assetBundle)wwwLoadAssetsModel[count].assetBundle.Unload(true);
				wwwLoadAssetsModel[count].Dispose();
				wwwLoadAssetsModel[count] = null;
				Resources.UnloadUnusedAssets();
			}
			NowLoadingAssetsFlg[count] = 1;
			wwwLoadAssetsModel[count] = WWW.LoadFromCacheOrDownload(url,Version);

			yield return wwwLoadAssetsModel[count];
			DbsSceneMng Sm = DbsSceneMng.GetInstance ();
			DbsMessageWindow Mw = Sm.MessageWindow.GetComponent<DbsMessageWindow> ();
			if(wwwLoadAssetsModel[count].error != null){
				NowLoadingAssetsFlg[count] = -1;
				// The slot holds no map, so the map lookups fall back to Resources.
				LoadingAssetsNo[count] = -1;
				Mw.EndScene ( 1 );
				Mw.InitScene ( 3, 37 );
				if (count == 6) {
					AssetsLoadEnd [21 + MapNo] = false;
				} else {
					AssetsLoadEnd [27 + MapNo] = false;
				}
				Save();
			}else{
				PrefabModel[count] = (GameObject)wwwLoadAssetsModel[count].assetBundle.Load(name2);
				NowLoadingAssetsFlg[count] = 0;
				// Slot 7 is the last load of ButtleModelLoad, so its success closes the message
				// window scene.
				if(count == 7) {
					Mw.EndScene ( 1 );
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Only mode 1 is handled. The texture bundle's entry is named as in AssetsTbl, and on success
	/// it becomes the main texture of the "Char2" sprite under WindowLoad. LoadTexNowFlg stays true
	/// while the load runs.
	/// </summary>
	private IEnumerator LoadTexData(int mode, int count, int DataNo){

		LoadingAssetsNo [count] = DataNo;
		LoadTexNowFlg = true;
		switch(mode){
		case	1:
			string name2 = AssetsTbl[DataNo];
			string url = AssetsPathTbl[DataNo];
			
			if(wwwLoadAssetsModel[count] != null){
				wwwLoadAssetsModel[count].Dispose();
				wwwLoadAssetsModel[count] = null;
				Resources.UnloadUnusedAssets();
			}
			NowLoadingAssetsFlg[count] = 1;
			wwwLoadAssetsModel[count] = WWW.LoadFromCacheOrDownload(url,AssetsVersion[DataNo]);
			
			yield return wwwLoadAssetsModel[count];
			if(wwwLoadAssetsModel[count].error != null){
				NowLoadingAssetsFlg[count] = -1;
				LoadTexNowFlg = false;
				DbsSceneMng Sm = DbsSceneMng.GetInstance ();
				DbsMessageWindow Mw = Sm.MessageWindow.GetComponent<DbsMessageWindow> ();
				Mw.EndScene ( 1 );
				Mw.InitScene ( 3, 36 );
			}else{
				DbsSceneMng Sm = DbsSceneMng.GetInstance ();
				GameObject Child4 = Sm.WindowLoad.transform.FindChild ( "Char2" ).gameObject;
				UISprite texture2 = Child4.GetComponent<UISprite>();
				texture2.material.mainTexture = (Texture2D)wwwLoadAssetsModel[count].assetBundle.Load(name2);
				// Unload(false) releases the bundle while keeping the texture now assigned to the
				// material.
				wwwLoadAssetsModel[count].assetBundle.Unload(false);
				NowLoadingAssetsFlg[count] = 0;
				LoadTexNowFlg = false;
			}
			break;
		}
	}

	public void LoadStartModelData(int no,int count) {
		StartCoroutine(LoadCharData(1,count,no));
	}
	/// <summary>
	/// Gives a new instance only when the slot is idle or finished (flag 0); while loading or after
	/// a failure (1 or -1) it returns null.
	/// </summary>
	public GameObject GetModelObject(int count, int CharNo) {
		if ( NowLoadingAssetsFlg[count] == 0 ) {
			return Instantiate(PrefabModel [count]) as GameObject;
		}
		return null;
	}

	/// <summary>
	/// Searches slots 0-5 for an already-loaded model. Otherwise it starts a synchronous
	/// Resources load into slot 0.
	/// </summary>
	public GameObject getModelData(int no) {
		for (int i =0;i<6;i++) {
			if(LoadingAssetsNo[i] == no) {
				if ( PrefabModel[i] ) {
					return Instantiate(PrefabModel[i]) as GameObject;
				}
			}
		}
		// Mode 0 runs to completion inside this call, so PrefabModel[0] is already set or null
		// when checked below; it replaces whatever slot 0 held.
		StartCoroutine(LoadCharData(0,0,no));
		if ( PrefabModel[0] == null ) {
			return null;
		}
		return Instantiate(PrefabModel[0]) as GameObject;
	}

	public GameObject getMapData(int no) {
		GameObject ob = null;
		// Checks only the ground slot; after ButtleModelLoadClear or a failed map load it holds
		// -1, so the request falls back to the Resources copy.
		if (LoadingAssetsNo [6] == no) {
			return Instantiate(PrefabModel [6]) as GameObject;
		}
		if (no >= 0 && no < DbsDataHeader.MapName.Length) {
			string name2 = DbsDataHeader.MapName[no];
			ob = Instantiate(Resources.Load("MapModel/"+name2+"_ground")) as GameObject;
		}
		return ob;
	}

	public GameObject getSkyMapData(int no) {
		GameObject ob = null;
		if (LoadingAssetsNo [7] == no) {
			return Instantiate(PrefabModel [7]) as GameObject;
		}
		if (no >= 0 && no < DbsDataHeader.MapName.Length) {
			string name2 = DbsDataHeader.MapName[no];
			ob = Instantiate(Resources.Load("MapModel/"+name2+"_sky")) as GameObject;
		}
		return ob;
	}

	public GameObject getEffectData(string name) {
		return (GameObject)Resources.Load("Prefab/Effect/"+name, typeof(GameObject));
	}
	
	/// <summary>
	/// Quests with QuestLoadMode 0 load no texture. QuestEnemy 255 picks a random texture from
	/// indices 33-53 (Range(0, 21) gives 0-20); otherwise it uses QuestEnemy / 3, so QuestEnemy 7
	/// maps to index 33 + 2 = 35.
	/// </summary>
	public IEnumerator ButtleLoadLoad() {
		DbsCommonData Cd = DbsCommonData.GetInstance ();

		if (Cd.ProgressQuestData [Cd.GetQuestListNo (Cd.StageNo, Cd.QuestNo)].QuestLoadMode == 0) {
			yield break;
		}
		if (Cd.ProgressQuestData [Cd.GetQuestListNo (Cd.StageNo, Cd.QuestNo)].QuestEnemy == 255) {
			int rand = UnityEngine.Random.Range (0, 21);
			StartCoroutine (LoadTexData (1, 8, TEXDataTop + rand));
		} else {
			StartCoroutine (LoadTexData (1, 8, TEXDataTop + Cd.ProgressQuestData [Cd.GetQuestListNo (Cd.StageNo, Cd.QuestNo)].QuestEnemy / 3));
		}
		while (NowLoadingAssetsFlg[8] == 1 )
			yield return 0;
	}

	/// <summary>
	/// Loads one model at a time into fixed slots: the player into 0, then enemies 0-4 into slots
	/// 1-5, followed by the ground and sky maps of the quest's BattleIcon. An enemy is skipped when
	/// its EnemyNo is 255 or its model number equals the player's or any earlier enemy's;
	/// getModelData then finds that model in the earlier slot, since it searches by number.
	/// </summary>
	public IEnumerator ButtleModelLoad() {
		DbsCommonData Cd = DbsCommonData.GetInstance ();
		
		StartCoroutine (LoadCharData (1, 0, Cd.QuestData.PlayerModelNo));
		while (NowLoadingAssetsFlg[0] == 1 )
			yield return 0;
		if (Cd.QuestData.enemy [0].EnemyNo != 255 && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [0].EnemyNo] != Cd.QuestData.PlayerModelNo) {
			StartCoroutine (LoadCharData (1, 1, DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [0].EnemyNo]));
			while (NowLoadingAssetsFlg[1] == 1 )
				yield return 0;
		}
		if (Cd.QuestData.enemy [1].EnemyNo != 255 && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [1].EnemyNo] != Cd.QuestData.PlayerModelNo 
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [1].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [0].EnemyNo]) {
			StartCoroutine (LoadCharData (1, 2, DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [1].EnemyNo]));
			while (NowLoadingAssetsFlg[2] == 1 )
				yield return 0;
		}
		if (Cd.QuestData.enemy [2].EnemyNo != 255 && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [2].EnemyNo] != Cd.QuestData.PlayerModelNo 
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [2].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [0].EnemyNo]
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [2].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [1].EnemyNo]) {
			StartCoroutine (LoadCharData (1, 3, DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [2].EnemyNo]));
			while (NowLoadingAssetsFlg[3] == 1 )
				yield return 0;
		}
		if (Cd.QuestData.enemy [3].EnemyNo != 255 && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [3].EnemyNo] != Cd.QuestData.PlayerModelNo 
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [3].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [0].EnemyNo]
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [3].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [1].EnemyNo]
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [3].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [2].EnemyNo]) {
			StartCoroutine (LoadCharData (1, 4, DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [3].EnemyNo]));
			while (NowLoadingAssetsFlg[4] == 1 )
				yield return 0;
		}
		if (Cd.QuestData.enemy [4].EnemyNo != 255 && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [4].EnemyNo] != Cd.QuestData.PlayerModelNo 
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [4].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [0].EnemyNo]
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [4].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [1].EnemyNo]
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [4].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [2].EnemyNo]
		    && DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [4].EnemyNo] != DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [3].EnemyNo]) {
			StartCoroutine (LoadCharData (1, 5, DbsDataHeader.ENEMY_MODEL_NO [Cd.QuestData.enemy [4].EnemyNo]));
			while (NowLoadingAssetsFlg[5] == 1 )
				yield return 0;
		}

		StartCoroutine (LoadMapData (1, 6, Cd.getQuestData().BattleIcon));
		while (NowLoadingAssetsFlg[6] == 1 )
			yield return 0;
		StartCoroutine (LoadMapData (1, 7, Cd.getQuestData().BattleIcon));
		while (NowLoadingAssetsFlg[7] == 1 )
			yield return 0;

	}

	/// <summary>
	/// Looks only at slots 0-7; the texture slot 8 is not included.
	/// </summary>
	public bool ButtleModelLoadEndChk() {
		for(int count = 0;count < MODEL_LOADMAX;count++) {
			if ( NowLoadingAssetsFlg[count] == 1 ) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Frees every model and map slot and sets their numbers to -1, so later getModelData,
	/// getMapData and getSkyMapData calls load from Resources until the next battle load.
	/// </summary>
	public void ButtleModelLoadClear() {
		for(int count = 0;count < MODEL_LOADMAX;count++) {
			PrefabModel[count] = null;
			if(wwwLoadAssetsModel[count] != null){
				if(wwwLoadAssetsModel[count].assetBundle)wwwLoadAssetsModel[count].assetBundle.Unload(true);
				wwwLoadAssetsModel[count].Dispose();
			}
			wwwLoadAssetsModel[count] = null;
			LoadingAssetsNo[count] = -1;
		}
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Only sets request flags, never clears them. Stage 0 requests the base set and marks indices
	/// 0-52 as not downloaded. Stages 3, 4 and 5 each add three model indices, one ground index
	/// (21-26) and one sky index (27-32). Other stage numbers add nothing. With LoadMode true the
	/// download pass starts right away.
	/// </summary>
	public void LoadingStageData(int StageNo, bool LoadMode) {

		switch (StageNo) {
		case 0:
			for(int i = 0;i < 8;i++) {
				AssetsLoadReq[i] = true;
			}
			for(int i = 18;i < 23;i++) {
				AssetsLoadReq[i] = true;
			}
			for(int i = 26;i < 29;i++) {
				AssetsLoadReq[i] = true;
			}
			AssetsLoadReq[32] = true;
			for(int i = TEXDataTop;i < AssetMax;i++) {
				AssetsLoadReq[i] = true;
			}
			
			for(int i = 0;i < 53;i++) {
				AssetsLoadEnd[i] = false;
			}
			break;
		case 3:
			AssetsLoadReq[8] = true;
			AssetsLoadReq[10] = true;
			AssetsLoadReq[11] = true;
			AssetsLoadReq[23] = true;
			AssetsLoadReq[29] = true;
			break;
		case 4:
			AssetsLoadReq[12] = true;
			AssetsLoadReq[13] = true;
			AssetsLoadReq[16] = true;
			AssetsLoadReq[25] = true;
			AssetsLoadReq[31] = true;
			break;
		case 5:
			AssetsLoadReq[14] = true;
			AssetsLoadReq[15] = true;
			AssetsLoadReq[17] = true;
			AssetsLoadReq[24] = true;
			AssetsLoadReq[30] = true;
			break;
		default:
			break;
		}
		if (LoadMode) {
			AssetsBandleAllLoad ();
		}
	}
}
