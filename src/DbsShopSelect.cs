/*
 * Builds the shop's item buttons from prefab copies, one for each stage item still on sale, and
 * runs the buy flow as a state machine in Update keyed on ShopMode. InitScene fills the list and
 * picks which help message opens. Once ShopMode is set to 5, Update waits 0.3 seconds, hands the
 * ShopScene object and the method name ShopBuyEnd to the store, and buys ShopBuyNo. ShopBuyEnd
 * sets mode 10, which loads stage data for stage items. Mode 15 then waits for the message window
 * to close, and mode 20 picks the next scene. FreeScene destroys the buttons and resets the mode.
 */
using UnityEngine;

public class DbsShopSelect : MonoBehaviour
{
    public GameObject Prefab_Shop;
    public GameObject Clip_Panel;
    /// <summary>
    /// ShopList is sized by SHOP_MAX, but only slots 0 to ShopMax-1 hold buttons; FreeScene,
    /// ScrollShopButton and ShopChkClear touch only that prefix.
    /// </summary>
    private GameObject[] ShopList = new GameObject[Zalledex.dbsp.DbsDataHeader.SHOP_MAX];
    public int ShopMax = 5;
    public int ShopMode;
    /// <summary>
    /// Countdown for mode 5; it is set back to 0.3 when it fires, so the next buy waits again.
    /// </summary>
    private float ShopStartTime = 0.3f;
    public int ShopBuyNo;
    /// <summary>
    /// RestoreWaitTime counts time after a restore reports items; RestoreWaitTimeMax counts how
    /// long mode 1 has waited with none.
    /// </summary>
    public float RestoreWaitTime;
    public float RestoreWaitTimeMax;
    private static string[] StageIcon = { "shop_icon06", "shop_icon03", "shop_icon04" };

    public void InitScene()
    {
        DbsCommonData dbsCommonData = DbsCommonData.GetInstance();
        DbsStoreMng dbsStoreMng = DbsStoreMng.GetInstance();
        DbsSceneMng dbsSceneMng = DbsSceneMng.GetInstance();
        DbsMessageWindow dbsMessageWindow = dbsSceneMng.MessageWindow.GetComponent<DbsMessageWindow>();

        Clip_Panel.SetActiveRecursively(true);
        SetShopButton();
        GameObject scroll_bar = transform.FindChild("Scroll Bar").gameObject;
        // With fewer than five buttons they all fit, so the scroll bar is hidden; ScrollShopButton
        // likewise moves nothing below five.
        if (ShopMax < 5)
        {
            scroll_bar.SetActiveRecursively(false);
        }
        else
        {
            scroll_bar.SetActiveRecursively(true);
        }
        // At most one message opens: message 14 when the store is not initialised and FreeFlg is
        // set, otherwise message 24 while HelpMessage[4] is false, followed by SetHelpMessage(4).
        if (!dbsStoreMng.StoreInitFlg && dbsStoreMng.FreeFlg)
        {
            dbsMessageWindow.InitScene(3, 14);
        }
        else if (!dbsCommonData.HelpMessage[4])
        {
            dbsMessageWindow.InitScene(3, 24);
            dbsCommonData.SetHelpMessage(4);
        }

        GameObject restore = transform.FindChild("Restore").gameObject;
        restore.SetActiveRecursively(false);

        DbsSceneMng.GetInstance().FadeInSet(20.0f);
    }

    public void FreeScene()
    {
        // Only the first ShopMax slots hold buttons; ShopMax is then zeroed, so a second call
        // destroys nothing.
        for (int i = 0; i < ShopMax; i++)
        {
            Destroy(ShopList[i]);
        }
        ShopMax = 0;
        ShopMode = 0;
        Clip_Panel.SetActiveRecursively(false);
        DbsSceneMng dbsSceneMng = DbsSceneMng.GetInstance();
        GameObject WindowBlack = dbsSceneMng.MessageWindow.transform.FindChild("WindowBlack").gameObject;
        WindowBlack.SetActiveRecursively(false);
    }

