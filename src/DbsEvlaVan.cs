/*
 * Shows a timed screen and then switches to the title scene with the title music. The switch
 * happens once ViewTime passes, or earlier on a click. The ChangeScene flag is shared by Update
 * and OnClick, so only the first of them to fire makes the switch.
 */
using UnityEngine;

public class DbsEvlaVan : MonoBehaviour
{
    private float TimeCount;
    private bool ChangeScene;
    public float ViewTime = 2.5f;

    public void InitScene()
    {
        DbsSceneMng.GetInstance().FadeInSet(2.0f);
    }

    public void FreeScene()
    {
    }
	// Update is called once per frame
	void Update ()
    {
        if (!ChangeScene)
        {
            TimeCount += Time.deltaTime;
            if (TimeCount > ViewTime)
            {
                DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_TITLE);
                DbsSoundManager.GetInstance().PlayBGM((int)(DbsSoundInfo.EBGMSound.BGM_TIRTLE), DbsSoundStream.STOP_MODE.DEFAULT, 0.0f, 0.5f);
                ChangeScene = true;
            }
        }
    }
    void OnClick()
    {
        // The 1.5 second floor ignores clicks made as the screen appears; with the default
        // ViewTime of 2.5, a click only counts during the last second.
        if (!ChangeScene && TimeCount > 1.5f)
        {
            DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_TITLE);
            DbsSoundManager.GetInstance().PlayBGM((int)(DbsSoundInfo.EBGMSound.BGM_TIRTLE), DbsSoundStream.STOP_MODE.DEFAULT, 0.0f, 0.5f);
            ChangeScene = true;
        }
    }
}
