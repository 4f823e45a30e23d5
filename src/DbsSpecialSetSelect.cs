/*
 * Runs the drag-and-drop of special moves on the setup screen; one script acts three ways by
 * KillChkMode. Mode 0 is on an equipped slot, mode 1 on an owned-move button, and mode 2 on the
 * floating GetButton. Pressing an owned move copies its icon and labels onto GetButton, greys the
 * source and sets GetButton's MoveSet to 1. Update then makes GetButton follow the pointer and, on
 * release, writes the move into slot 0 or 1 if it is dropped over one; clicking a filled slot
 * empties it. Each change ends with DbsSpecialSet.InitScene2 redrawing every button from
 * KillCardSetNo.
 */
using UnityEngine;

public class DbsSpecialSetSelect : MonoBehaviour
{
    /// <summary>
    /// Screen root holding DbsSpecialSet and the GetButton child.
    /// </summary>
    public GameObject SpecialSetScene;
    public int KillChkMode;
    /// <summary>
    /// In mode 0 this is the slot index, 0 or 1; in modes 1 and 2 it is the move group, 0 to 5.
    /// </summary>
    public int KillNo;
    /// <summary>
    /// 1 while GetButton is being dragged; only the mode 2 Update acts on it.
    /// </summary>
    public int MoveSet;

