/*
 * Records mouse strokes as lists of eight-way direction codes and matches them against stored
 * named gestures by edit distance. While recording, Update samples the mouse and adds a code for
 * each large enough move that changes direction; StopMouseRecord then picks the closest stored
 * gesture. Gestures are kept as name and digit-string lines in a text file, loaded in Awake and
 * rewritten after each save or delete.
 */
using UnityEngine;
using System.Collections.Generic;

public class GestureSystem : MonoBehaviour {

    public bool m_Record;
    public List<int> m_ByteArray = new List<int>();
    int m_LastDirection = -1;
    Vector3 m_LastMousePosition = Vector3.zero;
    /// <summary>
    /// Index into m_Gestures of the last match, or -1 when none passed the thresholds.
    /// </summary>
    public int RecognicedGesture = -1;
    public GestureData[] m_Gestures;

    public float MaxCostToMatchGesture = 5;

    public string SaveFileName = "Gestures";

    /// <summary>
    /// Set once GetCurrentGesture has returned the current match, so callers polling every frame
    /// see it only once; cleared on each stop.
    /// </summary>
    bool LastGestureUsed;

    void Awake() {

        Load();

    }

    public string GetCurrentGesture() {

        if (RecognicedGesture == -1 || LastGestureUsed) return "none";

        LastGestureUsed = true;

        return m_Gestures[RecognicedGesture].Output;

    }

    public string GetLastRecognicedGesture() {

        if (RecognicedGesture == -1) return "none";

        return m_Gestures[RecognicedGesture].Output;

    }

    public void StartMouseRecord() {

        m_ByteArray.Clear();

        m_LastDirection = -1;

        m_LastMousePosition = Input.mousePosition;

        m_Record = true;

    }

    public void StopMouseRecord() {

        m_Record = false;

        LastGestureUsed = false;

        RecognicedGesture = GetGesture();

    }

    void Update() {

        if (m_Record)
            RecordMouseMovement();

    }

    void RecordMouseMovement() {

        Vector3 Direction = Input.mousePosition - m_LastMousePosition;

        // The last position moves only when a sample is taken, so slow motion accumulates until it
        // passes 40 pixels.
        if (Direction != Vector3.zero && Direction.magnitude > 40) {

            float AngleTemp = Vector3.Angle(Vector3.up, Direction);

            // Vector3.Angle is unsigned (0 to 180); mirroring leftward moves gives a clockwise
            // angle from up in 0 to 360.
            if (Input.mousePosition.x < m_LastMousePosition.x) {

                AngleTemp = 360 - AngleTemp;

            }

            // Buckets are 45 degrees wide, centred on the directions (0 up, 2 right, 4 down, 6
            // left). Examples: 100 degrees gives round(2.22) = 2, and 350 gives round(7.78) % 8 = 0.
            GetDirection(Mathf.RoundToInt(AngleTemp / 45f) % 8);

            m_LastMousePosition = Input.mousePosition;

        }

    }

    void GetDirection(int Dir) {

        // Repeated directions collapse, so a straight stroke of any length records a single code.
        if (m_LastDirection != Dir) {

            m_LastDirection = Dir;

            m_ByteArray.Add(Dir);

        }

    }

    //Add Gesture and optional save to file
    public void SaveGesture(List<int> ByteArray, string Output, bool savetofile = true) {

        // Copying into a new array keeps the stored gesture apart from m_ByteArray, which the next
        // recording clears.
        int[] a = new int[ByteArray.Count];

        ByteArray.CopyTo(a);

        SaveGesture(a, Output, savetofile);

    }

    public void SaveGesture(int[] ByteArray, string Output, bool savetofile = true) {

        GestureData Data = new GestureData();

        Data.ByteArray = ByteArray;

        Data.Output = Output;

        List<GestureData> GestureDataList = new List<GestureData>(m_Gestures);

        GestureDataList.Add(Data);

        m_Gestures = new GestureData[GestureDataList.Count];

        GestureDataList.CopyTo(m_Gestures);

        if (savetofile) Save();

    }

