using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The message window on DbsSceneMng.MessageWindow. One window shows at a time, with the text
/// MessageWindow[messageNo]; a window opened while another is open waits behind it. Types 3
/// (message), 11 (level-up banner) and 12 (stage-clear banner) are closed by the player's tap,
/// types 7 (wait), 8 (download, with a progress bar) and 9 (small loading indicator) by EndScene.
/// Every type but 9 holds the player's input while it is open or waiting: MessageWindowFlg.
/// </summary>
public class DbsMessageWindow : MonoBehaviour {

	public int MessageNo;							// 最後に表示したメッセージ番号
	private List<int[]> WindowList = new List<int[]>();	// 表示中と待ちのウィンドウ {種類, 番号}
	private string ErrorMessage = "";
	private float LoadingParsent;

	public void InitScene(int type, int messageNo) {
		if(type == 8) {
			LoadingParsent = 0;
		}
		WindowList.Add(new int[] {type, messageNo});
		if(WindowList.Count == 1) {
			ShowWindow();
		}
		SetWindowFlg();
	}

	/// <summary>
	/// Closes the first window the program closes (type 7, 8 or 9), shown or waiting.
	/// </summary>
	public void EndScene(int type) {
		for(int i = 0; i < WindowList.Count; i++) {
			if(IsProgramClose(WindowList[i][0])) {
				CloseWindow(i);
				return;
			}
		}
	}

	public void SetLoadingParsent(float rate) {
		LoadingParsent = rate;
		GameObject Bar = transform.FindChild("Window/Progress Bar").gameObject;
		Bar.GetComponent<UISlider>().sliderValue = rate;
	}

	public void SetErrorMessage(string text) {
		ErrorMessage = text;
	}

	public void SetLoadlinPoss(Vector3 pos) {
		transform.FindChild("Loading").localPosition = pos;
	}

	void OnClick() {
		if(WindowList.Count != 0 && !IsProgramClose(WindowList[0][0])) {
			CloseWindow(0);
		}
	}

	private bool IsProgramClose(int type) {
		return type == 7 || type == 8 || type == 9;
	}

	private void CloseWindow(int no) {
		WindowList.RemoveAt(no);
		if(no == 0) {
			ShowWindow();
		}
		SetWindowFlg();
	}

	private void ShowWindow() {
		GameObject Window = transform.FindChild("Window").gameObject;
		GameObject Loading = transform.FindChild("Loading").gameObject;
		Window.SetActiveRecursively(false);
		Loading.SetActiveRecursively(false);
		if(WindowList.Count == 0) {
			return;
		}
		int type = WindowList[0][0];
		MessageNo = WindowList[0][1];
		string text = DbsCommonData.GetInstance().MessageWindow[MessageNo];
		// エラーコードは次のメッセージに添える
		if(type == 3 && ErrorMessage != "") {
			text += " " + ErrorMessage;
			ErrorMessage = "";
		}
		GameObject Show = (type == 9) ? Loading : Window;
		Show.SetActiveRecursively(true);
		Show.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = text;
		if(type != 9) {
			GameObject Bar = Window.transform.FindChild("Progress Bar").gameObject;
			Bar.GetComponent<UISlider>().sliderValue = LoadingParsent;
			Bar.SetActiveRecursively(type == 8);
		}
	}

	private void SetWindowFlg() {
		bool flg = false;
		foreach(int[] w in WindowList) {
			if(w[0] != 9) {
				flg = true;
			}
		}
		DbsSceneMng.GetInstance().MessageWindowFlg = flg;
	}
}
