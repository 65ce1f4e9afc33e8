// Stand-in for NGUI's UILabel (the NGUI widget kit is not on these machines): a text widget; the text is
// plain state that the screen renderer reads.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}