    public void SetShopButton()
    {
        DbsCommonData dbsCommonData = DbsCommonData.GetInstance();

        // Reset so the rebuild fills ShopList from slot 0.
        ShopMax = 0;

        // Items 2 to 4 are stage items checked against StageOpen[3] to StageOpen[5]; item i goes
        // to the button and to GetPrice, while ShopMax gives the slot. Example: if StageOpen[3] is
        // not 3 but the other two are, items 3 and 4 take slots 0 and 1 and ShopMax ends at 2.
        for (int i = 2; i < 5; i++)
        {
            // An item is skipped unless its stage is still for sale (StageOpen value 3), so
            // already-bought stages get no button and ShopMax can end at zero.
            if ((i == 0 && dbsCommonData.SenzCount >= 999) ||
                (i == 1 && dbsCommonData.SenzCount >= 995) ||
                (i == 2 && dbsCommonData.StageOpen[3] != 3) ||
                (i == 3 && dbsCommonData.StageOpen[4] != 3) ||
                (i == 4 && dbsCommonData.StageOpen[5] != 3))
            {
                continue;
            }

            ShopList[ShopMax] = Instantiate(Prefab_Shop) as GameObject;
            DbsShopClick dbsShopClick = ShopList[ShopMax].GetComponent<DbsShopClick>();
            // The button receives the clip panel, its slot number ShopMax and its item number i.
            dbsShopClick.Init(Clip_Panel, ShopMax, i);
            DbsStoreMng dbsStoreMng = DbsStoreMng.GetInstance();

            if (i < 2)
            {
                GameObject quest = ShopList[ShopMax].transform.FindChild("Sprite (DB_test__0000s_0014)").gameObject;
                quest.active = false;
                GameObject exstage = ShopList[ShopMax].transform.FindChild("Sprite (shop_exstage)").gameObject;
                exstage.active = false;
                GameObject Label = ShopList[ShopMax].transform.FindChild("Label").gameObject;
                Label.active = false;
                GameObject LabelNo = ShopList[ShopMax].transform.FindChild("LabelNo").gameObject;
                UILabel labelno = LabelNo.GetComponent<UILabel>();
                labelno.text = dbsCommonData.UIHelp[45 + i];
            }
            else
            {
                // Stage items hide two sprites and LabelNo, put the name UIHelp[45 + i] in Label,
                // and swap the quest sprite for the stage icon.
                GameObject carin = ShopList[ShopMax].transform.FindChild("Sprite (shop_carin)").gameObject;
                carin.active = false;
                GameObject senzu = ShopList[ShopMax].transform.FindChild("Sprite (shop_senzu)").gameObject;
                senzu.active = false;

                GameObject LNo = ShopList[ShopMax].transform.FindChild("LabelNo").gameObject;
                LNo.active = false;
                GameObject label = ShopList[ShopMax].transform.FindChild("Label").gameObject;
                UILabel label_name = label.GetComponent<UILabel>();
                label_name.text = dbsCommonData.UIHelp[45 + i];
                GameObject exstage2 = ShopList[ShopMax].transform.FindChild("Sprite (DB_test__0000s_0014)").gameObject;
                UISprite quest_stage = exstage2.GetComponent<UISprite>();
                // Items 2 to 4 map onto StageIcon entries 0 to 2, so the array must keep three
                // entries in item order.
                quest_stage.spriteName = StageIcon[i - 2];
            }
            GameObject yen = ShopList[ShopMax].transform.FindChild("Yen").gameObject;
            UILabel yenlabel = yen.GetComponent<UILabel>();
            yenlabel.text = dbsStoreMng.GetPrice(i);
            ShopMax++;
        }
        // Offset 0 makes Cal zero, so a fresh list starts unshifted; with fewer than five buttons
        // the call does nothing.
        ScrollShopButton(0.0f);
    }

    public void ScrollShopButton(float Offset)
    {
        if (ShopMax >= 5)
        {
            // Travel grows by 90 for each button past four. Example: 6 buttons and Offset 0.5 give
            // (90 * 2 - 40) * 0.5 = 70.
            float Cal = (90 * (ShopMax - 4) - 40) * Offset;

            for (int i = 0; i < ShopMax; i++)
            {
                DbsShopClick dbsShopClick = ShopList[i].GetComponent<DbsShopClick>();
                dbsShopClick.Scroll(Cal);
            }
        }
    }

    private void ShopBuyEnd()
    {
        // Private, but reached by name: mode 5 passes the string ShopBuyEnd to the store, and this
        // moves the flow on to mode 10.
        ShopMode = 10;
    }

