/*
 * Loads, places and spins the 3D character model shown on the collection screens. SetChar records
 * the collection number, shows the message window's loading state, frees the old model and asks
 * the file loader for the model in slot 0. Update then polls that slot each frame; when loading
 * ends it attaches the model, sets position, scale and animation, blacks the model out in the
 * get-collection-select scene, and closes the window. When no load is pending, the collection
 * scene turns the model and pedestal by mouse flick with a decaying speed, and the get-collection
 * scene turns them at a fixed rate. ChangeCharDataMode links the two methods, and the scene
 * manager's ButtonFlg stays true for the whole load.
 */
using UnityEngine;
using Zalledex.dbsp;

// 3Dカセットの喋るキャラクター部分スクリプト(PrefabのCollection3Dにアタッチ)

public class DbsCollectionRoll : MonoBehaviour {

    /// <summary>
    /// Turns one frame's horizontal mouse movement in pixels into a spin speed in degrees per
    /// second; a 3-pixel drag to the left gives 3 * 20 = 60.
    /// </summary>
    const float FLICK_COEFIICIENT = 20;

    /// <summary>
    /// Drag anchor; after each frame inside the band it takes the current x, so the next delta
    /// covers only that frame's movement.
    /// </summary>
    Vector2		inputPosition;			//初期の座標
    Vector2		outputPosition;			//終了時の座標
    /// <summary>
    /// Signed spin speed in degrees per second. Dragging sets it and each frame decays it in the
    /// collection scene; the get-collection scene overwrites it every frame.
    /// </summary>
    float		flickDistance = 0;		//慣性の距離
    /// <summary>
    /// True between mouse press and release in the collection scene. It is cleared every frame
    /// while a model load is pending, so a drag cannot carry across a model change.
    /// </summary>
    bool		inputflag = false;		//スクロール開始フラグ

    // 画面に出すキャラのID(DbsDataHeaderの順番と同じ)
    int CharNo;

    // キャラを管理するオブジェクト
    GameObject CollectionModel = null;

    // キャラモデルを切り替えるとき立つフラグ
    int     ChangeCharDataMode;

    public float roll_y = 10f;

	// キャラクターナンバー変えるとき用の番号変換
    static int[] CharPathNo = {
        DbsDataHeader.ENEMYMODEL_GOKU,
        DbsDataHeader.ENEMYMODEL_GOKU,
        DbsDataHeader.ENEMYMODEL_GOKU,
        DbsDataHeader.ENEMYMODEL_BEGETA,
        DbsDataHeader.ENEMYMODEL_BEGETA,
        DbsDataHeader.ENEMYMODEL_BEGETA,
        DbsDataHeader.ENEMYMODEL_DODORIA,
        DbsDataHeader.ENEMYMODEL_DODORIA,
        DbsDataHeader.ENEMYMODEL_DODORIA,
        DbsDataHeader.ENEMYMODEL_ZARBON,
        DbsDataHeader.ENEMYMODEL_ZARBON,
        DbsDataHeader.ENEMYMODEL_ZARBON,
        DbsDataHeader.ENEMYMODEL_RECOOME,
        DbsDataHeader.ENEMYMODEL_RECOOME,
        DbsDataHeader.ENEMYMODEL_RECOOME,
        DbsDataHeader.ENEMYMODEL_GINYU,
        DbsDataHeader.ENEMYMODEL_GINYU,
        DbsDataHeader.ENEMYMODEL_GINYU,
        DbsDataHeader.ENEMYMODEL_FRIEZA1,
        DbsDataHeader.ENEMYMODEL_FRIEZA1,
        DbsDataHeader.ENEMYMODEL_FRIEZA1,
        DbsDataHeader.ENEMYMODEL_FRIEZA4,
        DbsDataHeader.ENEMYMODEL_FRIEZA4,
        DbsDataHeader.ENEMYMODEL_FRIEZA4,
        DbsDataHeader.ENEMYMODEL_CELL,
        DbsDataHeader.ENEMYMODEL_CELL,
        DbsDataHeader.ENEMYMODEL_CELL,
        DbsDataHeader.ENEMYMODEL_BROLLY,
        DbsDataHeader.ENEMYMODEL_BROLLY,
        DbsDataHeader.ENEMYMODEL_BROLLY,
        DbsDataHeader.ENEMYMODEL_ANDROID18,
        DbsDataHeader.ENEMYMODEL_ANDROID18,
        DbsDataHeader.ENEMYMODEL_ANDROID18,
        DbsDataHeader.ENEMYMODEL_BUU0,
        DbsDataHeader.ENEMYMODEL_BUU0,
        DbsDataHeader.ENEMYMODEL_BUU0,
        DbsDataHeader.ENEMYMODEL_BUU3,
        DbsDataHeader.ENEMYMODEL_BUU3,
        DbsDataHeader.ENEMYMODEL_BUU3,
        DbsDataHeader.ENEMYMODEL_PICCOLO,
        DbsDataHeader.ENEMYMODEL_PICCOLO,
        DbsDataHeader.ENEMYMODEL_PICCOLO,
        DbsDataHeader.ENEMYMODEL_KRILLIN,
        DbsDataHeader.ENEMYMODEL_KRILLIN,
        DbsDataHeader.ENEMYMODEL_KRILLIN,
        DbsDataHeader.ENEMYMODEL_CELLJR,
        DbsDataHeader.ENEMYMODEL_CELLJR,
        DbsDataHeader.ENEMYMODEL_CELLJR,
        DbsDataHeader.ENEMYMODEL_FRIEZASOLDIER,
        DbsDataHeader.ENEMYMODEL_FRIEZASOLDIER,
        DbsDataHeader.ENEMYMODEL_FRIEZASOLDIER,
        DbsDataHeader.ENEMYMODEL_SAIBAIMAN,
        DbsDataHeader.ENEMYMODEL_SAIBAIMAN,
        DbsDataHeader.ENEMYMODEL_SAIBAIMAN,
        DbsDataHeader.ENEMYMODEL_BIRZ,
        DbsDataHeader.ENEMYMODEL_BIRZ,
        DbsDataHeader.ENEMYMODEL_BIRZ,
        DbsDataHeader.ENEMYMODEL_SGOKU,
        DbsDataHeader.ENEMYMODEL_SGOKU,
        DbsDataHeader.ENEMYMODEL_SGOKU,

    };

