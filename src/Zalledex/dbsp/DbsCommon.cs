namespace Zalledex.dbsp {
	public class DbsCommon {
		/// <summary>
		/// The quest's win condition, as stored in QuestContents.
		/// </summary>
		public enum QuestContentsKind {
			SCAL_KILL = 0,		// 敵を倒した数
			SCAL_SURVIVE = 2,	// 時間まで生き残る
		}
	}
}
