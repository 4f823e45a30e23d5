/*
 * In-game editor for GestureSystem's stored gestures. It shows the match threshold and one row per
 * gesture name with add-variant and delete buttons. In play mode it also shows record controls,
 * the recorded digits and the last recognised name. Recording can be toggled by the button,
 * Shift+R, or a Fire3 press and release. Update watches the record flag rather than the input, so
 * a particle spawns at the mouse whenever recording begins by any of these routes and follows the
 * mouse until recording stops.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(GestureSystem))]
public class InGameEDITGestureSystem : MonoBehaviour {

    /// <summary>
    /// Cached in Start; RequireComponent ensures a GestureSystem exists on this object.
    /// </summary>
    GestureSystem m_GS;
    public GameObject m_Particle;
    GameObject m_ParticleInst;
    /// <summary>
    /// Record flag seen on the previous frame, used to detect the moment recording starts.
    /// </summary>
    bool OldRecordStatus;
    public GUISkin m_Skin;

    // Use this for initialization
    void Start() {

        m_GS = gameObject.GetComponent<GestureSystem>();

    }

    // Update is called once per frame
    void Update() {

        if (OldRecordStatus != m_GS.m_Record) {

            OldRecordStatus = m_GS.m_Record;

            if (m_GS.m_Record) {

                if (m_ParticleInst != null) {

                    Destroy(m_ParticleInst);
                }
                m_ParticleInst = Instantiate(m_Particle, MouseWorldPos(), Quaternion.identity) as GameObject;

            }

        }

        if (m_ParticleInst != null && m_GS.m_Record) {

            m_ParticleInst.transform.position = MouseWorldPos();

        }

        // GetKeyDown fires only on the frame R goes down, so holding both keys toggles once.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.R)) {

            if (m_GS.m_Record) {

                m_GS.StopMouseRecord();

            }
            else {

                m_GS.StartMouseRecord();

            }

        }

        if (Input.GetButtonDown("Fire3"))
            m_GS.StartMouseRecord();

        if (Input.GetButtonUp("Fire3"))
            m_GS.StopMouseRecord();

    }

    void OnGUI() {

        GGUI();

    }

    Vector2 ScrollPos = Vector2.zero;
    string NewGestureName = string.Empty;

    void GGUI() {

        GUILayout.BeginVertical();

        GUILayout.Label("GestureSystem:");

        GUILayout.Label(string.Empty);

        GUILayout.Label("Max Cost to match gesture:");

        string s = GUILayout.TextField(m_GS.MaxCostToMatchGesture.ToString());

        // An empty field is read as 0 so clearing the box can be parsed, and text that is no number
        // keeps the threshold. The threshold is written back on every GUI pass.
        if (s == string.Empty) s = "0";

        float Cost;
        if (float.TryParse(s, out Cost)) m_GS.MaxCostToMatchGesture = Cost;

        GUILayout.Label("Gestures:");

        DisplayGestures();

        if (!Application.isPlaying) {

            GUILayout.Label("To Edit Gestures Please Enter PlayMode");

        }
        else {

            GUILayout.Label("new Gestures:");

            GUILayout.BeginHorizontal();

            if (!m_GS.m_Record) {

                if (GUILayout.Button("Record Shift+R (MMB down and hold)")) {

                    m_GS.StartMouseRecord();

                }

            }
            else {

                if (GUILayout.Button("Stop Record (Shift+R) (MMB up)")) {

                    m_GS.StopMouseRecord();

                }

            }

            GUILayout.EndHorizontal();

            GUILayout.Label("MMB == Middle MouseButton");

            GUILayout.Label("Recorded Direction Array:");

            GUILayout.Label(ListToString(m_GS.m_ByteArray));

            GUILayout.Label("Last Recogniced Gesture:");

            GUILayout.Label(m_GS.GetLastRecognicedGesture());

            // Naming is offered only once a recording has finished and holds at least one
            // direction.
            if (m_GS.m_ByteArray.Count != 0 && m_GS.m_Record == false) {

                GUILayout.Label("Create new Gesture or add the recorded \n direction-Array to one existing Gesture \n (+ Button above)", GUILayout.MaxHeight(50));

                GUILayout.BeginHorizontal();

                NewGestureName = GUILayout.TextField(NewGestureName);

                if (GUILayout.Button("Create")) {

                    // The List overload copies the directions, so when the next StartMouseRecord
                    // clears the list the saved gesture stays intact; saving also writes the file.
                    m_GS.SaveGesture(m_GS.m_ByteArray, NewGestureName);

                }

                GUILayout.EndHorizontal();

            }

        }

        GUILayout.EndVertical();



        // The skin is set after the layout calls, so it affects the top label below.
        GUI.skin = m_Skin;

        GUI.Label(new Rect((Screen.width - 200) * 0.5f, 0, 400, 200), m_GS.GetLastRecognicedGesture());
    }

    void DisplayGestures() {
        ScrollPos = GUILayout.BeginScrollView(ScrollPos, GUILayout.MaxHeight(400));

        // Several stored entries can share one name as variants of a gesture; Output collects
        // names already drawn so each name gets one row.
        bool bDrawNew = true;

        List<string> Output = new List<string>();

        for (int i = 0; i < m_GS.m_Gestures.Length; i++) {

            bDrawNew = true;

            for (int n = 0; n < Output.Count; n++) {

                if (m_GS.m_Gestures[i].Output == Output[n]) {

                    bDrawNew = false;

                    break;

                }

            }

            if (bDrawNew) {

                GUILayout.BeginHorizontal();

                // Adds the current recording as another variant under this name.
                if (Application.isPlaying && GUILayout.Button("+", GUILayout.MaxWidth(40))) {

                    m_GS.SaveGesture(m_GS.m_ByteArray, m_GS.m_Gestures[i].Output);

                }
                GUILayout.Label(m_GS.m_Gestures[i].Output);

                // Deletes every variant with this name and rewrites the save file; the name is
                // then not recorded as drawn.
                if (GUILayout.Button("X", GUILayout.MaxWidth(40))) {

                    m_GS.DeleteGesture(m_GS.m_Gestures[i].Output);

                }
                else {

                    Output.Add(m_GS.m_Gestures[i].Output);

                }

                GUILayout.EndHorizontal();

            }

        }

        GUILayout.EndScrollView();

    }

    string ListToString(System.Collections.Generic.List<int> List) {

        string s = string.Empty;

        for (int i = 0; i < List.Count; i++) s += List[i];

        return s;

    }

    Vector3 MouseWorldPos() {

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;

        // With no hit within 2000 units the particle goes to the world origin.
        if (Physics.Raycast(ray.origin, ray.direction, out hit, 2000)) {

            return hit.point;

        }

        return Vector3.zero;
    }

}
