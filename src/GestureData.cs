/// <summary>
/// One gesture template of GestureSystem: the direction codes of a stroke and the name it gives.
/// </summary>
[System.Serializable]
public class GestureData {

    public int[] ByteArray;

    public string Output;
}
