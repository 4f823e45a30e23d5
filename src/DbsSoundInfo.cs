/// <summary>
/// Sound numbers by name. System SEs are the clips "System_<n>", BGMs the clips "bgm_<n>".
/// </summary>
public class DbsSoundInfo {
	public enum ESystemSE {
		SE_SYS_SELECT = 0,		// 決定
		SE_SYS_PULLDOWN = 13,	// ページ送り
	}
	public enum EBGMSound {
		BGM_TIRTLE = 1,			// タイトル
	}
}

public enum DbsSystemSeIndex {
	SE_WINDOW_OPEN = 0,			// ウィンドウを開く
}

// DbsBgmScroll imports this namespace; none of the game's sound types live in it.
namespace Zalledex.dbsp.architecture.sound {
}
