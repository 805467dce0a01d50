/// <summary>
/// Serializable answer choice: its button text, the next node's index, and flags.
/// </summary>
[System.Serializable]
public class ChildVariantText
{
    public string VariantText;
    public int NodeNext;
    public bool IsEnd;
    public bool isPhoto;
    public bool isKey;
    public bool isP;
    public bool isK;
}
