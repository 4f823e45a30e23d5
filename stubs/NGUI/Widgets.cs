// Stand-in for the NGUI widgets the game uses: what a widget shows is kept for the callers and
// the host's "show" to read back.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	Material mat = new Material();
	public virtual Material material { get { return mat; } set { mat = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UISlicedSprite : UISprite { }

public class UILabel : UIWidget
{
	public string text = "";
}

// Slider and scroll bar values stay within 0..1, as NGUI keeps them. A pressed slider follows the
// pointer's sideways drag; its width, 200 pixels, spans the range.
public class UISlider : MonoBehaviour
{
	float value = 1f;
	float? dragX;
	public float sliderValue { get { return value; } set { this.value = Mathf.Clamp01(value); } }

	void OnPress(bool isPressed) { dragX = isPressed ? Input.mousePosition.x : (float?)null; }
	void Update()
	{
		if (dragX == null) return;
		if (!Input.GetMouseButton(0)) { dragX = null; return; }
		sliderValue += (Input.mousePosition.x - dragX.Value) / 200f;
		dragX = Input.mousePosition.x;
	}
}

public class UIScrollBar : MonoBehaviour
{
	float value;
	public float scrollValue { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

// A button that sends its function name to the target (itself by default) on its trigger.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target ?? gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public static class UICamera
{
	// The host's pointer hovers nothing.
	public static bool IsHighlighted(GameObject go) { return false; }
}
