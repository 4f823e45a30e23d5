/*
 * Runs timed quick-time events of four kinds: gesture, special, swipe and rash. Each start method
 * saves Time.timeScale, applies its own time scale, shows its panel and records the object to
 * notify. Results go back to that object through SendMessage procQteResult, carrying one eventlist
 * entry. Index 0 is sent for a completed input, index 1 for a timeout or an unmatched gesture, and
 * 2 or 3 for the two special gestures. endQte restores the saved time scale and closes every
 * panel.
 */
using UnityEngine;

public class DbsQteManager : MonoBehaviour {
	public	GestureSystem       gesturesystem;
	public	GameObject		mainpanel;
	public	DbsActorController  player;
	public	DbsGestureObject	qteicon;

	public	GameObject		specialpanel;
	public	GameObject		rashpanel;
	public	GameObject		swipepanel;
	public	DbsGestureObject	qteokicon;
	public	DbsGestureObject	qtesp1icon;
	public	DbsGestureObject	qtesp2icon;

	public	UISlider	gesturetimeslider;
	public	UISlider	sptimeslider;
	public	UISlider	swipegaugeslider;
	public	UISlider	swipetimeslider;
	public	UISlider	rashgaugeslider;
	public	UISlider	rashtimeslider;

	public string pattern;
	public string[] eventlist = new string[4];

	private enum QTETYPE{GESTURE=0,SP=1,SWIPE=2,RASH=3,};
	private QTETYPE  qtetype;
	private float	timeleft;
	private float	maxtime;
	private float	nowtimescale;

	private float	maxcount = 10;
	private float	nowcount;

	private	bool	qtesuccess;
	private string	qteresult;
	private	int[]	qtegesture		= new int[3];
	private GameObject parentobject;

		public	void	Close(){
			if(mainpanel!=null){
				mainpanel.SetActiveRecursively(false);
			}
			if(specialpanel!=null){
				specialpanel.SetActiveRecursively(false);
			}
			if(rashpanel!=null){
				rashpanel.SetActiveRecursively(false);
			}
			if(swipepanel!=null){
				swipepanel.SetActiveRecursively(false);
			}
		}

	public	void	startQte(GameObject obj,float timescale,string[] eventname,int[] gest,float limittime){
		qtesuccess		= false;
		qtetype			= QTETYPE.GESTURE;
		parentobject 	= obj;
		// The time scale in force beforehand is kept so endQte can restore it.
		nowtimescale	= Time.timeScale;
		mainpanel.SetActiveRecursively(true);
		Time.timeScale 	= timescale;
		// Update subtracts the scaled Time.deltaTime. A 1 second limit at timescale 0.5 gives
		// maxtime 2, which then lasts about 4 real seconds.
		maxtime			= limittime/timescale;
		timeleft		= maxtime;
		eventlist 		= eventname;
		//  Normal QTE
		qtegesture[0]	= gest[0];
		// -1 leaves the special slots empty, so only the first gesture can match.
		qtegesture[1]	= -1;
		qtegesture[2]	= -1;
		qteicon.setData(-1,gest[0],true);
	}
	public	void	startSpecialQte(GameObject obj,float timescale,string[] eventname,int[] gest,float limittime){
		qtesuccess		= false;
		qtetype			= QTETYPE.SP;
		parentobject 	= obj;
		nowtimescale	= Time.timeScale;
		specialpanel.SetActiveRecursively(true);
		Time.timeScale 	= timescale;
		maxtime			= limittime/timescale;
		timeleft		= maxtime;
		eventlist 		= eventname;

		// A null or empty event name hides that choice's icon and sets its gesture to -1, so it
		// cannot match; eventlist[1] has no icon.
		if(eventlist[0]==null || (eventlist[0]!=null && eventlist[0].Equals(string.Empty))){
			qteokicon.gameObject.SetActiveRecursively(false);
			qtegesture[0]	= -1;
		}else{
			qteokicon.gameObject.SetActiveRecursively(true);
			qtegesture[0]	= gest[0];
			qteokicon.setData(-1,gest[0],true);
		}
		if(eventlist[2]==null || (eventlist[2]!=null && eventlist[2].Equals(string.Empty))){
			qtesp1icon.gameObject.SetActiveRecursively(false);
			qtegesture[1]	= -1;
		}else{
			qtesp1icon.gameObject.SetActiveRecursively(true);
			qtegesture[1]	= gest[1];
			// Special icons pass the player's special index to get their emblem, while the OK icon
			// passes -1 for emblem 0.
			qtesp1icon.setData(player.getSpecial(0),gest[1],true);
		}
		if(eventlist[3]==null || (eventlist[3]!=null && eventlist[3].Equals(string.Empty))){
			qtesp2icon.gameObject.SetActiveRecursively(false);
			qtegesture[2]	= -1;
		}else{
			qtesp2icon.gameObject.SetActiveRecursively(true);
			qtegesture[2]	= gest[2];
			qtesp2icon.setData(player.getSpecial(1),gest[2],true);
		}
	}
	public	void	startRashQte(GameObject obj,float timescale,string[] eventname,float limittime){
		qtesuccess		= false;
		qtetype			= QTETYPE.RASH;
		parentobject 	= obj;
		nowtimescale	= Time.timeScale;
		rashpanel.SetActiveRecursively(true);
		Time.timeScale 	= timescale;
		maxtime			= limittime/timescale;
		timeleft		= maxtime;
		eventlist 		= eventname;
		// Rash and swipe QTEs count inputs from zero up to maxcount.
		nowcount		=0;
		rashgaugeslider.sliderValue=0;
	}
	public	void	startSwipeQte(GameObject obj,float timescale,string[] eventname,float limittime){
		qtesuccess		= false;
		qtetype			= QTETYPE.SWIPE;
		parentobject 	= obj;
		nowtimescale	= Time.timeScale;
		swipepanel.SetActiveRecursively(true);
		Time.timeScale 	= timescale;
		maxtime			= limittime/timescale;
		timeleft		= maxtime;
		eventlist 		= eventname;
		nowcount		=0;
		swipegaugeslider.sliderValue=0;
	}

