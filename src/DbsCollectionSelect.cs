/*
 * Builds and lays out the character selection buttons for the collection screen. InitScene shows
 * the panels and calls SetCollectionButton, which gathers the selectable collection numbers,
 * repairs the saved selection and creates one button per entry. InitScene then passes the possibly
 * corrected selection to the name display and to DbsCollectionRoll.SetChar. ScrollCollectionButton
 * and ListTexChange walk the created buttons, and FreeScene destroys them and hides everything.
 * CollectionMax counts the buttons actually created, not the size of the arrays.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsCollectionSelect : MonoBehaviour {


	
	// カセットチェンジのキャラ選択ボタンのプレハブ登録
	public GameObject 	Prefab_Collection;
	// clip-Panelのゲーム内オブジェクト登録
	public GameObject 	Clip_Panel;


    // 選択できるキャラの数
    public int CollectionMax = DbsDataHeader.COLLECTION_MAX;

    // 今使える化のDate Bank上の番号を入れておくリスト
    public int[] CollectionNo = new int[DbsDataHeader.COLLECTION_MAX];
 
    // ボタンの管理用オブジェクト変数
	GameObject[] CollectionList = new GameObject[DbsDataHeader.COLLECTION_MAX];


	// Use this for initialization

    public void InitScene()
    {
        DbsCommonData commonData = DbsCommonData.GetInstance();
        DbsSceneMng sceneMng = DbsSceneMng.GetInstance();
        // キャラ選択画面とキャラ表示用オブジェクトを出す
        sceneMng.PanelCollection.SetActiveRecursively(true);

        sceneMng.Collection3D.SetActiveRecursively(true);
        
        // チェックが入ったキャラを使えるキャラ数と番号を入れる
        SetCollectionButton();

        // ネームの表示(コレクションナンバーで決まる)
        DbsCollection2d Collection2d = sceneMng.PanelCollection.GetComponent<DbsCollection2d>();
        // フォントのフラグ立て
        Collection2d.Setfont(commonData.CollectionSelectNo);


        // Order matters: the selection is read only after SetCollectionButton may have changed it.
        DbsCollectionRoll Collection3D = sceneMng.Collection3D.GetComponent<DbsCollectionRoll>();
        Collection3D.SetChar(commonData.CollectionSelectNo);


        // キャラをスクロールするためのマスク処理
        Clip_Panel.SetActiveRecursively(true);

        DbsSoundManager.GetInstance().PlayBGM(0, DbsSoundStream.STOP_MODE.DEFAULT, 0f, 0.5f);


        sceneMng.FadeInSet(20);

        // Help message 2 appears only on the first visit; SetHelpMessage(2) records that it was
        // shown.
        if (commonData.HelpMessage[2] == false)
        {
            DbsMessageWindow MessageWindow = sceneMng.MessageWindow.GetComponent<DbsMessageWindow>();
            MessageWindow.InitScene(3,22);
            commonData.SetHelpMessage(2);
        }

        // フリックによるキャラ回転に使われるフラグを元に戻す
        commonData.inputflag = 0;
        // Clearing these keeps a flick left over from an earlier visit from moving the scroll bar
        // on the first frame.
        commonData.MoveDistance = 0;
        commonData.MoveFlameDistance = 0;
        

    }


    // オブジェクトの開放
    public void FreeScene()
    {
        // The loop uses CollectionMax before it is zeroed, so a second FreeScene call destroys
        // nothing.
        for (int i = 0; i < CollectionMax; i++)
        {
            Destroy(CollectionList[i]);
        }
        CollectionMax = 0;
        DbsSceneMng sceneMng = DbsSceneMng.GetInstance();
        sceneMng.PanelCollection.SetActiveRecursively(false);
        DbsCollectionRoll Collection3D = sceneMng.Collection3D.GetComponent<DbsCollectionRoll>();
        Collection3D.FreeChar();
        sceneMng.Collection3D.SetActiveRecursively(false);
        Clip_Panel.SetActiveRecursively(false);
        DbsSoundManager.GetInstance().PlayBGM((int)DbsSoundInfo.EBGMSound.BGM_TIRTLE, DbsSoundStream.STOP_MODE.DEFAULT, 0f, 0.5f);
        sceneMng.Collection3D.SetActiveRecursively(false);

    }




    // Dbank上の使用できるキャラの個数と、DbankのIDをリストに入れてキャラ選択ボタンを生成する
	public void SetCollectionButton()
	{
        DbsCommonData commonData = DbsCommonData.GetInstance();
        //使用できるキャラをDbank上の数的に検索
        CollectionMax = 0;

        // An entry whose GetColection value is 2 or more is selectable. Values 2, 0, 3 for numbers
        // 0 to 2 put 0 into CollectionNo[0] and 2 into CollectionNo[1].
        for(int i = 0; i < DbsDataHeader.COLLECTION_MAX; i++)
        {
            if(commonData.GetColection[i] >=2)
            {
                CollectionNo[CollectionMax] = i;
                CollectionMax++;
            }
        }
		//戦闘で得たキャラ後を選択してなくて、最初の使用キャラを選ぶシーンに入ってきたときはから
		//１番弱いキャラを選択したことにしてあげよう
		// →getcolectioniが入っていないところはtrueとしたので問題なさそう
		if(commonData.CollectionSelectNo == DbsDataHeader.COLLECTION_MAX)
		{
			// A CollectionSelectNo equal to COLLECTION_MAX means nothing is selected, and the
			// first selectable number replaces it.
			if(CollectionMax > 0)
			{
				commonData.CollectionSelectNo = (byte)CollectionNo[0];
			}
		}
		// キャラのリストが受け継がれたときなどでその状態を把握してないとこの処理が必要になる
		else if(commonData.GetColection[commonData.CollectionSelectNo] < 2)
		{

			// A saved selection that is no longer selectable falls back to the first selectable
			// number, or to COLLECTION_MAX when there is none.
			if(CollectionMax > 0)
			{
				commonData.CollectionSelectNo = (byte)CollectionNo[0];
			}
			else
			{
				commonData.CollectionSelectNo = (byte)DbsDataHeader.COLLECTION_MAX;
			}
		}

        // ドラゴンボールフーファイターを入れてあげる
        if(CollectionMax < DbsDataHeader.COLLECTION_MAX)
        {
            // An extra entry holding the COLLECTION_MAX value is appended whenever there is room.
            // A list with no selectable numbers therefore still gets one button, and a list where
            // every number is selectable gets no extra entry.
            CollectionNo[CollectionMax] = DbsDataHeader.COLLECTION_MAX;
            CollectionMax ++;

        }

		{
			// Five buttons fit without scrolling, so the bar appears only when there are more than
			// five.
			if(CollectionMax <= 5)
			{
				GameObject OnGameObject = transform.FindChild("Scroll Bar").gameObject;
				OnGameObject.SetActiveRecursively(false);
			}
			else
			{
				GameObject OnGameObject = transform.FindChild("Scroll Bar").gameObject;
				OnGameObject.SetActiveRecursively(true);
			}
			//各倒キャラの数だけボタンを作る
			for ( int i = 0 ; i < CollectionMax ; i++ ) {
				// Each button receives the clip panel, its list index and its collection number.
				// Older objects in CollectionList are overwritten here without being destroyed;
				// only FreeScene destroys them.
				CollectionList[ i ] = (GameObject) Instantiate( Prefab_Collection );
				DbsCollectionClick OnCollectionClick = CollectionList[i].GetComponent<DbsCollectionClick>();
				OnCollectionClick.Init( Clip_Panel , i , CollectionNo[i]);
			}
			// ボタンを生成したところで 初期のスクロールバーの位置で最初のボタンを置く
			GameObject ScrollBarObj = transform.FindChild("Scroll Bar").gameObject;
			DbsCollectionScroll OnCollectionScroll = ScrollBarObj.GetComponent<DbsCollectionScroll>();
			UIScrollBar ScrollBar = OnCollectionScroll.GetComponent<UIScrollBar>();
			// Places the new buttons at the bar's current position before any scrolling happens.
			ScrollCollectionButton(ScrollBar.scrollValue);
			ListTexChange();


		}

	}



    // 選択ボタンのクリックしたのを変える処理
	public void ScrollCollectionButton(float Offset)
	{
        // スクロールをするのは、キャラ選択ボタンが５個以上あるとき
		if(CollectionMax > 5)
		{
			//選択するボタンの数が多ければ多いほど長くスクロールしないといけない
			// Offsetはスクロールバーを上からやるか 下からやるかで方向性変えてた　てか逆さまにしてるみたい
			float StartPoss = (60) * (CollectionMax - 5) * Offset;
			// Every button gets the same offset: 60 per button beyond five, times Offset. Eight
			// buttons at Offset 0.5 give 60 * 3 * 0.5 = 90. With five or fewer buttons nothing
			// moves.
			for( int i = 0 ; i < CollectionMax ; i++)
			{
				DbsCollectionClick OnCollectionClick = CollectionList[i].GetComponent<DbsCollectionClick>();
				OnCollectionClick.Scroll(StartPoss);
			}
		}
	}

	public void ListTexChange()
	{
        for (int i = 0; i < CollectionMax; i++)
        {
            DbsCollectionClick OnCollectionClick = CollectionList[i].GetComponent<DbsCollectionClick>();
            OnCollectionClick.ChangeTexture();
        }
	}
}
