using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Multitouch version of GestureSystem: every finger that touches down records its own direction
/// string, and when the last of those fingers is lifted the strings together are matched against
/// the saved gesture groups. A match reports the group's name through gestureRecogniced (abilities
/// name their gesture group), anything else reports gestureNotRecogniced.
/// </summary>
public class GestureSystemMultitouch : MonoBehaviour
{
    public static GestureSystemMultitouch runtime;

    /// <summary>
    /// How many fingers (by fingerId) are followed.
    /// </summary>
    const int MaxTouches = 10;

    /// <summary>
    /// One entry a fingerId: non-zero while that finger's stroke is recorded for the gesture.
    /// Buttons replace it with zeros so that the finger pressing them, and any stroke in progress,
    /// is left out of recognition.
    /// </summary>
    public static List<int> touches = new List<int>(new int[MaxTouches]);

    public delegate void GestureRecogniced(string groupName);
    public delegate void GestureNotRecogniced(bool shouldStopPrevAttack);

    public GestureRecogniced gestureRecogniced;
    public GestureNotRecogniced gestureNotRecogniced;

    /// <summary>
    /// Screen positions the fingers of the last finished gesture passed through, in the order
    /// they were recorded.
    /// </summary>
    public List<Vector3> m_Vector3List = new List<Vector3>();

    /// <summary>
    /// The saved gestures, by group.
    /// </summary>
    public List<GestureGroup> m_GestureGroups = new List<GestureGroup>();

    /// <summary>
    /// Highest summed distance over all fingers that still counts as a match.
    /// </summary>
    public float MaxCostToMatchGesture = 5;

    /// <summary>
    /// Name of the gestures file: read from the persistent data path, or else from Resources.
    /// </summary>
    public string SaveFileName = "GesturesMultitouch";

    /// <summary>
    /// The fingers of the gesture being drawn, in the order they touched down.
    /// </summary>
    private List<int> m_Fingers = new List<int>();
    private List<int>[] m_Directions = new List<int>[MaxTouches];
    private int[] m_LastDirection = new int[MaxTouches];
    private Vector3[] m_LastPosition = new Vector3[MaxTouches];
    private bool[] m_Ended = new bool[MaxTouches];
    private List<Vector3> m_Points = new List<Vector3>();

    void Awake()
    {
        runtime = this;
        Load();
    }

    void Update()
    {
        GamePlayInputIUI input = GetComponent<GamePlayInputIUI>();
        // Strokes start only on the touch panel; while the fight screen hides it no gesture begins.
        bool panelActive = input == null || input.touchPanel == null || input.touchPanel.activeInHierarchy;

        Touch[] all = Input.touches;
        for (int i = 0; i < all.Length; i++)
        {
            int f = all[i].fingerId;
            if (f < 0 || f >= touches.Count || f >= MaxTouches)
                continue;

            Vector3 position = all[i].position;
            switch (all[i].phase)
            {
                case TouchPhase.Began:
                    if (!panelActive)
                        break;
                    touches[f] = 1;
                    m_Directions[f] = new List<int>();
                    m_LastDirection[f] = -1;
                    m_LastPosition[f] = position;
                    m_Ended[f] = false;
                    if (!m_Fingers.Contains(f))
                        m_Fingers.Add(f);
                    m_Points.Add(position);
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (touches[f] != 0)
                        RecordMovement(f, position);
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    if (touches[f] != 0)
                    {
                        RecordMovement(f, position);
                        touches[f] = 0;
                        m_Ended[f] = true;
                    }
                    break;
            }
        }

        CheckGestureFinished();
    }

    /// <summary>
    /// Same direction coding as GestureSystem.RecordMouseMovement: steps over 40 pixels give one of
    /// the 45-degree sectors, and repeats of the last direction are collapsed.
    /// </summary>
    void RecordMovement(int f, Vector3 position)
    {
        Vector3 direction = position - m_LastPosition[f];
        if (direction != Vector3.zero && direction.magnitude > 40)
        {
            float angle = Vector3.Angle(Vector3.up, direction);
            if (position.x < m_LastPosition[f].x)
                angle = 360 - angle;
            int dir = Mathf.RoundToInt(angle / 45f) % 8;
            if (m_LastDirection[f] != dir)
            {
                m_LastDirection[f] = dir;
                m_Directions[f].Add(dir);
            }
            m_LastPosition[f] = position;
            m_Points.Add(position);
        }
    }