	private void Update() {
		// While any panel is open the timer runs; a timeout sends eventlist[1] and ends the QTE.
		if(mainpanel.active || specialpanel.active || swipepanel.active || rashpanel.active){
			if(!qtesuccess){
				timeleft-=Time.deltaTime;
				if(timeleft<=0){
					parentobject.SendMessage("procQteResult",eventlist[1],SendMessageOptions.DontRequireReceiver);
					endQte();
				}
				// The active type's slider shows the fraction of time left; for example, 1.5 of 2
				// gives 0.75.
				if(qtetype == QTETYPE.GESTURE){
					gesturetimeslider.sliderValue	= timeleft/maxtime;
				}else if(qtetype == QTETYPE.SP){
					sptimeslider.sliderValue		= timeleft/maxtime;
				}else if(qtetype == QTETYPE.SWIPE){
					swipetimeslider.sliderValue		= timeleft/maxtime;
				}else if(qtetype == QTETYPE.RASH){
					rashtimeslider.sliderValue		= timeleft/maxtime;
				}
			}else{
				parentobject.SendMessage("procQteResult",eventlist[0],SendMessageOptions.DontRequireReceiver);
				endQte();
			}
		}
	}

	/// <summary>
	/// Handles tap-style input by type. GESTURE succeeds on right, and SP ignores taps. RASH and
	/// SWIPE add one per matching input; with maxcount 10, the tenth input fills the gauge and
	/// sends eventlist[0].
	/// </summary>
	public	void	selectQTE(string parts){
		if(qtetype == QTETYPE.GESTURE){
			if(parts.Equals("right")){
				parentobject.SendMessage("procQteResult",eventlist[0],SendMessageOptions.DontRequireReceiver);
				endQte();
			}
		}else if(qtetype == QTETYPE.SP){
		}else if(qtetype == QTETYPE.RASH){
			if(parts.Equals("rash")){
				nowcount++;
				rashgaugeslider.sliderValue	= nowcount / maxcount;
				if(nowcount >= maxcount){
					parentobject.SendMessage("procQteResult",eventlist[0],SendMessageOptions.DontRequireReceiver);
					endQte();
				}
			}
		}else if(qtetype == QTETYPE.SWIPE){
			if(parts.Equals("swipe")){
				nowcount++;
				swipegaugeslider.sliderValue	= nowcount / maxcount;
				if(nowcount >= maxcount){
					parentobject.SendMessage("procQteResult",eventlist[0],SendMessageOptions.DontRequireReceiver);
					endQte();
				}
			}
		}
	}

	/**
	 * QTEのジェスチャー判定
	 */
	public	void	checkQteGesture(){
		// Reads the current gesture once. Anything other than none is parsed as an integer and
		// checked against the three slots in order, and the first match sends its event. An
		// unmatched gesture or none sends eventlist[1].
		string key = gesturesystem.GetCurrentGesture();
		if(!key.Equals("none")){

			int	gesture	= int.Parse(key);
			if(qtegesture[0]==gesture){
				parentobject.SendMessage("procQteResult",eventlist[0],SendMessageOptions.DontRequireReceiver);
				endQte();
				return;
			}else if(qtegesture[1]==gesture){
				parentobject.SendMessage("procQteResult",eventlist[2],SendMessageOptions.DontRequireReceiver);
				endQte();
				return;
			}else if(qtegesture[2]==gesture){
				parentobject.SendMessage("procQteResult",eventlist[3],SendMessageOptions.DontRequireReceiver);
				endQte();
				return;
			}
		}
		//  over QTE
		parentobject.SendMessage("procQteResult",eventlist[1],SendMessageOptions.DontRequireReceiver);
		endQte();
	}

	/**
	 * QTEパネルを閉じる
	 */
	public	void	endQte(){
		// Close also hides the panels but leaves the time scale unchanged; this method restores
		// it.
		Time.timeScale 		= nowtimescale;
		mainpanel.SetActiveRecursively(false);
		specialpanel.SetActiveRecursively(false);
		swipepanel.SetActiveRecursively(false);
		rashpanel.SetActiveRecursively(false);
	}

}
