/*
 * Draws one gesture prompt from three sprites, switching to the X-suffixed sprite set when actflg
 * is false.
 */
using UnityEngine;


public class DbsGestureObject : MonoBehaviour {
	public	UISprite	Arrow;
	public	UISprite	Base;
	public	UISprite	Emblem;

	public	void	setData(int skillno,int GesTure,bool actflg){
		if(actflg){
			Base.spriteName		= "qte_gesture_bace";
			Arrow.spriteName	= getGestureIcon(GesTure);
			// A skillno of -1 uses emblem 0; otherwise the emblem number is the special's ID plus
			// one.
			if(skillno!=-1){
				Emblem.spriteName	= "status_hissatu_kyara"+(DbsCommonData.GetInstance().GetSpecial_ID(skillno)+1);
			}else{
				Emblem.spriteName	= "status_hissatu_kyara0";
			}
		}else{
			Base.spriteName		= "qte_gesture_baceX";
			Arrow.spriteName	= getGestureIcon(GesTure)+"X";
			if(skillno!=-1){
				Emblem.spriteName	= "status_hissatu_kyaraX_"+(DbsCommonData.GetInstance().GetSpecial_ID(skillno)+1);
			}else{
				Emblem.spriteName	= "status_hissatu_kyaraX_0";
			}
		}
		Arrow.MakePixelPerfect();
		Emblem.MakePixelPerfect();
		setActive(true);
	}
	public	void	setActive(bool flg){
		gameObject.SetActiveRecursively(flg);
	}
	private	string	getGestureIcon(int no){
	// Pads the number to three digits, so 7 becomes 007 and 42 becomes 042.
	if(no<10){
		return "qte_gesture_arrow_00"+no;
	}else if(no<100){
		return "qte_gesture_arrow_0"+no;
	}
		return "qte_gesture_arrow_"+no;
	}
}