    // キャラクターのアニメーション定義
    string[] CharAnim = {
        "beam_SP_FIRE",
        "386_2_WIN_APPEAL_1",
        "ball_SP_CHARGE",
        "000_STAND",
        "ball_SP_FIRE",
        "beam_SP_FIRE",
        "000_STAND",
        "beam_SP_FIRE",
        "explosion_SP_FIRE",
        "386_WIN_APPEAL_1",
        "beam_SP_FIRE",
        "shooting_SP_FIRE",
        "386_WIN_APPEAL_1",
        "054_CHARGE_MAX",
        "beam_SP_FIRE",
        "000_STAND",
        "054_CHARGE_MAX",
        "shooting_SP_FIRE",
        "386_WIN_APPEAL_1",
        "beam_SP_FIRE",
        "389_PROVOKE",
        "000_STAND",
        "beam_SP_CHARGE",
        "ball_SP_CHARGE",
        "000_STAND",
        "beam_SP_CHARGE",
        "explosion_SP_FIRE",
        "000_STAND",
        "071_HEAVY_IN",
        "ball_SP_FIRE",
        "389_PROVOKE",
        "beam_SP_FIRE",
        "shooting_SP_CHARGE",
        "386_WIN_APPEAL_1",
        "389_PROVOKE",
        "beam_SP_FIRE",
        "000_STAND",
        "259_SKILL_1",
        "ball_SP_CHARGE",
        "386_WIN_APPEAL_1",
        "beam_SP_CHARGE",
        "beam_SP_FIRE",
        "000_STAND",
        "259_SKILL_1",
        "shooting_SP_CHARGE",
        "000_STAND",
        "beam_SP_FIRE",
        "384_BATTLE_APPEAL_1",
        "000_STAND",
        "beam_SP_FIRE",
        "057_RUSH_A3",
        "000_STAND",
        "beam_SP_FIRE",
        "331_SP_S_FIRE",
        "000_STAND",
        "125_SMASH_KIDAN_1_OUT",
        "067_LS_OUT",
        "296_SP_2_CHARGE",
        "386_WIN_APPEAL_1",
        "054_CHARGE_MAX",

    };

