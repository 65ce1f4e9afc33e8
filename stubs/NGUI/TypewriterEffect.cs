// Stand-in for NGUI's TypewriterEffect (the NGUI widget kit is not on these machines): the letter-by-letter
// reveal is only drawn, so the label's text is left whole and just the reveal state is kept.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public bool isActive { get; private set; }

    public void ResetToBeginning() { isActive = true; }
    public void Finish() { isActive = false; }
}
