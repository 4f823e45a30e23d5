using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The asset map on the game's server: for each asset number, the file to download and its
/// version. It is the text file SMAP_FILE under DbsFileLoadMng.url_Top, one line per asset,
/// "asset-number file version". InitSmap reads it all; loadMetaData reads it again for one asset
/// just before that asset downloads.
/// </summary>
public class DbsSmapMng : MonoBehaviour {

	private static DbsSmapMng instance;
	private static string SMAP_FILE = "smap.txt";

	public bool initializeflg;
	public bool initmetaflg;
	public int Error_No;		// 0:正常 1:アセットマップが読めない

	private Dictionary<int, string> AssetsURL = new Dictionary<int, string>();
	private Dictionary<int, int> AssetsVersion = new Dictionary<int, int>();

	public static DbsSmapMng GetInstance() {
		return instance;
	}

	void Awake() {
		if(null == instance) {
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		} else {
			Destroy(transform.gameObject);
		}
	}

	public void InitSmap() {
		initializeflg = false;
		Error_No = 0;
		StartCoroutine(LoadSmap(-1));
	}

	public void loadMetaData(int no) {
		initmetaflg = false;
		StartCoroutine(LoadSmap(no));
	}

	// サーバーにないアセットはnull
	public string GetURL(int no) {
		return AssetsURL.ContainsKey(no) ? AssetsURL[no] : null;
	}

	public int GetVersion(int no) {
		return AssetsVersion.ContainsKey(no) ? AssetsVersion[no] : 0;
	}

	// no < 0 なら全アセット
	private IEnumerator LoadSmap(int no) {
		string Top = DbsFileLoadMng.GetInstance().url_Top;
		WWW www = new WWW(Top + SMAP_FILE);
		yield return www;
		if(www.error != null) {
			Error_No = 1;
		} else {
			foreach(string line in www.text.Split('\n')) {
				string[] item = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
				if(item.Length < 3) {
					continue;
				}
				int asset = int.Parse(item[0]);
				if(no < 0 || asset == no) {
					AssetsURL[asset] = Top + item[1];
					AssetsVersion[asset] = int.Parse(item[2]);
				}
			}
		}
		www.Dispose();
		if(no < 0) {
			initializeflg = true;
		} else {
			initmetaflg = true;
		}
	}
}
