/*
 * A PlayMaker state action that waits a set time, then sends a Unity message with one optional
 * typed parameter to the owner-default target and finishes. OnEnter starts the clock, OnUpdate
 * advances it each frame, and DoSendMessage builds the parameter and delivers it by the chosen
 * route.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("DBEx")]
    public class WaitSendMessage : FsmStateAction {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        public MessageType delivery;
        public SendMessageOptions options;
        public FsmFloat time;
        /// <summary>
        /// When true, the wait is measured in real time since entry and ignores the time scale;
        /// otherwise scaled frame deltas are summed, so with time 1 and a time scale of 0.5 the
        /// send comes after about 2 real seconds.
        /// </summary>
        public bool realTime;

        [RequiredField]
        public FunctionCall functionCall;

        /// <summary>
        /// Only read in real-time mode; it is set on every entry that does not fire at once.
        /// </summary>
        private float startTime;
        private float timer;

        public enum MessageType {
            SendMessage,
            SendMessageUpwards,
            BroadcastMessage
        }

        public override void Reset() {
            time = 1f;
            realTime = false;

            gameObject = null;
            delivery = MessageType.SendMessage;
            // By default a target with no matching method raises no error.
            options = SendMessageOptions.DontRequireReceiver;
            functionCall = null;
        }

        public override void OnEnter() {
            // A zero or negative delay sends the message and finishes the action at once.
            if (time.Value <= 0) {
                DoSendMessage();
                Finish();
                return;
            }

            startTime = FsmTime.RealtimeSinceStartup;
            timer = 0f;
        }

        public override void OnUpdate() {
            // update timer
            if (realTime) {
                timer = FsmTime.RealtimeSinceStartup - startTime;
            }
            else {
                timer += Time.deltaTime;
            }

            // test for finish
            if (timer >= time.Value) {
                DoSendMessage();
                Finish();
            }
        }

        private void DoSendMessage() {
            var go = Fsm.GetOwnerDefaultTarget(gameObject);

            // With no target nothing is sent, but the caller still finishes the action.
            if (go == null) {
                return;
            }

            object param = null;

            // The parameter type is matched by its string name; "None" or any unlisted name sends
            // a null parameter.
            switch (functionCall.ParameterType) {
                case "None":
                    break;
                case "bool":
                    param = functionCall.BoolParameter.Value;
                    break;
                case "int":
                    param = functionCall.IntParameter.Value;
                    break;
                case "float":
                    param = functionCall.FloatParameter.Value;
                    break;
                case "string":
                    param = functionCall.StringParameter.Value;
                    break;
                case "Vector3":
                    param = functionCall.Vector3Parameter.Value;
                    break;
                case "Rect":
                    param = functionCall.RectParamater.Value;
                    break;
                case "GameObject":
                    param = functionCall.GameObjectParameter.Value;
                    break;
                case "Material":
                    param = functionCall.MaterialParameter.Value;
                    break;
                case "Texture":
                    param = functionCall.TextureParameter.Value;
                    break;
                case "Quaternion":
                    param = functionCall.QuaternionParameter.Value;
                    break;
                case "Object":
                    param = functionCall.ObjectParameter.Value;
                    break;
            }

            // SendMessage calls the method on the target's own components, the upward variant also
            // on its ancestors, and the broadcast variant also on all its descendants.
            switch (delivery) {
                case MessageType.SendMessage:
                    go.SendMessage(functionCall.FunctionName, param, options);
                    break;
                case MessageType.SendMessageUpwards:
                    go.SendMessageUpwards(functionCall.FunctionName, param, options);
                    break;
                case MessageType.BroadcastMessage:
                    go.BroadcastMessage(functionCall.FunctionName, param, options);
                    break;
            }
        }
    }
}