    int GetGesture() {

        List<float> CostList = new List<float>();

        int[] Temp = new int[0];

        Temp = new int[m_ByteArray.Count];

        m_ByteArray.CopyTo(Temp);

        for (int i = 0; i < m_Gestures.Length; i++) {

            CostList.Add(Distance.LD(Temp, m_Gestures[i].ByteArray));

        }

        int BestGestureID = -1;

        float BestCost = 100000;

        for (int i = 0; i < CostList.Count; i++) {

            // A match must beat the best so far and stay below both 1 plus 0.35 times the stored
            // length and MaxCostToMatchGesture; for 10 stored codes that means under 4.5. A tie
            // keeps the earlier gesture.
            if (CostList[i] < BestCost && CostList[i] < 1 + m_Gestures[i].ByteArray.Length * .35f && CostList[i] < MaxCostToMatchGesture) {

                BestCost = CostList[i];

                BestGestureID = i;

            }

        }

        return BestGestureID;

    }

    public void Save() {

        string Output = string.Empty;

        for (int i = 0; i < m_Gestures.Length; i++) {

            Output += m_Gestures[i].Output;

            Output += " ";

            // Each code is one digit from 0 to 7, which lets Load parse the string per character.
            Output += ArrayToString(m_Gestures[i].ByteArray);

            Output += "\n";

        }

        // In the editor the file goes into the Resources folder that Load falls back to; in
        // players it goes to the persistent data path.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {

            System.IO.File.WriteAllText(Application.dataPath + "/GestureSystem/Resources/" + SaveFileName + ".txt", Output);

        }
        else {

            System.IO.File.WriteAllText(Application.persistentDataPath + "/" + SaveFileName + ".txt", Output);

        }

    }

    public void Load() {

        m_Gestures = new GestureData[0];

        string Output = string.Empty;

        // If the file is missing, unreadable or empty, Output stays a single space and the
        // Resources asset is read instead.
        Output += " ";

        try {

            Output += System.IO.File.ReadAllText(Application.persistentDataPath + "/" + SaveFileName + ".txt");

        }
        catch { }

        if (Output == " ") {

            TextAsset m_ByteTextFile = Resources.Load(SaveFileName) as TextAsset;

            if (m_ByteTextFile != null) Output = m_ByteTextFile.text;

        }

        // Example: "Circle 0246\n" becomes "Circle 0246 ", split into "Circle", "0246" and a
        // trailing empty token.
        Output = Output.Replace("\n", " ").TrimStart();

        System.Char delimiter = ' ';

        string[] substrings = Output.Split(delimiter);

        int[] ImportValue = new int[0];

        string tmp = string.Empty;

        for (int n = 0; n < substrings.Length; n++) {

            // Even tokens are names and odd tokens their digit strings; a digit string whose name
            // is empty is skipped.
            if (n % 2 == 0) {

                tmp = substrings[n];

            }
            else if (tmp != string.Empty && tmp != " ") {

                ImportValue = new int[substrings[n].Length];

                for (int i = 0; i < substrings[n].Length; i++) {

                    ImportValue[i] = int.Parse(substrings[n][i].ToString());

                }

                SaveGesture(ImportValue, tmp, false);

            }

        }

    }


    string ArrayToString(int[] List) {

        string s = string.Empty;

        for (int i = 0; i < List.Length; i++) s += List[i];

        return s;

    }

    public void DeleteGesture(string Gesture) {

        List<GestureData> GestureDataList = new List<GestureData>(m_Gestures);

        // Walking backwards keeps RemoveAt from skipping the entry after each removed one.
        for (int i = GestureDataList.Count - 1; i >= 0; i--) {
            if (GestureDataList[i].Output == Gesture) {
                GestureDataList.RemoveAt(i);
            }
        }

        m_Gestures = new GestureData[GestureDataList.Count];
        GestureDataList.CopyTo(m_Gestures);
        Save();
    }

    public string getString() {

        return ArrayToString(m_ByteArray.ToArray());

    }
}
