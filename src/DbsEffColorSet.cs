/*
 * Applies four RGB tints to four groups of effect objects, once at Start and again on every
 * SetTintColor call. For each of the first ColorNObjMax entries of a group, the material's
 * _TintColor takes that group's RGB and keeps its current alpha.
 */
using UnityEngine;

public class DbsEffColorSet : MonoBehaviour {
	/// <summary>
	/// Each count sets how many array entries are visited and must not exceed the array length.
	/// Null entries are skipped.
	/// </summary>
	public int Color1ObjMax;
	public GameObject[] Color1Obj;
	public int Color2ObjMax;
	public GameObject[] Color2Obj;
	public int Color3ObjMax;
	public GameObject[] Color3Obj;
	public int Color4ObjMax;
	public GameObject[] Color4Obj;

	/// <summary>
	/// Components default to 1, so a group left untouched gets white RGB.
	/// </summary>
	public float Color1_r = 1f;
	public float Color1_g = 1f;
	public float Color1_b = 1f;

	public float Color2_r = 1f;
	public float Color2_g = 1f;
	public float Color2_b = 1f;

	public float Color3_r = 1f;
	public float Color3_g = 1f;
	public float Color3_b = 1f;

	public float Color4_r = 1f;
	public float Color4_g = 1f;
	public float Color4_b = 1f;

	// Use this for initialization
	void Start () {
		SetTintColor();
	}

	public void SetTintColor() {

		for(int i=0;i<this.Color1ObjMax;i++) {
			if(Color1Obj[i]!=null) {
        		Color prev = Color1Obj[i].renderer.material.GetColor("_TintColor");
        		// Reusing prev.a changes only the hue. With prev (0.2, 0.4, 0.6, 0.5) and color
        		// (1, 0, 0), the result is (1, 0, 0, 0.5).
        		Color next = new Color(Color1_r, Color1_g, Color1_b, prev.a);
        		Color1Obj[i].renderer.material.SetColor ("_TintColor", next);
			}
		}

		for(int i=0;i<this.Color2ObjMax;i++) {
			if(Color2Obj[i]!=null) {
        		Color prev = Color2Obj[i].renderer.material.GetColor("_TintColor");
        		Color next = new Color(Color2_r, Color2_g, Color2_b, prev.a);
        		Color2Obj[i].renderer.material.SetColor ("_TintColor", next);
			}
		}

		for(int i=0;i<this.Color3ObjMax;i++) {
			if(Color3Obj[i]!=null) {
        		Color prev = Color3Obj[i].renderer.material.GetColor("_TintColor");
        		Color next = new Color(Color3_r, Color3_g, Color3_b, prev.a);
        		Color3Obj[i].renderer.material.SetColor ("_TintColor", next);
			}
		}

		for(int i=0;i<this.Color4ObjMax;i++) {
			if(Color4Obj[i]!=null) {
        		Color prev = Color4Obj[i].renderer.material.GetColor("_TintColor");
        		Color next = new Color(Color4_r, Color4_g, Color4_b, prev.a);
        		Color4Obj[i].renderer.material.SetColor ("_TintColor", next);
			}
		}

	}

}
