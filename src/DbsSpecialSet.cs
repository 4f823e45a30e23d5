/*
 * Fills the special-move setup screen from the shared data: two equipped slots under Kill and six
 * owned-move buttons under KillSet/Hissatu. A slot value of 255 acts as empty and shows
 * StatusIcon[6] with no labels. Otherwise the move group is (value - SPECRAL_PLAYER_TOP) / 10,
 * which selects the icon and the KillCardGetFlg level shown. InitScene also fills KiryokuNo and
 * clears the drag state, while InitScene2 only redraws the buttons; DbsSpecialSetSelect calls
 * InitScene2 after each change. FreeScene saves the shared data.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsSpecialSet : MonoBehaviour
{
    public void InitScene()
    {
        DbsCommonData dbsCommonData = DbsCommonData.GetInstance();

        for (int i = 0; i < 2; i++)
        {
            GameObject killset = transform.FindChild("Kill").gameObject;
            GameObject killset_button = killset.transform.FindChild("Button" + i).gameObject;
            GameObject background = killset_button.transform.FindChild("Background").gameObject;
            UISlicedSprite background_uislidedsprite = background.GetComponent<UISlicedSprite>();
            GameObject Label = killset_button.transform.FindChild("Label").gameObject;
            UILabel label_text = Label.GetComponent<UILabel>();
            GameObject Label2 = killset_button.transform.FindChild("Label2").gameObject;
            UILabel label_text2 = Label2.GetComponent<UILabel>();

            // Example: a slot value of SPECRAL_PLAYER_TOP + 23 gives group 23 / 10 = 2. The slot
            // then uses StatusIcon[2], Label shows KillCardGetFlg[2], and Label2 shows the
            // UsePower of entry SPECRAL_PLAYER_TOP + 23.
            if (dbsCommonData.KillCardSetNo[ i ]  == 255)
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[6];
                Label.active = false;
                Label2.active = false;
            }
            else
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[(dbsCommonData.KillCardSetNo[i] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10];
                Label.active = true;
                label_text.text = "" + dbsCommonData.KillCardGetFlg[(dbsCommonData.KillCardSetNo[i]-DbsDataHeader.SPECRAL_PLAYER_TOP)/10];
                Label2.active = true;
                label_text2.text = "" + dbsCommonData.SpecialData[dbsCommonData.KillCardSetNo[i]].UsePower;
            }
        }

        for (int i = 0; i < 6; i++)
        {
            GameObject killset = transform.FindChild("KillSet").gameObject;
            GameObject killset_hissatu = killset.transform.FindChild("Hissatu").gameObject;
            GameObject killset_button = killset_hissatu.transform.FindChild("Button" + i).gameObject;
            GameObject background = killset_button.transform.FindChild("Background").gameObject;
            UISlicedSprite background_uislidedsprite = background.GetComponent<UISlicedSprite>();
            GameObject Label = killset_button.transform.FindChild("Label").gameObject;
            UILabel label_text = Label.GetComponent<UILabel>();
            GameObject Label2 = killset_button.transform.FindChild("Label2").gameObject;
            UILabel label_text2 = Label2.GetComponent<UILabel>();


            // An owned-move button is greyed (icon 6, no labels) when the group is not owned (flag
            // 0) or when its group sits in either slot, so an equipped group is not offered again
            // in the list.
            if (dbsCommonData.KillCardGetFlg[i] == 0 ||
                i == (dbsCommonData.KillCardSetNo[0] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10 ||
                i == (dbsCommonData.KillCardSetNo[1] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10)
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[6];
                Label.active = false;
                Label2.active = false;
            }
            else
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[i];
                Label.active = true;
                label_text.text = "" + dbsCommonData.KillCardGetFlg[i];
                Label2.active = true;
                // KillCardGetFlg[i] serves as the level, and entries lie ten per group from
                // SPECRAL_PLAYER_TOP. For group 2, level 1 is index TOP + 20 and level 3 is TOP +
                // 22; DbsSpecialSetSelect builds slot values with the same formula.
                label_text2.text = "" + dbsCommonData.SpecialData[DbsDataHeader.SPECRAL_PLAYER_TOP + i * 10 + (dbsCommonData.KillCardGetFlg[i]-1)].UsePower;
            }
        }

        GameObject kiryoku = transform.FindChild("KiryokuNo").gameObject;
        UILabel kiryokuuilabel = kiryoku.GetComponent<UILabel>();
        // Shown value = Sp of the current exp level + (StatusLevel[1] + AddStatusLevel[1]) *
        // LEVELUP_STATUSUP_POINT. Example: Sp 10, levels 2 and 1, and a point value of 5 give 10 +
        // 3 * 5 = 25.
        int SpPoint = dbsCommonData.LevelupData[dbsCommonData.StatusExpLevel].Sp;

        kiryokuuilabel.text = "" + (SpPoint + (dbsCommonData.StatusLevel[1] + dbsCommonData.AddStatusLevel[1]) * DbsDataHeader.LEVELUP_STATUSUP_POINT);

        DbsSceneMng.GetInstance().FadeInSet(20.0f);
        // Clears the drag tracking that DbsStageClick reads, where inputflag 0 or a MoveDistance
        // of at most 10 counts as a tap.
        dbsCommonData.inputflag = 0;
        dbsCommonData.MoveDistance = 0.0f;
        dbsCommonData.MoveFlameDistance = 0.0f;
    }

    /// <summary>
    /// Same button redraw as InitScene, without the KiryokuNo label, the fade or the input reset,
    /// so it can run after every slot change.
    /// </summary>
    public void InitScene2()
    {
        DbsCommonData dbsCommonData = DbsCommonData.GetInstance();

        for (int i = 0; i < 2; i++)
        {
            GameObject killset = transform.FindChild("Kill").gameObject;
            GameObject killset_button = killset.transform.FindChild("Button" + i).gameObject;
            GameObject background = killset_button.transform.FindChild("Background").gameObject;
            UISlicedSprite background_uislidedsprite = background.GetComponent<UISlicedSprite>();
            GameObject Label = killset_button.transform.FindChild("Label").gameObject;
            UILabel label_text = Label.GetComponent<UILabel>();
            GameObject Label2 = killset_button.transform.FindChild("Label2").gameObject;
            UILabel label_text2 = Label2.GetComponent<UILabel>();

            if (dbsCommonData.KillCardSetNo[i] == 255)
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[6];
                Label.active = false;
                Label2.active = false;
            }
            else
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[(dbsCommonData.KillCardSetNo[i] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10];
                Label.active = true;
                label_text.text = "" + dbsCommonData.KillCardGetFlg[(dbsCommonData.KillCardSetNo[i] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10];
                Label2.active = true;
                label_text2.text = "" + dbsCommonData.SpecialData[dbsCommonData.KillCardSetNo[i]].UsePower;
            }
        }

        for (int i = 0; i < 6; i++)
        {
            GameObject killset = transform.FindChild("KillSet").gameObject;
            GameObject killset_hissatu = killset.transform.FindChild("Hissatu").gameObject;
            GameObject killset_button = killset_hissatu.transform.FindChild("Button" + i).gameObject;
            GameObject background = killset_button.transform.FindChild("Background").gameObject;
            UISlicedSprite background_uislidedsprite = background.GetComponent<UISlicedSprite>();
            GameObject Label = killset_button.transform.FindChild("Label").gameObject;
            UILabel label_text = Label.GetComponent<UILabel>();
            GameObject Label2 = killset_button.transform.FindChild("Label2").gameObject;
            UILabel label_text2 = Label2.GetComponent<UILabel>();


            if (dbsCommonData.KillCardGetFlg[i] == 0 ||
                i == (dbsCommonData.KillCardSetNo[0] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10 ||
                i == (dbsCommonData.KillCardSetNo[1] - DbsDataHeader.SPECRAL_PLAYER_TOP) / 10)
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[6];
                Label.active = false;
                Label2.active = false;
            }
            else
            {
                background_uislidedsprite.spriteName = DbsDataHeader.StatusIcon[i];
                Label.active = true;
                label_text.text = "" + dbsCommonData.KillCardGetFlg[i];
                Label2.active = true;
                label_text2.text = "" + dbsCommonData.SpecialData[DbsDataHeader.SPECRAL_PLAYER_TOP + i * 10 + (dbsCommonData.KillCardGetFlg[i] - 1)].UsePower;
            }
        }
    }
	public void FreeScene()
    {
        DbsCommonData dbsCommonData = DbsCommonData.GetInstance();
        // Writes out the shared data on leaving, so slot changes made here are kept.
        dbsCommonData.Save();
	}
}
