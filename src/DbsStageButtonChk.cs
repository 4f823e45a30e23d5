/*
 * Handles the left and right arrows of stage select: Mode 0 moves ScrollOffsetPoint back one
 * 640-unit page, and any other Mode moves it forward one page, with a sound. It acts only when no
 * button action or message window is active, QuestSelectChk is 0 and ScrollOffset sits on a 640
 * boundary, so presses made mid-scroll are ignored.
 */
using UnityEngine;

public class DbsStageButtonChk : MonoBehaviour
{
    public int Mode;
    public GameObject StageSelect;

    public void OnClick()
    {
        DbsSceneMng dbsSceneMng = DbsSceneMng.GetInstance();
        if (!dbsSceneMng.ButtonFlg && !dbsSceneMng.MessageWindowFlg)
        {
            DbsCommonData dbsCommonData = DbsCommonData.GetInstance();
            DbsStageSelect dbsStageSelect = StageSelect.GetComponent<DbsStageSelect>();

            if (dbsCommonData.QuestSelectChk == 0 && dbsCommonData.ScrollOffset % 640 == 0)
            {
                if (Mode == 0)
                {
                    dbsCommonData.ScrollOffsetPoint -= 640;
                    // The clamp applies only with fewer than four stages; for example, StageMax 3
                    // keeps the point within 0 to 1280. With four or more stages no limit is set
                    // here.
                    if (dbsStageSelect.StageMax < 4 && dbsCommonData.ScrollOffsetPoint < 0)
                    {
                        dbsCommonData.ScrollOffsetPoint = 0;
                    }
                }
                else
                {
                    dbsCommonData.ScrollOffsetPoint += 640;
                    if (dbsStageSelect.StageMax < 4 && dbsCommonData.ScrollOffsetPoint > (dbsStageSelect.StageMax - 1) * 640)
                    {
                        dbsCommonData.ScrollOffsetPoint = (dbsStageSelect.StageMax - 1) * 640;
                    }
                }
                DbsSoundManager.GetInstance().PlaySystemSE((int)DbsSoundInfo.ESystemSE.SE_SYS_PULLDOWN, 1.0f, false, 1.0f);
            }
        }
    }
}
