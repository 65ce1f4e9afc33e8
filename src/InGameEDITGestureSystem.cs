using UnityEngine;
using System.Linq;

/// <summary>
/// The fight's side of the gesture input, with the in-game gesture editor: passes the hold of the
/// block button on through buttonEvent, starts easy gestures when a stroke is held long enough,
/// and shows each recorded gesture on the GestureInterface panel, where the recognised group can
/// be renamed.
/// </summary>
public class InGameEDITGestureSystem : MonoBehaviour
{
    public static InGameEDITGestureSystem runtime;

    public delegate void ButtonHold(bool isHold);

    /// <summary>
    /// Called with true while the block button is pressed and false when it is released.
    /// </summary>
    public ButtonHold buttonEvent;

    /// <summary>
    /// True while easy gestures are enabled and a stroke has been held for
    /// GameplayController.easyGesturesStartingTime; the player's fighter then keeps attacking.
    /// </summary>
    public bool easyGesturesStarted;

    /// <summary>
    /// Group of the last recognised gesture; the one RenameGroup renames and RefreshGestureList
    /// lists the gestures of. -1 before any gesture was recognised.
    /// </summary>
    private int m_CurGroup = -1;

    private float m_HoldTime;

    void Awake()
    {
        runtime = this;
    }

    void Start()
    {
        if (GestureButton.runtime != null)
            GestureButton.runtime.buttonEvent = ButtonHeld;
    }

    private void ButtonHeld(bool isHold)
    {
        if (buttonEvent != null)
            buttonEvent(isHold);
    }

    void Update()
    {
        bool isHeld = GestureSystemMultitouch.touches.Any(a => a != 0);

        if (isHeld && GameplayController.runtime != null && GameplayController.runtime.easyGesturesEnabled)
        {
            m_HoldTime += Time.deltaTime;
            if (m_HoldTime >= GameplayController.runtime.easyGesturesStartingTime)
                easyGesturesStarted = true;
        }
        else
        {
            m_HoldTime = 0;
            easyGesturesStarted = false;
        }
    }

    /// <summary>
    /// Called by GestureSystemMultitouch for every finished gesture: shows its direction strings,
    /// the group it matched (groupIndex -1 for none) and the cost of the match.
    /// </summary>
    public void ShowGesture(GestureMultitouch recorded, int groupIndex, float cost)
    {
        GestureInterface gi = GestureInterface.runtime;
        if (gi == null)
            return;

        string all = string.Empty;
        for (int i = 0; i < gi.vectorTexts.Length; i++)
        {
            gi.vectorTexts[i].text = i < recorded.byteArray.Count ? string.Join(string.Empty, recorded.byteArray[i]) : string.Empty;
        }
        for (int i = 0; i < recorded.byteArray.Count; i++)
        {
            all += (i > 0 ? " " : string.Empty) + string.Join(string.Empty, recorded.byteArray[i]);
        }
        gi.lastRecognized.text = all;

        if (groupIndex == -1)
        {
            gi.lastRecognizedGest.text = "none";
            gi.costToMatch.text = string.Empty;
            return;
        }

        m_CurGroup = groupIndex;
        string name = GestureSystemMultitouch.runtime.m_GestureGroups[groupIndex].groupName;
        gi.lastRecognizedGest.text = name;
        gi.costToMatch.text = cost.ToString("F2");
        if (gi.groupName != null)
            gi.groupName.text = name;
    }

    /// <summary>
    /// onChange of the group name input: gives the current group the typed name and saves the
    /// gestures.
    /// </summary>
    public void RenameGroup()
    {
        if (m_CurGroup == -1)
            return;

        GestureGroup group = GestureSystemMultitouch.runtime.m_GestureGroups[m_CurGroup];
        if (group.groupName == UIInput.current.value)
            return;

        group.groupName = UIInput.current.value;
        GestureSystemMultitouch.runtime.Save();
        RefreshGestureList();
    }

    /// <summary>
    /// Fills the interface's group list with a row a group and its gesture list with a row a
    /// gesture of the current group.
    /// </summary>
    public void RefreshGestureList()
    {
        GestureInterface gi = GestureInterface.runtime;
        if (gi == null)
            return;

        ClearGrid(gi.groupList);
        for (int i = 0; i < GestureSystemMultitouch.runtime.m_GestureGroups.Count; i++)
        {
            AddRow(gi.groupList, i, GestureSystemMultitouch.runtime.m_GestureGroups[i].groupName);
        }
        gi.groupList.Reposition();

        ClearGrid(gi.gesturesList);
        if (m_CurGroup != -1)
        {
            GestureGroup group = GestureSystemMultitouch.runtime.m_GestureGroups[m_CurGroup];
            for (int i = 0; i < group.gesturesNames.Count; i++)
            {
                AddRow(gi.gesturesList, i, group.gesturesNames[i]);
            }
        }
        gi.gesturesList.Reposition();
    }

    private void ClearGrid(UIGrid grid)
    {
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Transform old = grid.transform.GetChild(i);
            old.parent = null;
            Destroy(old.gameObject);
        }
    }

    private void AddRow(UIGrid grid, int index, string text)
    {
        GameObject row = new GameObject(index.ToString());
        row.transform.parent = grid.transform;
        row.transform.localScale = Vector3.one;
        row.AddComponent<UILabel>().text = text;
    }
}