    // マテリアルをトゥーンにしている(ボスの見た目を黒くしてごまかす)
    // で、いくつか例がありその番号
    static int[] CharMaterialModeTbl = {
        0,
        0,
        0,
        0,
        0,
        0,
        1,
        1,
        1,
        0,
        0,
        0,
        1,
        1,
        1,
        3,
        3,
        3,
        0,
        0,
        0,
        4,
        4,
        4,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        0,
        0,
        0,
        2,
        2,
        2,
        5,
        5,
        5,
        0,
        0,
        0,
        1,
        1,
        1,
        1,
        1,
        1,
        6,
        6,
        6,
        2,
        2,
        2,
        0,
        0,
        0
        ,
    };
    /// <summary>
    /// Starts an asynchronous model switch that Update finishes. CharNo is stored even when No is
    /// out of range, such as the COLLECTION_MAX value DbsCollectionSelect uses when nothing is
    /// selectable, but then no window, flag or load is issued and the current model stays.
    /// </summary>
    public void SetChar(int No)
    {
        CharNo = No;

        if (No < DbsDataHeader.COLLECTION_MAX)
        {
            DbsSceneMng sceneMng = DbsSceneMng.GetInstance();
            DbsMessageWindow MessageWindow = sceneMng.MessageWindow.GetComponent<DbsMessageWindow>();
            // The loading indicator sits at one spot in the collection scene and at another in
            // every other scene that uses this component.
            if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_COLLECTION)
            {
                MessageWindow.SetLoadlinPoss(new Vector3(15, 65, 0));
            }
            else
            {
                MessageWindow.SetLoadlinPoss(new Vector3(-17, 97, 0));
            }
            MessageWindow.InitScene(9, 35);
            // Stays true until Update has placed the new model, where it is set back to false.
            sceneMng.ButtonFlg = true;
            // The previous model is destroyed before the load starts. Update calls FreeChar again
            // just before attaching the new model.
            FreeChar();
            
            // Any non-zero value makes Update poll the loader instead of handling input or
            // spinning.
            ChangeCharDataMode = 1;
            CollectionModel = null;

            // モデルデータロードの発行
            DbsFileLoadMng fileLoadMng = DbsFileLoadMng.GetInstance();
            // Update polls slot 0 through NowLoadingAssetsFlg[0] and reads it back with
            // GetModelObject(0, ...). CharPathNo maps each collection number to a model id, and
            // each model id covers three consecutive numbers.
            fileLoadMng.LoadStartModelData(CharPathNo[No], 0);
        }
    }

    public void FreeChar()
    {
        if (CollectionModel != null)
        {
            Destroy(CollectionModel);
            CollectionModel = null;
        }
    }
	// Update is called once per frame
	void Update () {
        // The branches exclude each other. A pending model change suppresses all input and
        // spinning. Otherwise the current scene decides what happens, and scenes other than the
        // two collection scenes do nothing here.
        DbsCommonData commonData = DbsCommonData.GetInstance();
        DbsSceneMng sceneMng = DbsSceneMng.GetInstance();
        DbsFileLoadMng fileLoadMng = DbsFileLoadMng.GetInstance();

        if (ChangeCharDataMode != 0)
        {
            // モデルデータロード待ち
            if (fileLoadMng.NowLoadingAssetsFlg[0] == 0)
            {
                // The model is built in the first frame in which slot 0 reports no loading in
                // progress. Until then this branch only clears inputflag.
                float CharZoom = 1.0f;
                // シーンによって当該コレクションキャラのナンバーが異なるのでそれを混ぜて拡大の定数を取り出す
                int No;
                // Zoom, animation clip and material mode are indexed by the scene's selected
                // number in common data, while the model itself comes from CharNo. Both are meant
                // to be the number passed to SetChar.
                if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_COLLECTION)
                {
                    No = commonData.CollectionSelectNo;
                }
                else
                {
                    No = commonData.SelectCollectionGet;
                }
                CharZoom = commonData.CollectionData[No].Zoom;

                FreeChar();

                CollectionModel = fileLoadMng.GetModelObject(0, CharPathNo[CharNo]);
                // The model is parented by scene path. The spin code later finds it as a child of
                // this transform through its "(Clone)" name.
                CollectionModel.transform.parent = GameObject.Find("Collection/Collection3D").transform;

                GameObject Daiza = transform.FindChild("daiza").gameObject;
                // For example, a Zoom of 1.5 becomes a scale of 0.9 in the get-collection-select
                // scene, and the model is lifted by 0.6. The pedestal is left where it is because
                // it gets hidden further down.
                if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTIONSELECT)
                {
                    CollectionModel.transform.localPosition = new Vector3(0, 0.6f, 0 );
                    CharZoom *= 0.6f;
                }
                else if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_COLLECTION)
                {
                    CollectionModel.transform.localPosition = new Vector3(0.18f, 0, 0 );
                    Daiza.transform.localPosition = new Vector3(0.18f, 0, 0);
                }
                else
                {
                    CollectionModel.transform.localPosition = new Vector3(  0, -0.2f, 0  );
                    Daiza.transform.localPosition = new Vector3(0, -0.28f, 0);
                }


                
                CollectionModel.transform.localScale = new Vector3( CharZoom, CharZoom, CharZoom );
                CollectionModel.transform.rotation = new Quaternion( 0,180,0 ,0 );
                // SetActiveRecursively is the older Unity call that activates the object and all
                // its children.
                CollectionModel.SetActiveRecursively(true);

                Daiza.transform.localScale = new Vector3(1.7f, 1.3f, 1.7f);
                Daiza.transform.rotation = new Quaternion(0, 180, 0, 0);	


                // Automatic playback is switched off so that only the clip picked from CharAnim by
                // the selected number plays.
                CollectionModel.animation.playAutomatically = false;
                CollectionModel.animation.Play(CharAnim[No]);

                // Only the get-collection-select scene blacks the model out. A
                // MaterialPropertyBlock with a black _Color is applied per renderer, so the shared
                // materials stay unchanged.
                if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTIONSELECT)
                {
                    GameObject kao;
                    // ごく一部のキャラはマテリアルをトゥーン指定しているので
                    // そのままだとまっくらけっけで見えない
                    // 全体か顔を黒くして見た目を誤魔化す(足りなかったらパターン追加します)
                    if (CharMaterialModeTbl[No] == 6)
                    {
                        // For mode 6 the child search starts at BONE_NULL instead of at model.
                        kao = CollectionModel.transform.FindChild("BONE_NULL").gameObject;
                    }
                    else
                    {
                        kao = CollectionModel.transform.FindChild("model").gameObject;
                    }
                    GameObject body;
                    GameObject face;
                    GameObject face_model;
                    MaterialPropertyBlock material = new MaterialPropertyBlock();
                    material.AddColor("_Color", Color.black);

                    // Each mode names the children that carry the body and face renderers for one
                    // group of models. FindChild returns null for a name it cannot find, and the
                    // following .gameObject then throws, so a CharMaterialModeTbl entry must match
                    // that model's hierarchy.
                    switch (CharMaterialModeTbl[No])
                    {
                        case 0:
                            body = kao.transform.FindChild("body").gameObject;
                            face = kao.transform.FindChild("face").gameObject;
                            face_model = face.transform.FindChild("face_0").gameObject;

                            body.renderer.SetPropertyBlock(material);
                            face_model.renderer.SetPropertyBlock(material);
                            break;
                        case 1:
                            body = kao.transform.FindChild("body").gameObject;
                            face_model = kao.transform.FindChild("face_0").gameObject;

                            body.renderer.SetPropertyBlock(material);
                            face_model.renderer.SetPropertyBlock(material);
                            break;
                        case 2:
                            body = kao.transform.FindChild("body").gameObject;
                            face = kao.transform.FindChild("face").gameObject;


                            body.renderer.SetPropertyBlock(material);
                            face.renderer.SetPropertyBlock(material);
                            break;
                        case 3:
                            body = kao.transform.FindChild("polySurface5").gameObject;
                            face = kao.transform.FindChild("face").gameObject;
                            face_model = face.transform.FindChild("polySurface4").gameObject;

                            body.renderer.SetPropertyBlock(material);
                            face_model.renderer.SetPropertyBlock(material);
                            break;
                        case 4:
                            body = kao.transform.FindChild("polySurface5").gameObject;
                            face = kao.transform.FindChild("face").gameObject;
                            face_model = face.transform.FindChild("polySurface6").gameObject;

                            body.renderer.SetPropertyBlock(material);
                            face_model.renderer.SetPropertyBlock(material);
                            break;
                        case 5:
                            body = kao.transform.FindChild("body1").gameObject;
                            face_model = kao.transform.FindChild("face_0").gameObject;

                            body.renderer.SetPropertyBlock(material);
                            face_model.renderer.SetPropertyBlock(material);
                            break;
                        case 6:
                            // In this mode only BONE_WAIST, reached through BONE_PRG_RESERVE and
                            // BONE_RESERVE, is blacked out.
                            GameObject BONE_PRG_RESERVE = kao.transform.FindChild("BONE_PRG_RESERVE").gameObject;
                            GameObject BONE_RESERVE = BONE_PRG_RESERVE.transform.FindChild("BONE_RESERVE").gameObject;
                            GameObject BONE_WAIST = BONE_RESERVE.transform.FindChild("BONE_WAIST").gameObject;
                            
                            BONE_WAIST.renderer.SetPropertyBlock(material);
                            break;
                    
                    }
                }

                // Ends the switch: the buttons are released, polling stops, and the 3D root is
                // switched on again.
                sceneMng.ButtonFlg = false;
                ChangeCharDataMode = 0;
                sceneMng.Collection3D.SetActiveRecursively(true);

                // 戦闘結果キャラ取得のキャラ台座だけ隠す
                if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTIONSELECT)
                {
                    // The pedestal is hidden only in the get-collection-select scene and shown
                    // again in every other scene.
                    GameObject daiza = transform.FindChild("daiza").gameObject;
                    daiza.SetActiveRecursively(false);
                }
                else
                {
                    GameObject daiza = transform.FindChild("daiza").gameObject;
                    daiza.SetActiveRecursively(true);
                }
                DbsMessageWindow MessageWindow = sceneMng.MessageWindow.GetComponent<DbsMessageWindow>();
                // Closes the window that SetChar opened with InitScene(9, 35).
                MessageWindow.EndScene(1);
            }
            // Runs on every frame of a pending change, including the frame that completes it.
            inputflag = false;
        }
        else if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_COLLECTION)
        {
            //タッチを始めたとき
            if (Input.GetMouseButtonDown(0) && inputflag == false)
            {
                // The press is recorded only when no drag is active, so a second press in the
                // middle of a drag does not move the anchor.
                inputPosition = Input.mousePosition;	//マウスのXY座標取得
                inputflag = true;
            }


            //タッチしていたら
            if (inputflag == true)
            {
                //今の座標が、(元の座標ー前の座標)だけずれるように
                float MousePosX = (Input.mousePosition.x - commonData.ScreenX_Start) / commonData.Screen_Scale - 512;

                // MousePosX takes off ScreenX_Start, divides by Screen_Scale and shifts by 512.
                // With a start of 0 and a scale of 1, a pointer at x 612 gives 100 and counts,
                // while x 200 gives -312 and is ignored.
                if(MousePosX > -200 && MousePosX < 300)
                {
                    outputPosition = Input.mousePosition;
                    // The speed comes from this frame's movement alone: moving from x 500 to 497
                    // gives (500 - 497) * 20 = 60. Outside the band neither the speed nor the
                    // anchor changes, so the first frame back inside the band includes all the
                    // movement made outside it.
                    flickDistance = (inputPosition.x - outputPosition.x) * FLICK_COEFIICIENT;
                    inputPosition.x = outputPosition.x;	//今の座標を引き継ぐ

                }
                // 指を離したらタッチしていない状態に設定する

                if (Input.GetMouseButtonUp(0))
                {
                    // Release only ends the drag. flickDistance keeps its last value and then
                    // decays, which gives the inertia.
                    inputflag = false;
                }
            }


            if (CollectionModel != null)
            {

                // The model is looked up each frame by its instance name under this transform,
                // keyed by CollectionSelectNo rather than CharNo. The pedestal turns by the same
                // angle, so the two stay aligned.
                GameObject Character = transform.FindChild(DbsDataHeader.ModelName[CharPathNo[commonData.CollectionSelectNo]] + "(Clone)").gameObject;
                Character.transform.Rotate(0, flickDistance * Time.deltaTime, 0);

                GameObject Daiza = transform.FindChild("daiza").gameObject;
                Daiza.transform.Rotate(0, flickDistance * Time.deltaTime, 0);



                // Decay that scales with frame rate. At 60 fps (deltaTime about 0.0167) it divides
                // by 1.05 each frame, at 30 fps by about 1.1, and a paused frame (deltaTime 0)
                // keeps the speed.
                flickDistance /= (1.0f + 0.05f * Time.deltaTime / 0.0167f);
            }
        }
        else if (sceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTION)
        {
            // deltaTime enters twice in this fixed spin. At 60 fps (deltaTime about 0.0167) the
            // speed is about -40 and each frame turns about -0.67 degrees. At 30 fps the speed is
            // about -80 and each frame turns about -2.7 degrees.
            flickDistance = -40f * Time.deltaTime / 0.0167f;
            // The model is keyed by SelectCollectionGet, the same number the load branch used for
            // zoom and animation in this scene.
            GameObject Character = transform.FindChild(DbsDataHeader.ModelName[CharPathNo[commonData.SelectCollectionGet]] + "(Clone)").gameObject;
            Character.transform.Rotate(0, flickDistance * Time.deltaTime, 0);

            GameObject Daiza = transform.FindChild("daiza").gameObject;
            Daiza.transform.Rotate(0, flickDistance * Time.deltaTime, 0);
        }
	}
}
