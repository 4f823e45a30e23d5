using UnityEngine;
using System;

/// <summary>
/// The dragon radar (DragonRaderScene), open once a day: using it sets DbGetMode to today. On the
/// day it was used, a ball lies wherever the device stands at least RaderDistance metres from both
/// spots where the last balls were taken (Old_* and Old2_*); DistanceChk is the distance to the
/// nearer one. The ball is the lowest one not yet owned. The radar shows that find; a battle set
/// up there (GetDragonBall(false)) takes it as DragonBallNo, the ball a win records, and that spot
/// becomes Old_*.
/// </summary>
public class DbsDragonRader : MonoBehaviour {

	public float RaderDistance = 1000.0f;	// ボールが見つかる距離 (m)

	public void InitScene() {
		DbsCommonData Dc = DbsCommonData.GetInstance();
		Dc.DbGetMode = Today();
		Dc.Save();
		GetDragonBall(true);
		DbsSceneMng.GetInstance().FadeInSet(20);
	}

	public void FreeScene() {
		// 見つけたボールはバトル開始時に取り直す
		DbsCommonData.GetInstance().DragonBallNo = 0;
	}

	public void GetDragonBall(bool flg) {
		DbsCommonData Dc = DbsCommonData.GetInstance();
		Dc.DragonBallNo = 0;
		Dc.DistanceChk = 0;
		if(Input.location.status != LocationServiceStatus.Running) {
			Input.location.Start();
		}
		if(Input.location.status == LocationServiceStatus.Running && Dc.DbGetMode == Today()) {
			double lat = Input.location.lastData.latitude;
			double lon = Input.location.lastData.longitude;
			Dc.DistanceChk = (int)Math.Min(Distance(lat, lon, Dc.Old_latitude, Dc.Old_longitude),
											Distance(lat, lon, Dc.Old2_latitude, Dc.Old2_longitude));
			if(Dc.DistanceChk >= RaderDistance) {
				for(int i = 0; i < 7; i++) {
					if(Dc.DragonBall[i] == 0) {
						Dc.DragonBallNo = i+1;
						break;
					}
				}
			}
			// バトルで取ったら、その場所を記録する
			if(!flg && Dc.DragonBallNo != 0) {
				Dc.Old2_latitude = Dc.Old_latitude;
				Dc.Old2_longitude = Dc.Old_longitude;
				Dc.Old_latitude = lat;
				Dc.Old_longitude = lon;
				Dc.Save();
			}
		}
		if(flg) {
			GameObject Ball = transform.FindChild("DB").gameObject;
			Ball.SetActiveRecursively(Dc.DragonBallNo != 0);
			Ball.GetComponent<UISprite>().spriteName = "result_dorBall"+Dc.DragonBallNo;
			GameObject Label = transform.FindChild("Distance").gameObject;
			Label.GetComponent<UILabel>().text = Dc.DistanceChk+"m";
		}
	}

	// 今日の日付 yyyymmdd
	private int Today() {
		return DateTime.Now.Year*10000+DateTime.Now.Month*100+DateTime.Now.Day;
	}

	// 2点間の距離 (m)
	private double Distance(double lat1, double lon1, double lat2, double lon2) {
		double r = Math.PI / 180.0;
		double a = Math.Pow(Math.Sin((lat2-lat1)*r/2), 2) + Math.Cos(lat1*r)*Math.Cos(lat2*r)*Math.Pow(Math.Sin((lon2-lon1)*r/2), 2);
		return 6371000.0 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1-a));
	}
}