    private void Update()
    {
        DbsStoreMng dbsStoreMng = DbsStoreMng.GetInstance();
        DbsSceneMng dbsSceneMng = DbsSceneMng.GetInstance();
        DbsMessageWindow dbsMessageWindow = dbsSceneMng.MessageWindow.GetComponent<DbsMessageWindow>();

        // Modes: 0 idle, 1 waiting on a restore, 5 delayed buy, 10 after a buy, 15 waiting for the
        // message window, 20 choose the next scene.
        switch (ShopMode)
        {
            case 0:
                break;
            case 1:
                // When items arrive, the wait window is replaced by message 19 after one more
                // second; with none for over 10 seconds, it is replaced by message 15.
                if (dbsStoreMng.RestoreCount != 0)
                {
                    RestoreWaitTimeMax = 0.0f;
                    RestoreWaitTime += Time.deltaTime;
                    if (RestoreWaitTime >= 1.0f)
                    {
                        dbsMessageWindow.EndScene(1);
                        dbsMessageWindow.InitScene(3, 19);
                        ShopMode = 0;
                    }
                }
                else
                {
                    RestoreWaitTimeMax += Time.deltaTime;
                    if (RestoreWaitTimeMax > 10.0f)
                    {
                        dbsMessageWindow.EndScene(1);
                        dbsMessageWindow.InitScene(3, 15);
                        ShopMode = 0;
                    }
                }

                break;
            case 5:
                {
                    ShopStartTime -= Time.deltaTime;
                    if (ShopStartTime < 0.0f)
                    {
                        ShopStartTime = 0.3f;
                        // ShopMode drops to 0 right after BuyItem, and the flow resumes only when
                        // ShopBuyEnd sets 10.
                        GameObject progressscene = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/ShopScene");
                        dbsStoreMng.SetBuySendMessage(progressscene, "ShopBuyEnd");
                        dbsStoreMng.BuyItem(ShopBuyNo);
                        ShopMode = 0;
                    }
                    break;
                }
            case 10:
                {
                    // Stage items 2, 3 and 4 load stage data 3, 4 and 5, the same numbers as the
                    // StageOpen indexes checked in SetShopButton; for example, StoreSelectNo 3
                    // loads 4.
                    if (dbsStoreMng.StoreSelectNo == 2 || dbsStoreMng.StoreSelectNo == 3 ||
                        dbsStoreMng.StoreSelectNo == 4)
                    {
                        DbsFileLoadMng dbsFileLoadMng = DbsFileLoadMng.GetInstance();
                        dbsFileLoadMng.LoadingStageData(dbsStoreMng.StoreSelectNo + 1, true);
                        ShopMode = 15;
                    }
                    else
                    {
                        ShopMode = 20;
                    }
                }
                break;
            case 15:
                {
                    if (!dbsSceneMng.MessageWindowFlg)
                    {
                        ShopMode = 20;
                    }
                    break;
                }
            case 20:
                {
                    DbsMessageWindow messageWindow = dbsSceneMng.MessageWindow.gameObject.transform.GetComponent<DbsMessageWindow>();
                    // Message 36 sends the player to the title first. Select numbers 9 and up only
                    // reset the button backgrounds, 0 and 1 go to status, and 2 to 4 go to the
                    // stage scene. Numbers 5 to 8 change no scene.
                    if (messageWindow.MessageNo == 36)
                    {
                        DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_TITLE);
                    }
                    else if (dbsStoreMng.StoreSelectNo >= 9)
                    {
                        ShopChkClear();
                    }
                    else
                    {
                        switch (dbsStoreMng.StoreSelectNo)
                        {
                            case 0:
                            case 1:
                                DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_STATUS);
                                break;
                            case 2:
                            case 3:
                            case 4:
                                DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_STAGE);
                                break;
                        }
                    }
                    ShopMode = 0;
                    break;
                }
        }

    }

    public void ShopChkClear()
    {
        for (int i = 0; i < ShopMax; i++)
        {
            // Gives every built button the shop_button_n background sprite.
            GameObject background = ShopList[i].transform.FindChild("Background").gameObject;
            UISlicedSprite background_uislidedsprite = background.GetComponent<UISlicedSprite>();
            background_uislidedsprite.spriteName = "shop_button_n";
        }
    }
}
