/*
 * Drives one AudioSource as a music channel with fade-in, fade-out and pause. status is a small
 * state machine: Replay enters FADE_IN or PLAY, Stop enters FADE_OUT or ends at once through
 * StopOrPause, and Update advances fades each frame until PLAY, STOP or PAUSE. The audible level
 * is the track's request volume, or a fade value between 0 and it, times mainVolume, so
 * SetMainVolume can rescale mid-fade. stopMode, saved by every Stop call, decides whether a stop
 * ends as a resumable pause or a full stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DbsSoundStream : MonoBehaviour
{
		public enum STOP_MODE {
			DEFAULT,
			PAUSE,
		}
	public enum STATUS {
		STOP,
		PLAY,
		PAUSE,
		FADE_IN,
		FADE_OUT,
	}
	
	AudioSource	audioSource = null;
	
	STOP_MODE		stopMode;
	STATUS			status;
	
	/// <summary>
	/// Both start at 0, so the stream is silent until SetMainVolume is called; the manager does
	/// this right after creating it.
	/// </summary>
	float	mainVolume;
	float	requestVolume;
	
	/// <summary>
	/// Fade-in progress in seconds toward fadeInEndTime, rising linearly to fadeInVolEnd.
	/// </summary>
	float	currentFadeInTime;
	float	fadeInEndTime;
	float	fadeInVolEnd;
	
	/// <summary>
	/// Fade-out progress in seconds toward fadeOutEndTime, falling linearly from fadeOutVolBegin to
	/// 0.
	/// </summary>
	float	currentFadeOutTime;
	float	fadeOutEndTime;
	float	fadeOutVolBegin;

	void Awake () {
		audioSource = gameObject.AddComponent<AudioSource>();
	}
	
	/// <summary>
	/// Example: PLAY with requestVolume 0.8 and volume 0.5 gives 0.4; in STOP or PAUSE only the
	/// value is stored, and Replay applies it later.
	/// </summary>
	public void SetMainVolume( float volume ) {
		if (mainVolume == volume) {
			return;
		}
		
		switch (status) {
		  case STATUS.PLAY:
			audioSource.volume = requestVolume * volume;
			break;
			
		  case STATUS.FADE_IN: {
			float ratio = Mathf.Lerp( 0.0f, fadeInVolEnd, currentFadeInTime/fadeInEndTime );
			audioSource.volume = ratio * volume;
			break;
		  }
		  case STATUS.FADE_OUT: {
			float ratio = Mathf.Lerp( fadeOutVolBegin, 0.0f, currentFadeOutTime/fadeOutEndTime );
			audioSource.volume = ratio * volume;
		  	break;
		  }
		}
		
		mainVolume = volume;
	}

	/// <summary>
	/// A paused or stopped source returns false even with the same clip loaded, so PlayBGM will
	/// start it again.
	/// </summary>
	public bool IsPlaying( string name ) {
		if (audioSource.isPlaying && audioSource.clip != null) {
			if (audioSource.clip.name == name) {
				return true;
			}
		}
		return false;
	}
	
	public bool IsStop() {
		return (STATUS.STOP == status);
	}

	/// <summary>
	/// The delay coroutine is cancelled by StopOrPause, so a stop during the delay prevents the
	/// deferred start.
	/// </summary>
	public void Play( AudioClip clip, float volume, float delay, float fadeTime ) {
		audioSource.clip = clip;
		audioSource.loop = IsLoop( clip );
		if (delay > 0) {
			StartCoroutine( CoDelayPlay( volume, delay, fadeTime ) );
		}
		else {
			Replay( volume, fadeTime );
		}
	}
	
	//	ファイル名からループしてるかどうかフラグ判定
	bool		IsLoop( AudioClip clip )
	{
		//	名前の先頭にme_をつけると音の再生後は止まる
		return !clip.name.StartsWith( "me_" );
	}

	IEnumerator CoDelayPlay( float volume, float delay, float fadeTime ) {
		yield return new WaitForSeconds( delay );
		Replay( volume, fadeTime );
	}
	
	/// <summary>
	/// stopMode is set as soon as Stop is called, so this is already true while a PAUSE fade-out is
	/// still running.
	/// </summary>
	public bool IsPauseMode( AudioClip clip ) {
		return (stopMode == STOP_MODE.PAUSE) && audio.clip == clip;
	}
	
	public void Replay( float volume, float fadeTime ) {
		requestVolume = volume;
		
		if (fadeTime > 0) {
			status = STATUS.FADE_IN;
			currentFadeInTime = 0.0f;
			fadeInEndTime = fadeTime;
			fadeInVolEnd = volume;
			// Volume is zeroed before Play so no frame sounds at full level before the fade
			// starts.
			audioSource.volume = 0.0f;
			audioSource.Play();
		}
		else {
			status = STATUS.PLAY;
			audioSource.volume = requestVolume * mainVolume;
			audioSource.Play();
		}
	}
	
	public void Stop() {
		Stop( STOP_MODE.DEFAULT, 0 );
	}
	
	/// <summary>
	/// If nothing is sounding, only the mode is recorded.
	/// </summary>
	public void Stop( STOP_MODE mode, float fadeTime ) {
		// 停止時のタイプを保存
		stopMode = mode;
		
		// 再生しているかのチェック
		if (audioSource.isPlaying) {
            if (fadeTime > 0) {
				// 開始時のボリューム記憶
				switch (status) {
					case STATUS.PLAY:		fadeOutVolBegin = requestVolume;														break;
					case STATUS.FADE_IN:	fadeOutVolBegin = Mathf.Lerp( 0, fadeInVolEnd, currentFadeInTime/fadeInEndTime );		break;
					case STATUS.FADE_OUT:	fadeOutVolBegin = Mathf.Lerp( fadeOutVolBegin, 0, currentFadeOutTime/fadeOutEndTime );	break;
					default:				StopOrPause();																			return;
				}
				status = STATUS.FADE_OUT;
				currentFadeOutTime = 0.0f;
				fadeOutEndTime = fadeTime;
            } else {
                StopOrPause();
			}
        }
    }
	
	/// <summary>
	/// StopAllCoroutines also cancels any pending delayed start from Play.
	/// </summary>
	void StopOrPause() {
		// コルーチンの停止
		StopAllCoroutines();

		if (stopMode == STOP_MODE.PAUSE) {
			audioSource.Pause();
			status = STATUS.PAUSE;
		}
		else {
			audioSource.Stop();
			status = STATUS.STOP;
		}
	}
	
	void Update () {
		switch (status) {
			case STATUS.FADE_IN:  UpdateFadeIn();   break;
			case STATUS.FADE_OUT: UpdateFadeOut();  break;
			default:	                            break;
		}
    }
	
	void UpdateFadeIn() {
		// The fade advances by the frame's time, so it lasts the requested seconds at any frame
		// rate.
		currentFadeInTime += Time.deltaTime;

		if (currentFadeInTime >= fadeInEndTime) {
			audioSource.volume = fadeInVolEnd * mainVolume;
			status = STATUS.PLAY;
		}
		else {
			float ratio = Mathf.Lerp( 0, fadeInVolEnd, currentFadeInTime/fadeInEndTime );
			audioSource.volume = ratio * mainVolume;
		}
	}
	
	void UpdateFadeOut() {
		// 再生中かのチェックと、再生中だったらボリュームを調整する
		// フレーム数が２以上あると再生中でも not playing になったりする。
        if (audioSource.isPlaying) {
			currentFadeOutTime += Time.deltaTime;
			
			if (currentFadeOutTime >= fadeOutEndTime) {
				StopOrPause();
			}
			else {
				float	ratio = Mathf.Lerp( fadeOutVolBegin, 0, currentFadeOutTime/fadeOutEndTime );
				audioSource.volume = ratio * mainVolume;
			}
		}
	}
}
