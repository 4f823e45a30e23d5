/*
 * Turns mouse gestures into spawned objects. Pressing Fire1 spawns a particle that follows the
 * mouse's raycast hit and starts recording on GS; releasing stops recording, which makes GS
 * recognise the stroke. Each frame the recognised name is read once, and a matching name spawns
 * its prefab at Spawn. The GUI shows the last name and the raw direction digits.
 */
using UnityEngine;

public class GameDemo : MonoBehaviour {

    public GestureSystem GS;

    public GameObject Circle;
    public GameObject Square;
    public GameObject LINE;
    public GameObject TWO_LINE;
    public GameObject TRIANGLE;
    public GameObject SQUARE;
    public GameObject V_LINE;
    public GameObject W_LINE;

    public Transform Spawn;

    public GameObject ParticlePrefab;

    GameObject ParticleInst;

    public string prebgesture;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        // On the press frame this moves the old particle, which the block below then replaces.
        if (ParticleInst != null) {

            if (Input.GetButton("Fire1")) {

                ParticleInst.transform.position = MouseWorldPos();

            }

        }

        if (Input.GetButtonDown("Fire1")) {

            if (ParticleInst != null) {

                Destroy(ParticleInst);

            }

            ParticleInst = Instantiate(ParticlePrefab, MouseWorldPos(), Quaternion.identity) as GameObject;

            GS.StartMouseRecord();

        }

        if (Input.GetButtonUp("Fire1")) {

            GS.StopMouseRecord();

        }

        // GetCurrentGesture returns a name only once per recording, so each recognised stroke
        // spawns one object; recognition runs inside StopMouseRecord, so a release is handled in
        // the same frame.
        string gesture = GS.GetCurrentGesture();

        // Names are compared case-sensitively, so "Square" and "SQUARE" are separate gestures with
        // separate prefabs.
        if (gesture == "Circle") {

            Instantiate(Circle, Spawn.position, Quaternion.identity);
        }
        else if (gesture == "Square") {

            Instantiate(Square, Spawn.position, Quaternion.identity);

        }
        else if (gesture == "LINE") {

            Instantiate(LINE, Spawn.position, Quaternion.identity);

        }
        else if (gesture == "TWO_LINE") {

            Instantiate(TWO_LINE, Spawn.position, Quaternion.identity);

        }
        else if (gesture == "TRIANGLE") {

            Instantiate(TRIANGLE, Spawn.position, Quaternion.identity);

        }
        else if (gesture == "SQUARE") {

            Instantiate(SQUARE, Spawn.position, Quaternion.identity);

        }
        else if (gesture == "V_LINE") {

            Instantiate(V_LINE, Spawn.position, Quaternion.identity);

        }
        else if (gesture == "W_LINE") {

            Instantiate(W_LINE, Spawn.position, Quaternion.identity);

        }

        // Keeps the last real name for the label, since most frames return "none".
        if (!gesture.Equals("none")) prebgesture = gesture;
    }

    void OnGUI() {

        GUILayout.Label("Draw a Circle or a Square while holding the left MouseButton");

        GUILayout.Label("Gesture:" + prebgesture);

        GUILayout.Label(ListToString(GS.m_ByteArray));

    }

    Vector3 MouseWorldPos() {

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;

        // With no hit within 2000 units the particle is placed at the world origin.
        if (Physics.Raycast(ray.origin, ray.direction, out hit, 2000)) {

            return hit.point;

        }

        return Vector3.zero;

    }

    string ListToString(System.Collections.Generic.List<int> List) {

        string s = string.Empty;

        for (int i = 0; i < List.Count; i++) s += List[i];

        return s;

    }
}
