/*
 * Plays background music and sound effects through one persistent instance that survives scene
 * loads. Music runs on two child DbsSoundStream objects, currentBGM and lastBGM, which
 * FadeChangeBGM swaps on each change so the outgoing track can fade out or pause while the new one
 * plays. Each sound effect gets its own temporary GameObject with an AudioSource under
 * SeListObject, named "clip_" plus the clip name, and StopSE, StopSEAll, searchClipObject and
 * volUpdata find these objects by that name. aSeAttackList holds the effect names started this
 * frame through PlaySE or PlaySystemSE and is emptied in LateUpdate, so each such name starts at
 * most once per frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Zalledex.dbsp;

public class DbsSoundManager : MonoBehaviour {
	
	/// <summary>
	/// Set by the first Awake; later copies destroy their own GameObject, and GetInstance returns
	/// null before any Awake has run.
	/// </summary>
	private static DbsSoundManager	instance;
	
	/// <summary>
	/// Parent of every effect object made by PlayAudioClip; StopSEAll destroys its children and
	/// searchClipObject looks them up by name.
	/// </summary>
	public GameObject		SeListObject;

	//	長いので的な
	public AudioClip[]	clipsBGM;
	/// <summary>
	/// Clips are matched by exact name: clipsBGM by "bgm_" + id, this array by "se_" + id and
	/// clipsSYSTEMSE by "System_" + id; null entries are skipped.
	/// </summary>
	public AudioClip[]	clipsSE;
	public AudioClip[]	clipsSYSTEMSE;

	/// <summary>
	/// currentBGM holds the most recently requested track, lastBGM the previous one, which is
	/// fading out, paused or stopped.
	/// </summary>
	private DbsSoundStream	currentBGM = null;
	private DbsSoundStream	lastBGM    = null;
	
	/// <summary>
	/// mainSeVolume is multiplied into each effect's volume when it starts, so changing it later
	/// does not rescale effects already playing.
	/// </summary>
	private float mainSeVolume;
	private float mainBgmVolume;

	private List<string>	aSeAttackList;

	public static DbsSoundManager GetInstance(){
		return instance;
	}

	/// <summary>
	/// Both music streams are created here as children and get the saved BGM volume, which defaults
	/// to 1 when no preference is stored.
	/// </summary>
	void Awake () {
		if( null == instance ) {
			instance = this;
			// ゲームオブジェクトをDestroyしないようにする
			DontDestroyOnLoad( transform.gameObject );
			
			// SE待ちリストを持っとく
			aSeAttackList = new List<string>();
			
		} else {
			Destroy( transform.gameObject );
		}
		
		
		// BGM 初期化
		currentBGM = CreateBgmStream( "BGM 0" );		
		lastBGM    = CreateBgmStream( "BGM 1" );
	
		//	デフォルト値はプレイヤーセットを参照
		mainSeVolume     = PlayerPrefs.GetFloat("SEVOL",1f);
		mainBgmVolume    = PlayerPrefs.GetFloat("BGMVOL",1f);
	
		//	各ストリームに設定
		currentBGM.SetMainVolume( mainBgmVolume );
		lastBGM.SetMainVolume( mainBgmVolume );
	}
	
	/// <summary>
	/// LateUpdate runs after every Update of the frame, so an effect name blocked as a duplicate
	/// this frame can start again next frame.
	/// </summary>
	protected void LateUpdate () {
		//	リストクリア
		aSeAttackList.Clear();
	}
	
	//オプション変更時の処理
	public void volUpdata(float sevol ,float bgmvol){
		 
		//	SEボリュームが変更したら
		if(sevol != mainSeVolume){
			mainSeVolume= sevol;
			
			//	SE消す
			if(mainSeVolume <=  0.0f){
				// Objects named "One shot audio" and the effects made by PlayAudioClip, named
				// "clip_...", are stopped here.
				AudioSource[] audsound = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
				foreach (AudioSource audioS in audsound) {
					if(audioS.gameObject.name == "One shot audio" || audioS.gameObject.name.StartsWith("clip_")){
						//	SE削除
						audioS.Stop();
					}
				}
			}
		}
		
		//	BGMボリュームが変更したら
		if(bgmvol != mainBgmVolume){
			mainBgmVolume = bgmvol;
			// Both streams get the new value so the fading or paused one stays on the same scale
			// as the current one.
			currentBGM.SetMainVolume(mainBgmVolume);
			lastBGM.SetMainVolume(mainBgmVolume);
		}
	}

	/// <summary>
	/// The stream is parented to the manager, so it survives scene loads with it; AddComponent runs
	/// DbsSoundStream's Awake, which adds the AudioSource.
	/// </summary>
	private DbsSoundStream	CreateBgmStream( string name ) {
		return new GameObject( name ) {
			transform = { parent = transform }
		}.AddComponent<DbsSoundStream>();
	}

	//	BGM制御系
	public void PlayBGM( int id , DbsSoundStream.STOP_MODE mode , float fadeTime , float volume = 1.0f ) {
		DbsCommonData dts = DbsCommonData.GetInstance();
		// BgmNo is recorded before any check, so it holds the requested id even when music is
		// disabled, already playing or the clip is missing.
		dts.BgmNo = id;
		
		string name = "bgm_" + id;
		//	すでに再生されていたら抜ける
		if (currentBGM.IsPlaying( name )) {
			return;
		}
		
				
		//	BGMが許可されていなかったら抜ける
			if( dts.OptionBgm == false ) {
				
				return;
			}
		
		// クリップ検索
		AudioClip clip = FindBGMClip( name );
		// A missing clip changes nothing, and the current music keeps playing.
		if (null != clip) {
			// 音楽再生
			FadeChangeBGM( clip, mode, fadeTime, volume );
			
		}
	}
	
	public void StopBGM( DbsSoundStream.STOP_MODE mode, float fadeTime ) {
		currentBGM.Stop( mode, fadeTime );
		// The previous stream is stopped at once in DEFAULT mode, which clears any pause so
		// FadeChangeBGM can no longer resume it.
		lastBGM.Stop();
	}
	
	/// <summary>
	/// Only one object is destroyed per call: "clip_se_" + id is tried before "clip_System_" + id.
	/// </summary>
	public void StopSE( int id ) {
		//	対象のSEを探す
		GameObject obj = searchClipObject(id);
		if(obj != null){
			Destroy(obj);
		}
	}
	
	/// <summary>
	/// The played volume is volume times mainSeVolume, for example 0.5 × 0.8 = 0.4.
	/// </summary>
	public void PlaySE( int id, float volume = 1.0f ,bool loopflg = false , float pitch = 1.0f) {
		string name = "se_" + id;
		DbsCommonData dts = DbsCommonData.GetInstance();
				
		//	SEが許可されていなかったら抜ける
		if( dts.OptionSe == false ) {
			return;
		}
		
		//	再生予約リストに名前がなかったら抜ける
		foreach(string str in aSeAttackList){
			if(str == name){
				//	リストにある場合はそのまま抜ける
				return;
			}
		}
		
		// クリップ検索
		AudioClip clip = FindSEClip( name );
		if (null != clip) {
			// 音楽再生
			PlayAudioClip( clip, volume*mainSeVolume, loopflg , pitch);
			
			//	リストに追加
			aSeAttackList.Add( name );
			
		}
		
	}
	
	/// <summary>
	/// Same flow as PlaySE but with the "System_" prefix and clipsSYSTEMSE; the prefixes differ, so
	/// se_1 and System_1 can both start in one frame.
	/// </summary>
	public void PlaySystemSE( int id, float volume = 1.0f ,bool loopflg = false , float pitch = 1.0f) {
		string name = "System_" + id;
		DbsCommonData dts = DbsCommonData.GetInstance();
		
		//	SEが許可されていなかったら抜ける
		if( dts.OptionSe == false ) {
			return;
		}
		
		//	再生予約リストに名前がなかったら抜ける
		foreach(string str in aSeAttackList){
			if(str == name){
				//	リストにある場合はそのまま抜ける
				return;
			}
		}
		
		// クリップ検索
		AudioClip clip = FindSystemSEClip( name );
		if (null != clip) {
			// 音楽再生
			PlayAudioClip( clip, volume*mainSeVolume, loopflg , pitch);
			
			//	リストに追加
			aSeAttackList.Add( name );
			
		}
		
	}

	private AudioClip FindBGMClip( string name ) {
		foreach( AudioClip clip in clipsBGM ) {
			if (null != clip && clip.name == name){
				return clip;
			}
		}
		return null;
	}
	
	private AudioClip FindSEClip( string name ) {
		foreach( AudioClip clip in clipsSE ) {
			if (null != clip && clip.name == name){
				return clip;
			}
		}
		return null;
	}
	
	private AudioClip FindSystemSEClip( string name ) {
		foreach( AudioClip clip in clipsSYSTEMSE ) {
			if (null != clip && clip.name == name){
				return clip;
			}
		}
		return null;
	}
	

	/// <summary>
	/// Example with fadeTime 2, track A on currentBGM and lastBGM stopped: B starts at once on
	/// lastBGM with no fade-in, the streams swap, and A then fades out over 2 seconds, or pauses if
	/// mode is PAUSE.
	/// </summary>
	private	void	FadeChangeBGM( AudioClip clip, DbsSoundStream.STOP_MODE mode, float fadeTime, float volume ) {
		//	一時停止されている楽曲で、指定されたクリップを再生していた場合再生を復活する。
		//	一時停止処理とフェードアウトのタイミングを処理してから呼ぶこと。
		if (lastBGM.IsPauseMode( clip))
		{
			// 再生済であるストリームを再生して逆側のストリームを切り替える
			lastBGM.Replay( volume, fadeTime );
			DbsSoundStream temp = lastBGM;
			lastBGM    = currentBGM;
			currentBGM = temp;
		}
		else
		{
			// フェードアウトを発動するかのチェック
			float	stopFadeTime = 0.0f;
			// A stream that is paused on another clip, or still fading, is cut at once, and the
			// new track waits fadeTime seconds so it does not overlap the outgoing one.
			if (!lastBGM.IsStop())	{
				stopFadeTime = fadeTime;
				lastBGM.Stop();
			}
			
			// 再生する側のストリームを設定して再生する
			DbsSoundStream	temp =  lastBGM;
			temp.Play( clip, volume, stopFadeTime, 0 );
			lastBGM    = currentBGM;
			currentBGM = temp;
		}
		// After the swap, lastBGM is the stream that was current, so it gets the caller's mode;
		// PAUSE lets a later request for the same clip resume it.
		lastBGM.Stop( mode, fadeTime );
	}


	
	public GameObject		searchClipObject			(int no){
		
		// Transform.Find with a plain name searches only direct children of SeListObject.
		Transform obj = SeListObject.transform.Find ("clip_se_"+ no);
		if(obj != null){
			return obj.gameObject;
		}
		
		Transform obj2 = SeListObject.transform.Find ("clip_System_"+ no);
		if(obj2 != null){
			return obj2.gameObject;
		}
		return null;
	}
	
	//	オーディオクリップ引数版
	public		void		PlayAudioClip		
			(AudioClip clip, float volume, bool loopflg ,float pitch = 1.0f ){
				// SE再生オブジェクト作成
                GameObject seObj = new GameObject(string.Format("clip_{0}",clip.name));
                // The object's name "clip_" + clip name is what searchClipObject, StopSE and
                // volUpdata match.
                seObj.transform.position = Vector3.zero;
                seObj.transform.parent = SeListObject.transform;

                //  再生・終了
                AudioSource audioSource = seObj.AddComponent(typeof(AudioSource)) as AudioSource;
                audioSource.clip	= clip;
                // Callers coming through PlaySE or PlaySystemSE pass a volume that already
                // includes mainSeVolume; other callers pass their final volume.
                audioSource.volume	= volume;
				audioSource.loop	= loopflg;
				
				audioSource.pitch	= pitch;
            
                audioSource.Play();
				
				if(!loopflg){
					// Looping effects are never destroyed automatically; they need StopSE or
					// StopSEAll. Destruction waits for the clip played at its pitch.
					Destroy (seObj,clip.length / pitch);
				}
	}
	
	//	全てのSE停止
	public		void		StopSEAll( ) {
		// Looping effects are removed here too; Destroy takes effect at the end of the frame, so
		// the children still exist until then.
		foreach(Transform child in SeListObject.transform)
        {
			Destroy(child.gameObject);
        }
	}
}
