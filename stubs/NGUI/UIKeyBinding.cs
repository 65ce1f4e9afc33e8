// Stand-in for NGUI's UIKeyBinding (the NGUI widget kit is not on these machines): a key that clicks
// the object it is on, as a scene binds the device's back key (Escape) to a button.
using UnityEngine;

public class UIKeyBinding : MonoBehaviour
{
    public KeyCode keyCode = KeyCode.None;

    void Update()
    {
        if (Input.GetKeyDown(keyCode)) UICamera.Click(gameObject);
    }
}
