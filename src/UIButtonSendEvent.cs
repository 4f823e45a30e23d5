/*
 * Forwards UI pointer events on this object to a PlayMaker FSM. Each handler sends only when the
 * configured trigger matches. Send passes functionName to the target FSM as the event name and
 * does nothing when the name is empty or no target is set.
 */
using UnityEngine;

/// <summary>
/// Attaching this class to a button lets you specify an event to be sent to the target FSM when something happens.
/// </summary>

[AddComponentMenu("PlayMakerEx/Interaction/Button Send Event")]
public class UIButtonSendEvent : MonoBehaviour {
    public enum Trigger {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    public PlayMakerFSM target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    private bool mStarted = false;
    private bool mHighlighted = false;

    private void Start() {
        mStarted = true;
    }

    /// <summary>
    /// mStarted skips the first enable before Start. On a later re-enable after being highlighted,
    /// hover is re-checked, so a pointer that left while disabled can fire the mouse-out trigger.
    /// </summary>
    private void OnEnable() {
        if (mStarted && mHighlighted) {
            OnHover(UICamera.IsHighlighted(gameObject));
        }
    }

    private void OnHover(bool isOver) {
        if (enabled) {
            if ((isOver && trigger == Trigger.OnMouseOver) ||
                 (!isOver && trigger == Trigger.OnMouseOut)) {
                Send();
            }

            // Updated only while enabled.
            mHighlighted = isOver;
        }
    }

    private void OnPress(bool isPressed) {
        if (enabled) {
            if ((isPressed && trigger == Trigger.OnPress) ||
                 (!isPressed && trigger == Trigger.OnRelease)) {
                Send();
            }
        }
    }

    private void OnClick() {
        if (enabled && trigger == Trigger.OnClick) {
            Send();
        }
    }

    private void OnDoubleClick() {
        if (enabled && trigger == Trigger.OnDoubleClick) {
            Send();
        }
    }

    private void Send() {
        if (string.IsNullOrEmpty(functionName)) return;

        // If we don't have a FSM target, give up.
        if (target == null) return;

        target.SendEvent(functionName);
    }
}
