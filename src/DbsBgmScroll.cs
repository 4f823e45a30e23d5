/*
 * While the left mouse button is held, copies the BGM slider value into the shared common data
 * whenever it changes and pushes both SE and BGM volumes to the sound manager. At exactly 0 it
 * stops BGM and shows the off sprite on the BgmOn button, and otherwise it plays BGM with the on
 * sprite.
 */
using UnityEngine;
using Zalledex.dbsp;
using Zalledex.dbsp.architecture.sound;

public class DbsBgmScroll : MonoBehaviour {

	public GameObject BgmScroll;
	public GameObject BgmOn;	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButton(0)) {
            // CommonData取得
            DbsCommonData DbsCD = DbsCommonData.GetInstance();

			//Scroll値と同期
			UISlider slider = BgmScroll.GetComponent<UISlider>();
			// The check runs only on a change, so PlayBGM does not restart on every frame the
			// button stays held.
			if(DbsCD.BgmVolMax != slider.sliderValue){
				DbsCD.BgmVolMax = slider.sliderValue ;
				DbsSoundManager.GetInstance().volUpdata ((float)DbsCD.SeVolMax,(float)DbsCD.BgmVolMax);
				if(DbsCD.BgmVolMax == 0){
					DbsCD.OptionBgm = false;

					GameObject eventObj = BgmOn.transform.FindChild("Background").gameObject;
					UISlicedSprite color = eventObj.GetComponent<UISlicedSprite>();

					color.spriteName = "bgm_se_off_off";

                    //BGMを止める
                    DbsSoundManager.GetInstance().StopBGM(DbsSoundStream.STOP_MODE.DEFAULT, 0.0f);

				}else{
					DbsCD.OptionBgm = true;
		            GameObject eventObj = BgmOn.transform.FindChild("Background").gameObject;
		            UISlicedSprite color = eventObj.GetComponent<UISlicedSprite>();

		            color.spriteName = "bgm_se_on_on";

                    //BGMを流す
                    DbsSoundManager.GetInstance().PlayBGM(DbsCD.BgmNo, DbsSoundStream.STOP_MODE.DEFAULT, 0.0f, 0.5f);
				}
				
			}
	    }
	}

}
