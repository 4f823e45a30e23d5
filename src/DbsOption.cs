using UnityEngine;

/// <summary>
/// The option screen (OptionScene): the BGM and SE volume sliders, which DbsBgmScroll and
/// DbsSeScroll read while they are dragged. Nothing else saves the volumes, so leaving saves.
/// </summary>
public class DbsOption : MonoBehaviour {

	public void InitScene() {
		DbsCommonData Dc = DbsCommonData.GetInstance();
		transform.FindChild("BgmScroll").GetComponent<UISlider>().sliderValue = (float)Dc.BgmVolMax;
		transform.FindChild("SeScroll").GetComponent<UISlider>().sliderValue = (float)Dc.SeVolMax;
		SetOnSprite("BgmOn", Dc.OptionBgm);
		SetOnSprite("SeOn", Dc.OptionSe);
		DbsSceneMng.GetInstance().FadeInSet(20);
	}

	public void FreeScene() {
		DbsCommonData.GetInstance().Save();
	}

	// オン/オフ表示
	private void SetOnSprite(string name, bool on) {
		UISlicedSprite Sprite = transform.FindChild(name+"/Background").GetComponent<UISlicedSprite>();
		Sprite.spriteName = on ? "bgm_se_on_on" : "bgm_se_off_off";
	}
}
