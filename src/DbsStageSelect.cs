/*
 * Drives the stage select screen: builds one button per stage that is open and whose first quest
 * is open, then lays them out as a paged row or, with four or more, a wrapping carousel. Swipes
 * recorded in DbsCommonData scroll the buttons: ScrollOffset is the current scroll,
 * ScrollOffsetPoint the target, and QuestSelectChk gates input and the delayed quest start.
 * InitScene needs StageMax at zero, which FreeScene leaves. It calls SetStageSetPoint before
 * SetStageButton so SetPosition reads the right front index.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsStageSelect : MonoBehaviour {
	public GameObject Prefab_Stage ;
	public GameObject Clip_Panel ;
	/// <summary>
	/// Buttons in creation order; slot k holds the k-th listed stage, not stage number k.
	/// </summary>
	private GameObject[] SelectList = new GameObject[ DbsDataHeader.STAGE_MAX] ;
	public float Animcount ;
	public static string[] StageIcon = {"stage_icon_n004" , "stage_icon_n002" , "stage_icon_n004" , "stage_icon_n001" , "stage_icon_n003" , "stage_icon_n004" , "stage_icon_n004" , "stage_icon_n004" , "stage_icon_n004" , "stage_icon_n004" } ;
	/// <summary>
	/// Used as the count of created buttons and the next free SelectList slot; SetStageButton
	/// counts up from the 0 that FreeScene leaves.
	/// </summary>
	public int StageMax = DbsDataHeader.STAGE_MAX ;			// ステージ数
	/// <summary>
	/// SelectList index of the carousel's front button.
	/// </summary>
	public int StageSetPoint ;									// トップ
	private float QuestStartTime = 0.3f ;
	/// <summary>
	/// Carousel slot per listed button: 0 front, 1 and 2 ahead, −1 and −2 behind, 3 for the rest.
	/// </summary>
	private int[] StagePoint = new int[ 10] {3 , 3 , 3 , 3 , 3 , 3 , 3 , 3 , 3 , 3} ;
	
	/*************************************************
	*
	*************************************************/
	public void InitScene()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		
		Clip_Panel.SetActiveRecursively( true) ;
		
		Dc.QuestSelectChk = 0 ;
		GameObject Child3 = Sm.Collection2DAnchor.transform.FindChild( "QuestScene").gameObject ;
		GameObject Child4 = Child3.transform.FindChild( "Scroll Bar").gameObject ;
		DbsQuestScroll QuestScroll = Child4.GetComponent<DbsQuestScroll>() ;
		UIScrollBar ScrollBar = QuestScroll.GetComponent<UIScrollBar>() ;
		ScrollBar.scrollValue = 1.0f ;
		
		SetStageSetPoint( Dc.StageNo) ;
		
		SetStageButton() ;
		
		GameObject Child1 = Sm.ProgressPanel.transform.FindChild( "MenuScene").gameObject ;
		AnimationState ast1 = Child1.animation[ "MenuScene_anm1"] ;
		ast1.time = 0 ;
		Child1.animation.Play( "MenuScene_anm1") ;

		DbsMessageWindow MessageScript = Sm.MessageWindow.GetComponent<DbsMessageWindow>() ;
		// Help message 3 is shown only once; SetHelpMessage marks it as seen.
		if( !Dc.HelpMessage[ 3]) {
			MessageScript.InitScene( 3 , 23) ;
			Dc.SetHelpMessage( 3) ;
		}
		
		// Applies the stored scroll offset to each button; with four or more buttons SetPosition
		// has already reset it to 0.
		for( int i = 0; i < StageMax; i++) {
			DbsStageClick Stage = SelectList[ i].GetComponent<DbsStageClick>() ;
			Stage.Scroll( -Dc.ScrollOffset) ;
		}
		
		// After a stage clear, queues the clear messages, cancels any pending quest start and
		// saves, so the clear is reported once.
		if( Dc.StageClearReq == true) {
			MessageScript.InitScene( 12 , 0) ;
			MessageScript.InitScene( 3 , 50+Dc.StageClearNo) ;
			Dc.QuestStart = false ;
			Dc.StageClearReq = false ;
			Dc.Save() ;
		}
		
		// Goes straight to the quest list and skips the stage screen's entrance animation.
		if( Dc.QuestStart == true) {
			QuestStart() ;
			Dc.QuestStart = false ;
			
			animation.Stop() ;
		}else{
			AnimationState ast = animation[ "StageSelectScene_anm1"] ;
			ast.time = 0 ;
			animation.Play( "StageSelectScene_anm1") ;
		}
		DbsSceneMng.GetInstance().FadeInSet( 20) ;
	}
	
	/*************************************************
	*
	*************************************************/
	public void SetStageButton()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		
		for( int i = 0; i < DbsDataHeader.STAGE_MAX; i++) {
			// Same filter as SetStageSetPoint; both must match, or StageSetPoint would point at a
			// different button.
			if( (Dc.StageOpen[ i] != 0) && (Dc.QuestOpen[ Dc.GetQuestListNo( i , 0)] != 0)) {
				SelectList[ StageMax] = Instantiate( Prefab_Stage) as GameObject ;
				
				DbsStageClick Stage = SelectList[ StageMax].GetComponent<DbsStageClick>() ;
				Stage.Init( Clip_Panel , StageMax , i , i) ;
				
				// Values below 3 are recomputed: 2 when no quest of this stage has QuestOpen equal
				// to 1, else 1. The change stays in DbsCommonData unsaved, and only 2 keeps the
				// Clear marker. Values of 3 and up get the other button style.
				if( Dc.StageOpen[ i] < 3) {
					int Chk = 1 ;
					for( int j = 0; j < DbsDataHeader.QUEST_MAX; j++) {
						if( (Dc.ProgressQuestData[ j].Stage == i) && (Dc.QuestOpen[ j] == 1)) {
							Chk = 0 ;
							break ;
						}
					}
					if( Chk == 1) {
						Dc.StageOpen[ i] = 2 ;
					}else{
						Dc.StageOpen[ i] = 1 ;
					}
					
					GameObject Child1 = SelectList[ StageMax].transform.FindChild( "Lock").gameObject ;
					Child1.active = false ;
					
					GameObject Child2 = SelectList[ StageMax].transform.FindChild( "Icon").gameObject ;
					UISprite IconLabel = Child2.GetComponent<UISprite>() ;
					IconLabel.spriteName = StageIcon[ i] ;
					
					if( Dc.StageOpen[ i] != 2) {
						GameObject Child3 = SelectList[ StageMax].transform.FindChild( "Clear").gameObject ;
						Child3.active = false ;
					}
				}else{
					GameObject Child1 = SelectList[ StageMax].transform.FindChild( "Background").gameObject ;
					UISlicedSprite Bg = Child1.GetComponent<UISlicedSprite>() ;
					Bg.spriteName = "hanyou_main_button1" ;

					GameObject Child2 = SelectList[ StageMax].transform.FindChild( "Icon").gameObject ;
					UISprite IconLabel = Child2.GetComponent<UISprite>() ;
					// Only stages 3, 4 and 5 get another icon here; the rest keep the prefab's
					// icon.
					if( i == 3) {
						IconLabel.spriteName = "stage_icon_r001" ;
					}else if( i == 4) {
						IconLabel.spriteName = "stage_icon_r003" ;
					}else if( i == 5) {
						IconLabel.spriteName = "stage_icon_r004" ;
					}
					
					GameObject Child3 = SelectList[ StageMax].transform.FindChild( "Clear").gameObject ;
					Child3.active = false ;
				}
				
				GameObject Child4 = SelectList[ StageMax].transform.FindChild( "StageName").gameObject ;
				UISprite StageName = Child4.GetComponent<UISprite>() ;
				StageName.spriteName = "stage_word_n"+i ;
				StageName.MakePixelPerfect() ;
			
				StageMax ++ ;
			}
		}
		
		SetPosition() ;
		
		// Drops any pending swipe so Update does not scroll the new row at once.
		Dc.inputflag = 0 ;
		ScrollSprite() ;
	}
	
	/*************************************************
	*
	*************************************************/
	private void SetPosition()
	{
		// Only four or more buttons get carousel slots. With 5 buttons and StageSetPoint 0,
		// buttons 0, 1 and 2 get 0, 1 and 2, button 4 gets −1 and button 3 gets −2, wrapping at
		// both ends.
		if( StageMax >= 4) {
			DbsCommonData Dc = DbsCommonData.GetInstance() ;
			Dc.ScrollOffset = 0 ;
			Dc.ScrollOffsetPoint = 0 ;
			
			for( int i = 0; i < DbsDataHeader.STAGE_MAX; i++) {
				StagePoint[ i] = 3 ;
			}
			
			int SetPoint = StageSetPoint ;
			StagePoint[ SetPoint] = 0 ;
			SetPoint ++ ;
			if( SetPoint >= StageMax) {
				SetPoint = 0 ;
			}
			StagePoint[ SetPoint] = 1 ;
			SetPoint ++ ;
			if( SetPoint >= StageMax) {
				SetPoint = 0 ;
			}
			StagePoint[ SetPoint] = 2 ;
			
			SetPoint = StageSetPoint-1 ;
			if( SetPoint < 0) {
				SetPoint = StageMax-1 ;
			}
			StagePoint[ SetPoint] = -1 ;
			SetPoint-- ;
			if( SetPoint < 0) {
				SetPoint = StageMax-1 ;
			}
			StagePoint[ SetPoint] = -2 ;
			
			for( int i = 0; i < StageMax; i++) {
				DbsStageClick Stage = SelectList[ i].GetComponent<DbsStageClick>() ;
				Stage.PositionNo = StagePoint[ i] ;
			}
		}
	}
	
	/*************************************************
	*
	*************************************************/
	void Update()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		
		if( (Dc.QuestSelectChk == 0) && (DbsSceneMng.GetInstance().MessageWindowFlg == false)) {
			// ｽﾌﾟﾗｲﾄの切り替え
			Animcount += Time.deltaTime ;
			if( Animcount >= 1.0f) {
				Animcount = 0 ;
			}
			string SpriteName = "hanyou_scroll_r" + (int)(Animcount*0.25f*16) ;
	
			GameObject Child2 = transform.FindChild( "ScrollLeft").gameObject ;
			GameObject Child3 = Child2.transform.FindChild( "Sprite").gameObject ;
			UISprite ArrowSprite = Child3.GetComponent<UISprite>() ;
			ArrowSprite.spriteName = SpriteName ;
	
			GameObject Child4 = transform.FindChild( "ScrollRight").gameObject ;
			GameObject Child5 = Child4.transform.FindChild( "Sprite").gameObject ;
			ArrowSprite = Child5.GetComponent<UISprite>() ;
			ArrowSprite.spriteName = SpriteName ;
		}
		
		// State 2 waits 0.3 s, then opens the quest list, or for StageOpen 3 switches to the shop
		// scene.
		if( Dc.QuestSelectChk == 2) {
			QuestStartTime -= Time.deltaTime ;
			if( QuestStartTime < 0) {
				QuestStartTime = 0.3f ;
				if( Dc.StageOpen[ Dc.StageNo] != 3) {
					animation.Stop() ;
					QuestStart() ;
				}else{
					DbsSceneMng.GetInstance().SetNextSceneNo( DbsSceneMng.SCENE_MODE.SCENE_SHOP) ;
					Dc.QuestSelectChk = 0 ;
				}
			}
		}

		// 平行移動
		if( (DbsSceneMng.GetInstance().MessageWindowFlg == false) && (Dc.inputflag == 2) && (Dc.QuestSelectChk == 0)) {
			// A swipe counts only when longer than 10 and when the row rests on a 640 step, so
			// swipes during a scroll are dropped. A direction within ±30 lowers the target by 640
			// and one beyond ±150 raises it; others leave the target but still play the sound.
			if( (Dc.MoveDistance > 10.0f) && ((Dc.ScrollOffset%640) == 0)) {
				if( (Dc.MoveDirection < 30) && (Dc.MoveDirection > -30)) {
					Dc.ScrollOffsetPoint -= 640 ;
					// A paged row cannot go below its first page; the carousel may, and wraps once
					// the scroll ends.
					if( (StageMax < 4) && (Dc.ScrollOffsetPoint < 0)) {
						Dc.ScrollOffsetPoint = 0 ;
					}
				}else if( (Dc.MoveDirection > 150) || (Dc.MoveDirection < -150)) {
					Dc.ScrollOffsetPoint += 640 ;
					if( Dc.ScrollOffsetPoint > (StageMax-1) * 640) {
						Dc.ScrollOffsetPoint = (StageMax-1) * 640 ;
					}
				}
				
				DbsSoundManager.GetInstance().PlaySystemSE( (int)DbsSoundInfo.ESystemSE.SE_SYS_PULLDOWN) ;
			}
			
			Dc.inputflag = 0 ;
			Dc.MoveDistance = 0 ;
			
			ScrollSprite() ;
		}
		// Eases toward the target at 40·dt/0.0167 per frame, so a 640 step takes about 16 frames
		// at 60 fps, clamping on overshoot.
		if( Dc.ScrollOffsetPoint != Dc.ScrollOffset) {
			if( Dc.ScrollOffsetPoint > Dc.ScrollOffset) {
				Dc.ScrollOffset += 40 * Time.deltaTime / 0.0167f ;
				if( Dc.ScrollOffsetPoint < Dc.ScrollOffset) {
					Dc.ScrollOffset = Dc.ScrollOffsetPoint ;
					
					// In the carousel, a finished step moves the front index with wraparound and
					// zeroes both offsets, so the row scrolls endlessly while offsets stay within
					// one step.
					if( StageMax >= 4) {
						StageSetPoint ++ ;
						if( StageSetPoint >= StageMax) {
							StageSetPoint = 0 ;
						}
						
						Dc.ScrollOffset = 0 ;
						Dc.ScrollOffsetPoint = 0 ;
						
						SetPosition() ;
					}
				}
			}else if( Dc.ScrollOffsetPoint < Dc.ScrollOffset) {
				Dc.ScrollOffset -= 40 * Time.deltaTime / 0.0167f ;
				if( Dc.ScrollOffsetPoint > Dc.ScrollOffset) {
					Dc.ScrollOffset = Dc.ScrollOffsetPoint ;
					
					if( StageMax >= 4) {
						StageSetPoint -- ;
						if( StageSetPoint < 0) {
							StageSetPoint = StageMax-1 ;
						}
						
						Dc.ScrollOffset = 0 ;
						Dc.ScrollOffsetPoint = 0 ;
						
						SetPosition() ;
					}
				}
			}
			
			for( int i = 0; i < StageMax; i++) {
				DbsStageClick Stage = SelectList[ i].GetComponent<DbsStageClick>() ;
				Stage.Scroll( -Dc.ScrollOffset) ;
			}
		}
	}
	
	/*************************************************
	*
	*************************************************/
	public void FreeScene()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		
		// QuestNo 255 skips freeing the quest screen.
		if( Dc.QuestNo != 255) {
			GameObject Child = Sm.Collection2DAnchor.transform.FindChild( "QuestScene").gameObject ;
			DbsQuestSelect QuestSelect = Child.GetComponent<DbsQuestSelect>() ;
			
			QuestSelect.FreeScene() ;
			
			Child.SetActiveRecursively( false) ;
		}
		
		for( int i = 0; i < StageMax; i++) {
			Destroy( SelectList[ i]) ;
		}
		// Zero lets the next SetStageButton refill SelectList from slot 0.
		StageMax = 0 ;
		
		Clip_Panel.SetActiveRecursively( false) ;

		GameObject MessageChild = Sm.MessageWindow.transform.FindChild( "WindowBlack").gameObject ;
		MessageChild.SetActiveRecursively( false) ;
	}
	
	/*************************************************
	* スクロールスプライトの表示非表示
	*************************************************/
	private void ScrollSprite()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		
		GameObject LeftObj = GameObject.Find( "ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/StageSelectScene/ScrollLeft") ;
		// Arrows hide only on a paged row at its first or last page, e.g. 3 buttons end at
		// 1280/640 == 2. Hiding targets the child Sprite, while showing reactivates the whole
		// arrow and brings the sprite back.
		if( (Dc.ScrollOffsetPoint == 0) && (StageMax < 4)) {
			GameObject Child1 = LeftObj.transform.FindChild( "Sprite").gameObject ;
			Child1.SetActiveRecursively( false) ;
			
		}else{
			LeftObj.SetActiveRecursively( true) ;
		}
		
		GameObject RightObj = GameObject.Find( "ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/StageSelectScene/ScrollRight") ;
		if( (Dc.ScrollOffsetPoint/640 == (StageMax-1)) && (StageMax < 4)) {
			GameObject Child1 = RightObj.transform.FindChild( "Sprite").gameObject ;
			Child1.SetActiveRecursively( false) ;
			
		}else{
			RightObj.SetActiveRecursively( true) ;
		}
	}
	
	/*************************************************
	* クエスト開始
	*************************************************/
	private void QuestStart()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		
		GameObject Child1 = Sm.Collection2DAnchor.transform.FindChild( "QuestScene").gameObject ;
		Child1.SetActiveRecursively( true) ;
		DbsQuestSelect QuestSelect = Child1.GetComponent<DbsQuestSelect>() ;
		
		QuestSelect.InitScene() ;
		
		GameObject Child2 = Sm.Collection2DAnchor.transform.FindChild( "MenuScene").gameObject ;
		GameObject Child3 = Child2.transform.FindChild( "Return").gameObject ;
		Child3.SetActiveRecursively( true) ;
		
		// State 1 stops the arrow animation and swipe handling in Update.
		Dc.QuestSelectChk = 1 ;
		
		Sm.HelpMessageSet( 4) ;
	}
	
	/*************************************************
	*
	*************************************************/
	public void SetStageSetPoint( int StageNo)
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;

		// Counts only stages passing SetStageButton's filter, so ListNo equals that stage's
		// SelectList slot. An unlisted StageNo leaves StageSetPoint unchanged.
		int ListNo = 0 ;
		for( int i = 0; i < DbsDataHeader.STAGE_MAX; i++) {
			if( (Dc.StageOpen[ i] != 0) && (Dc.QuestOpen[ Dc.GetQuestListNo( i , 0)] != 0)) {
				if( i == StageNo) {
					StageSetPoint = ListNo ;
					break ;
				}
				
				ListNo ++ ;
			}
		}
	}
}