    /// <summary>
    /// The gesture is over once none of its fingers is recorded any more. If every finger was
    /// lifted it is recognised; if a button zeroed the touches it is dropped.
    /// </summary>
    void CheckGestureFinished()
    {
        if (m_Fingers.Count == 0)
            return;

        bool allEnded = true;
        for (int i = 0; i < m_Fingers.Count; i++)
        {
            if (touches[m_Fingers[i]] != 0)
                return;
            if (!m_Ended[m_Fingers[i]])
                allEnded = false;
        }

        GestureMultitouch recorded = new GestureMultitouch();
        for (int i = 0; i < m_Fingers.Count; i++)
            recorded.byteArray.Add(m_Directions[m_Fingers[i]].ToArray());

        List<Vector3> points = new List<Vector3>(m_Points);
        m_Fingers.Clear();
        m_Points.Clear();

        if (!allEnded)
            return;

        m_Vector3List = points;

        float cost;
        int groupIndex = GetGestureGroup(recorded, out cost);

        if (InGameEDITGestureSystem.runtime != null)
            InGameEDITGestureSystem.runtime.ShowGesture(recorded, groupIndex, cost);

        if (groupIndex != -1)
        {
            if (gestureRecogniced != null)
                gestureRecogniced(m_GestureGroups[groupIndex].groupName);
        }
        else
        {
            if (gestureNotRecogniced != null)
                gestureNotRecogniced(false);
        }
    }

    /// <summary>
    /// Index of the group holding the closest saved gesture with the same number of fingers, or -1.
    /// As in GestureSystem.GetGesture each finger must be under 1 plus 35% of the saved length,
    /// and the summed distance must be under MaxCostToMatchGesture; ties keep the earlier gesture.
    /// </summary>
    int GetGestureGroup(GestureMultitouch recorded, out float cost)
    {
        int key = -1;
        float value = 100000;
        for (int i = 0; i < m_GestureGroups.Count; i++)
        {
            for (int j = 0; j < m_GestureGroups[i].gestures.Count; j++)
            {
                GestureMultitouch saved = m_GestureGroups[i].gestures[j];
                if (saved.byteArray.Count != recorded.byteArray.Count)
                    continue;

                float sum = 0;
                bool fits = true;
                for (int k = 0; k < saved.byteArray.Count; k++)
                {
                    int d = Distance.LD(recorded.byteArray[k], saved.byteArray[k]);
                    if (d >= 1 + saved.byteArray[k].Length * 0.35f)
                        fits = false;
                    sum += d;
                }

                if (fits && sum < value && sum < MaxCostToMatchGesture)
                {
                    value = sum;
                    key = i;
                }
            }
        }
        cost = key == -1 ? 0 : value;
        return key;
    }

    /// <summary>
    /// Writes the groups: one "groupName gestureName digits digits..." line a gesture, a digit
    /// string a finger. Names must not contain spaces.
    /// </summary>
    public void Save()
    {
        string text = string.Empty;
        for (int i = 0; i < m_GestureGroups.Count; i++)
        {
            for (int j = 0; j < m_GestureGroups[i].gestures.Count; j++)
            {
                GestureMultitouch g = m_GestureGroups[i].gestures[j];
                text += m_GestureGroups[i].groupName + " " + g.Output;
                for (int k = 0; k < g.byteArray.Count; k++)
                    text += " " + string.Join(string.Empty, g.byteArray[k]);
                text += "\n";
            }
        }
        File.WriteAllText(GlobalDataKeeper.GetPersistentDataPath() + "/" + SaveFileName + ".txt", text);
    }

    /// <summary>
    /// Reads the groups saved by Save; with no saved file, the Resources text asset of the same name.
    /// </summary>
    public void Load()
    {
        m_GestureGroups = new List<GestureGroup>();

        string text = null;
        string path = GlobalDataKeeper.GetPersistentDataPath() + "/" + SaveFileName + ".txt";
        if (File.Exists(path))
        {
            text = File.ReadAllText(path);
        }
        else
        {
            TextAsset ta = Resources.Load(SaveFileName) as TextAsset;
            if (ta != null)
                text = ta.text;
        }
        if (text == null)
            return;

        string[] lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] parts = lines[i].Trim().Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
                continue;

            GestureGroup group = m_GestureGroups.Find(a => a.groupName == parts[0]);
            if (group == null)
            {
                group = new GestureGroup();
                group.groupName = parts[0];
                m_GestureGroups.Add(group);
            }

            GestureMultitouch g = new GestureMultitouch();
            g.Output = parts[1];
            for (int k = 2; k < parts.Length; k++)
            {
                int[] finger = new int[parts[k].Length];
                for (int x = 0; x < parts[k].Length; x++)
                    finger[x] = int.Parse(parts[k][x].ToString());
                g.byteArray.Add(finger);
            }
            group.gestures.Add(g);
            group.gesturesNames.Add(g.Output);
        }
    }
}
