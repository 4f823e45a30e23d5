/*
 * Static shortcuts over the DbsSoundManager singleton for background music and sound effects, each
 * doing nothing when GetInstance() returns null. Every call passes the fixed full VOLUME. The bool
 * flag is turned into a PAUSE or DEFAULT stop mode for the manager, and a fade-out is just a stop
 * with a longer default fade.
 */
using UnityEngine;



public class DbsSound
{
	const float FADE_TIME = 0.15f ;			//BGMをﾌｪｰﾄﾞする際の時間
	const float FADE_OUT_TIME = 1.00f ;		//BGMをﾌｪｰﾄﾞｱｳﾄする際の時間

	const float VOLUME = 1f ;		// 再生ボリューム
	
	/*************************************************
	* BGM再生
	*************************************************/
	public static void PlayBGM( int id, bool isPauseType=false )
	{
		// Uses the short FADE_TIME of 0.15 s when the caller gives no fade time.
		PlayBGM( id, FADE_TIME, isPauseType ) ;
	}
	
	
	/*************************************************
	* BGM再生
	*************************************************/
	public static void PlayBGM( int id, float fadeTime, bool isPauseType=false )
	{
		DbsSoundManager instance = DbsSoundManager.GetInstance() ;
		if( instance == null ) {
			return ;
		}
		// isPauseType selects PAUSE instead of DEFAULT as the stop mode.
		DbsSoundStream.STOP_MODE mode = ( isPauseType ? DbsSoundStream.STOP_MODE.PAUSE : DbsSoundStream.STOP_MODE.DEFAULT );
		instance.PlayBGM( id , mode , fadeTime , VOLUME );
	}
	
	/*************************************************
	* BGM停止
	*************************************************/
	public static void StopBGM( bool isPauseType=false , float fadeTime = FADE_TIME )
	{
		DbsSoundManager instance = DbsSoundManager.GetInstance() ;
		if( instance == null ) {
			return ;
		}
		DbsSoundStream.STOP_MODE mode  = ( isPauseType ? DbsSoundStream.STOP_MODE.PAUSE : DbsSoundStream.STOP_MODE.DEFAULT );
		instance.StopBGM( mode , fadeTime );
	}

	/*************************************************
	* BGMﾌｪｰﾄﾞｱｳﾄ
	*************************************************/
	public static void FadeOutBGM( bool isPauseType=false , float fadeTime = FADE_OUT_TIME )
	{
		DbsSoundManager instance = DbsSoundManager.GetInstance() ;
		if( instance == null ) {
			return ;
		}
		DbsSoundStream.STOP_MODE mode  = ( isPauseType ? DbsSoundStream.STOP_MODE.PAUSE : DbsSoundStream.STOP_MODE.DEFAULT );
		// Makes the same manager call as StopBGM; only the default fade differs, 1 s instead of
		// 0.15 s.
		instance.StopBGM( mode , fadeTime );
	}
	
	/*************************************************
	* SE再生
	*************************************************/
	public static void PlaySE( int id )
	{
		DbsSoundManager instance = DbsSoundManager.GetInstance() ;
		if( instance == null ) {
			return ;
		}
		// Sound effects take no stop mode or fade, only the id and the fixed volume.
		instance.PlaySE( id , VOLUME);
	}
}
