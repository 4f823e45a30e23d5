/*
 * Plays the discovery result screen for the number in DragonBallNo, then moves on to the next
 * scene. InitScene picks the sprite, moves the sprites off-screen and arms a timer. Update waits
 * 0.3 seconds and starts a fade-in. While no scene change is in progress, it then plays the
 * animation, places the sprites, plays a sound effect at 2.5 seconds and requests SCENE_XENLON at
 * 6 seconds.
 */
using UnityEngine;

public class DbsDiscovery : MonoBehaviour {

	private float TimeCount;
	/// <summary>
	/// True from the start of the fade-in until the next scene is requested.
	/// </summary>
	private bool NextStart;
	private bool SePlayStart;
	/// <summary>
	/// Starts true so Update stays idle until InitScene clears it. It is set true again once the
	/// fade-in starts, which stops the pre-fade timer.
	/// </summary>
	private bool FadeStart = true;

	// Use this for initialization

	public void InitScene()
	{
		DbsCommonData commonData = DbsCommonData.GetInstance();
		GameObject OnGameObject = transform.FindChild("DB1").gameObject;
		UISprite OnUISprite = OnGameObject.GetComponent<UISprite>();
		OnUISprite.spriteName = "result_dorBall" + commonData.DragonBallNo;
		// Reset to 0 once it has been read into the sprite name.
		commonData.DragonBallNo = 0;

		TimeCount = 0;
		NextStart = false;
		SePlayStart = false;

		// The sprites wait off-screen at x -2000 until the animation starts.
		OnGameObject.transform.localPosition = new Vector3(-2000,0,0);
		GameObject LINE = transform.FindChild( "LINE" ).gameObject;
		LINE.transform.localPosition = new Vector3(-2000,0,0);
		GameObject Discovery = transform.FindChild( "Sprite (result_Discovery)" ).gameObject;
		Discovery.transform.localPosition = new Vector3(-2000,0,0);


		FadeStart = false;


	
	}

	public void FreeScene()
	{

	}
	// Update is called once per frame
	void Update () {
		// フェイド演出が出て始めて動き出す
		if( !FadeStart && !NextStart && TimeCount >= 0.3f)
		{
			// Reached once, 0.3 seconds after InitScene. TimeCount is reset to exactly 0 and the
			// frame returns, so the block below sees TimeCount == 0 on its first run.
			DbsSceneMng sceneMng = DbsSceneMng.GetInstance();
			sceneMng.FadeInSet(5);
			NextStart = true;
			FadeStart = true;
			TimeCount = 0;
			return;
		}

		if(!FadeStart)
		{
			TimeCount += Time.deltaTime;
		}

		


		// The timer does not advance while a scene change is in progress.
		if(DbsSceneMng.GetInstance().ChangeScene == 0)
		{
			if(NextStart)
			{
				// チャプターによってここに飛んでくるので初めて飛んできたチャプターに
				// ドラの紋章を飛ばす
				if(TimeCount == 0)
				{
					// Runs once per visit, because TimeCount is incremented right after this
					// check. Rewinding the state replays the clip from its start.
					AnimationState OnAnimationState = animation["DbDiscoveryScene_anm1"];
					OnAnimationState.time = 0;
					base.animation.Play("DbDiscoveryScene_anm1");

					GameObject OnGameObject = transform.FindChild("DB1").gameObject;
					OnGameObject.transform.localPosition = new Vector3(3,0,0);
					GameObject LINE = transform.FindChild( "LINE" ).gameObject;
					LINE.transform.localPosition = new Vector3(0,0,0);
					GameObject Discovery = transform.FindChild( "Sprite (result_Discovery)" ).gameObject;
					Discovery.transform.localPosition = new Vector3(1100,0,0);
				}

				if(TimeCount >= 2.5f && SePlayStart == false)
				{
					// Played once, 2.5 seconds after the animation begins.
					DbsSoundManager.GetInstance().PlaySystemSE(10, 1f, false, 1f);
					SePlayStart = true;
				}
				TimeCount += Time.deltaTime;
				if(TimeCount >= 6 && NextStart)
				{
					// Clearing NextStart stops this block, so the next scene is requested only
					// once.
					NextStart = false;
					DbsSceneMng.GetInstance().SetNextSceneNo( DbsSceneMng.SCENE_MODE.SCENE_XENLON );
					

				}

			}
		}
	}
}