    void OnClick()
    {
        if (!DbsSceneMng.GetInstance().MessageWindowFlg)
        {
            DbsCommonData dbsCommonData = DbsCommonData.GetInstance();

            if (KillChkMode == 0)
            {
                // A slot holding 255 is already empty, so the click does nothing; otherwise
                // KillCardSetPos records the slot before it is cleared.
                if (dbsCommonData.KillCardSetNo[KillNo] != 255)
                {
                    dbsCommonData.KillCardSetPos = KillNo;
                    GameObject background = transform.FindChild("Background").gameObject;
                    UISlicedSprite background_uislidedsprite = background.GetComponent<UISlicedSprite>();
                    background_uislidedsprite.spriteName = Zalledex.dbsp.DbsDataHeader.StatusIcon[6];
                    GameObject Label = transform.FindChild("Label").gameObject;
                    Label.active = false;
                    GameObject Label2 = transform.FindChild("Label2").gameObject;
                    Label2.active = false;
                    dbsCommonData.KillCardSetNo[dbsCommonData.KillCardSetPos] = 255;

                    DbsSpecialSet dbsSpecialSet = SpecialSetScene.GetComponent<DbsSpecialSet>();
                    dbsSpecialSet.InitScene2();
                    MoveSet = 0;
                    DbsSoundManager.GetInstance().PlaySystemSE((int)DbsSoundInfo.ESystemSE.SE_SYS_SELECT, 1.0f, false, 1.0f);
                }
            }
        }
    }
    void OnPress(bool  isPressed)
    {
        if (!DbsSceneMng.GetInstance().MessageWindowFlg)
        {
            DbsCommonData dbsCommonData = DbsCommonData.GetInstance();

            if (isPressed)
            {
                if (KillChkMode == 1)
                {
                    if (dbsCommonData.KillCardGetFlg[KillNo] != 0)
                    {
                        // The move's slot value is TOP + group * 10 + level - 1 (for example,
                        // group 1 at level 2 gives TOP + 11); a drag starts only if neither slot
                        // holds that exact value.
                        if (dbsCommonData.KillCardSetNo[0] != Zalledex.dbsp.DbsDataHeader.SPECRAL_PLAYER_TOP + KillNo * 10 + dbsCommonData.KillCardGetFlg[KillNo] - 1 &&
                            dbsCommonData.KillCardSetNo[1] != Zalledex.dbsp.DbsDataHeader.SPECRAL_PLAYER_TOP + KillNo * 10 + dbsCommonData.KillCardGetFlg[KillNo] - 1)
                        {
                            GameObject EffectObj2 = SpecialSetScene.transform.FindChild("GetButton").gameObject;
                            EffectObj2.active = true;
                            DbsSpecialSetSelect dbsSsSelect = EffectObj2.GetComponent<DbsSpecialSetSelect>();
                            // Hands the drag to GetButton: MoveSet 1 makes its Update follow the
                            // pointer, and KillNo tells it which group to drop.
                            dbsSsSelect.MoveSet = 1;
                            dbsSsSelect.KillNo = KillNo;

                            GameObject Background2 = EffectObj2.transform.FindChild("Background").gameObject;
                            UISlicedSprite Background_uisprite2 = Background2.GetComponent<UISlicedSprite>();
                            Background_uisprite2.spriteName = Zalledex.dbsp.DbsDataHeader.StatusIcon[KillNo];
                            GameObject Label000 = EffectObj2.transform.FindChild("Label").gameObject;
                            Label000.active = true;
                            UILabel label_text2 = Label000.GetComponent<UILabel>();
                            label_text2.text = "" + dbsCommonData.KillCardGetFlg[KillNo];
                            GameObject Label002 = EffectObj2.transform.FindChild("Label2").gameObject;
                            Label002.active = true;
                            UILabel label_text3 = Label002.GetComponent<UILabel>();
                            label_text3.text = "" + dbsCommonData.SpecialData[Zalledex.dbsp.DbsDataHeader.SPECRAL_PLAYER_TOP + KillNo * 10 + (dbsCommonData.KillCardGetFlg[KillNo] - 1)].UsePower;

                            GameObject background = transform.FindChild("Background").gameObject;
                            UISlicedSprite background_uislidedsprite = background.GetComponent<UISlicedSprite>();
                            background_uislidedsprite.spriteName = Zalledex.dbsp.DbsDataHeader.StatusIcon[6];
                            GameObject Label = transform.FindChild("Label").gameObject;
                            Label.active = false;
                            GameObject Label2 = transform.FindChild("Label2").gameObject;
                            Label2.active = false;
                            DbsSoundManager.GetInstance().PlaySystemSE((int)DbsSoundInfo.ESystemSE.SE_SYS_SELECT, 1.0f, false, 1.0f);
                        }
                    }
                    // This button's own MoveSet is cleared; only the GetButton copy drags.
                    MoveSet = 0;
                }
            }
        }
    }
    void Update()
    {
        DbsCommonData dbsCommonData = DbsCommonData.GetInstance();

        if (KillChkMode == 2 && MoveSet == 1)
        {
            // Screen pixels become layout units by subtracting the screen origin, dividing by the
            // scale and subtracting 512 and 288. Example: origin 0, scale 1 and a pointer at (612,
            // 88) give (100, -200), and the clamps below then lift Y to -180.
            float Pos_X = (Input.mousePosition.x - dbsCommonData.ScreenX_Start) / dbsCommonData.Screen_Scale - 512;
            float Pos_Y = (Input.mousePosition.y - dbsCommonData.ScreenY_Start) / dbsCommonData.Screen_Scale - 288;

            if (Pos_Y > 160)
            {
                Pos_Y = 160;
            }
            if (Pos_Y < -180)
            {
                Pos_Y = -180;
            }
            if (Pos_X > 380)
            {
                Pos_X = 380;
            }
            if (Pos_X < -380)
            {
                Pos_X = -380;
            }
            transform.localPosition = new Vector3(Pos_X, Pos_Y, -100);

            // A mouse release or a newly opened message window ends the drag, and GetButton is
            // parked at (0, 0, 100).
            if (Input.GetMouseButtonUp(0) || DbsSceneMng.GetInstance().MessageWindowFlg)
            {
                MoveSet = 0;
                transform.localPosition = new Vector3(0, 0, 100);
                // Drop boxes: X 46 to 238 fills slot 1, and the mirror X -238 to -46 fills slot 0,
                // both for Y -230 to -120. Because Y is clamped at -180, only -180 to -120 can be
                // reached. Example: a drop at (100, -150) fills slot 1. Anywhere else nothing is
                // written, but InitScene2 still redraws, which restores the greyed source.
                if (Pos_X > 46 && Pos_X < 238 && Pos_Y < -120 && Pos_Y > -230)
                {
                    dbsCommonData.KillCardSetPos = 1;
                    // The value is stored as a byte, and 255 is the empty marker.
                    dbsCommonData.KillCardSetNo[dbsCommonData.KillCardSetPos] = (byte)(Zalledex.dbsp.DbsDataHeader.SPECRAL_PLAYER_TOP + KillNo * 10 + dbsCommonData.KillCardGetFlg[KillNo] - 1);
                }
                else if (Pos_X < -46 && Pos_X > -238 && Pos_Y < -120 && Pos_Y > -230)
                {
                    dbsCommonData.KillCardSetPos = 0;
                    dbsCommonData.KillCardSetNo[dbsCommonData.KillCardSetPos] = (byte)(Zalledex.dbsp.DbsDataHeader.SPECRAL_PLAYER_TOP + KillNo * 10 + dbsCommonData.KillCardGetFlg[KillNo] - 1);
                }
                DbsSpecialSet dbsSpecialSet = SpecialSetScene.GetComponent<DbsSpecialSet>();
                dbsSpecialSet.InitScene2();
            }
        }
    }
}
