/*
 * Places one stage panel inside a clipping panel at x = PositionNo * 640 and selects its stage
 * when tapped. Scroll shifts the panel, and OffsetBack keeps its current x so OnClick can tell
 * whether it is centred. A tap on the centred panel, with no quest selected and no button action
 * running, stores StageNo, sets QuestSelectChk to 2 and plays the button animation.
 */
using UnityEngine;

public class DbsStageClick : MonoBehaviour
{
    public int PanelNo;
    public int StageNo;
    public int PositionNo;
    private float OffsetBack;

    public void Init(GameObject Clip_Panel, int Panelno, int Stageno,int Point)
    {

        PanelNo = Panelno;
        StageNo = Stageno;
        PositionNo = Point;

        transform.parent = Clip_Panel.transform;
        transform.localPosition = new Vector3(PositionNo * 640, -20, 0);

        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Example: PositionNo 2 with a scroll offset of -1280 gives x 0, the centred spot.
        OffsetBack = PositionNo * 640;
    }

    public void Scroll(float offset)
    {
        transform.localPosition = new Vector3(PositionNo * 640 + offset, -20, 0);
        OffsetBack = PositionNo * 640 + offset;
    }
    void OnClick()
    {
        if (!DbsSceneMng.GetInstance().MessageWindowFlg)
        {
            DbsCommonData dbsCommonData = DbsCommonData.GetInstance();

            if (dbsCommonData.QuestSelectChk == 0)
            {
                // Only the panel within 1 unit of x 0 responds; side panels ignore taps.
                if (OffsetBack < 1.0f && OffsetBack > -1.0f)
                {
                    if ((!DbsSceneMng.GetInstance().ButtonFlg))
                    {
						// Choosing a different stage resets the quest list's scroll bar, found by
						// a fixed scene path, to 1.0.
						if( dbsCommonData.StageNo != StageNo)
						{
							GameObject Anchor = GameObject.Find("Collection/Collection2D/Camera/Anchor");
							GameObject EffectObj = Anchor.transform.FindChild("QuestScene").gameObject;
							GameObject scroll_bar = EffectObj.transform.FindChild("Scroll Bar").gameObject;
							DbsQuestScroll questScroll = scroll_bar.GetComponent<DbsQuestScroll>();
							UIScrollBar scrollbar = questScroll.GetComponent<UIScrollBar>();
							scrollbar.scrollValue = 1.0f;
						}
                        dbsCommonData.StageNo = StageNo;
                        // StageNo is stored either way, but the select happens only for a tap: no
                        // drag tracked, or a move of 10 or less. QuestSelectChk 2 then blocks
                        // further taps here and in DbsStageButtonChk.
                        if (dbsCommonData.inputflag == 0 || dbsCommonData.MoveDistance <= 10.0f)
                        {
                            DbsSoundManager.GetInstance().PlaySystemSE((int)DbsSoundInfo.ESystemSE.SE_SYS_SELECT, 1.0f, false, 1.0f);
                            dbsCommonData.QuestSelectChk = 2;
                            AnimationState state = animation["StageSelect_Buuton_anm1"];
                            state.time = 0;
                            animation.Play("StageSelect_Buuton_anm1");
                        }
                    }
                }
            }
        }
    }
}
