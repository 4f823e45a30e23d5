using UnityEngine;
using System.Collections;

/// <summary>
/// The game's store, over the platform's billing service. Items 0 and 1 are senzu (1 and 5),
/// items 2 to 4 open stages 3 to 5. Each request is answered on a later frame; then StoreSelectNo
/// holds the item bought (9 when nothing was) and the callback set by SetBuySendMessage is sent.
/// Only a paid answer changes the save.
/// </summary>
public class DbsStoreMng : MonoBehaviour {

	private static DbsStoreMng instance;

	private static string[] ItemId = {"senzu_1", "senzu_5", "stage_3", "stage_4", "stage_5"};
	private static int[] SenzNum = {1, 5};

	public bool StoreInitFlg;
	public bool FreeFlg = true;		// 初期化・購入・リストア中でない
	public bool BuyWaitFlg;			// 購入中
	public int StoreSelectNo = 9;	// 購入したアイテム 9以上:購入なし
	public int RestoreCount;

	private GameObject SendTarget;
	private string SendMethod;

	public static DbsStoreMng GetInstance() {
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

	public void StoreInit() {
		if(!FreeFlg) {
			return;
		}
		FreeFlg = false;
		StartCoroutine(StoreInitWait());
	}

	public string GetPrice(int no) {
		return Billing.GetPrice(ItemId[no]);
	}

	public void SetBuySendMessage(GameObject target, string methodName) {
		SendTarget = target;
		SendMethod = methodName;
	}

	public void BuyItem(int no) {
		FreeFlg = false;
		BuyWaitFlg = true;
		StartCoroutine(BuyWait(no));
	}

	// バトル中の仙豆購入
	public void ShopSenzBuy(GameObject target, string methodName) {
		SetBuySendMessage(target, methodName);
		BuyItem(0);
	}

	public void ReStore() {
		FreeFlg = false;
		StartCoroutine(ReStoreWait());
	}

	private IEnumerator StoreInitWait() {
		BillingRequest req = Billing.Init();
		while(!req.isDone) {
			yield return 0;
		}
		StoreInitFlg = true;
		FreeFlg = true;
	}

	private IEnumerator BuyWait(int no) {
		BillingRequest req = Billing.Purchase(ItemId[no]);
		while(!req.isDone) {
			yield return 0;
		}
		StoreSelectNo = 9;
		if(req.paid) {
			ItemGet(no);
			StoreSelectNo = no;
			DbsCommonData.GetInstance().Save();
		}
		BuyWaitFlg = false;
		FreeFlg = true;
		SendBuyMessage();
	}

	// 購入済みのステージを戻す
	private IEnumerator ReStoreWait() {
		BillingRequest req = Billing.Restore();
		while(!req.isDone) {
			yield return 0;
		}
		DbsCommonData Dc = DbsCommonData.GetInstance();
		StoreSelectNo = 9;
		RestoreCount = 0;
		foreach(string id in req.items) {
			for(int no = 2; no < ItemId.Length; no++) {
				if(ItemId[no] == id && Dc.StageOpen[no+1] == 3) {
					ItemGet(no);
					RestoreCount++;
				}
			}
		}
		if(RestoreCount != 0) {
			Dc.Save();
		}
		FreeFlg = true;
		SendBuyMessage();
	}

	private void ItemGet(int no) {
		DbsCommonData Dc = DbsCommonData.GetInstance();
		if(no < 2) {
			Dc.SenzCount += SenzNum[no];
		} else if(Dc.StageOpen[no+1] == 3) {
			Dc.StageOpen[no+1] = 1;
		}
	}

	private void SendBuyMessage() {
		if(SendTarget != null) {
			SendTarget.SendMessage(SendMethod);
		}
	}
}
