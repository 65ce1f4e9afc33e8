using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Main class for the Gesture System
/// </summary>
public class GestureSystem : MonoBehaviour
{
    /// <summary>
    /// When this is true it will start recording the users mouse movement
    /// </summary>
    public bool m_Record;

    /// <summary>
    /// This list will hold the number of directions your mouse passed
    /// </summary>
    public List<int> m_ByteArray = new List<int>();

    /// <summary>
    /// This list will hold the gestures you save
    /// </summary>
    public Gesture[] m_Gestures;

    /// <summary>
    /// Hold the last direction this is used to eliminate redundency
    /// </summary>
    private int m_LastDirection = -1;

    /// <summary>
    /// Hold the last mouse positon this is used to generate specific gestures
    /// </summary>
    private Vector3 m_LastMousePosition = Vector3.zero;

    /// <summary>
    /// The gesture the system deems that you have preformed
    /// </summary>
    public int RecognicedGesture = -1;

    /// <summary>
    /// Higher numbers will raise the acurracy threshold and make the system more tolerant for spelling mistakes
    /// </summary>
    public float MaxCostToMatchGesture = 5;

    /// <summary>
    /// This is the name of the file where you will save the generated gestures
    /// this file will reside in the "Resources" folder
    /// To load it at any given time use the "Load method
    /// </summary>
    public string SaveFileName = "Gestures";

    void Awake()
    {
        // Gestures must be loaded before any recognition, since GetGesture indexes into
        // m_Gestures.
        Load();
    }


    /// <summary>
    /// Only use this to extrapollate information from your gesture object
    /// Each gesture is a combination of the directions expressed in a byte array and an output string
    /// For example you could have a gesture with a output string "attack"
    /// You would then check if your gesture struct has a recognized gesture
    /// if so, search a list of gestures that you saved and see which one has the output equal to "attack"
    /// and do as pleased to your character
    /// </summary>
    /// <returns></returns>
    public  string GetCurrentGesture()
    {
        // Hands out each recognised gesture once; later calls return "none" until StopMouseRecord
        // runs again.
        if (RecognicedGesture == -1 || LastGestureUsed)
            return "none";

        LastGestureUsed = true;

        // RecognicedGesture is an index into m_Gestures, so deleting or adding gestures after
        // recognition can shift what it points to.
        return m_Gestures[RecognicedGesture].Output;
      
    }

    /// <summary>
    /// Показать последний исполненный жест
    /// </summary>
    /// <returns></returns>
    public string GetLastRecognicedGesture()
    {

		// Unlike GetCurrentGesture, this does not consume the result.
		if (RecognicedGesture == -1)
			return "none";

		return m_Gestures[RecognicedGesture].Output;

	}
    
    bool LastGestureUsed;

    #region LocalPlayerControl
    /// <summary>
    /// As the name implies this function starts the recording process of the mouse
    /// </summary>
    public  void StartMouseRecord()
    { 
      
        m_ByteArray.Clear();
        m_LastDirection = -1;
        // Starting from the current pointer position keeps the first movement from being measured
        // from a stale point.
        m_LastMousePosition = Input.mousePosition;
        m_Record = true;
    }

    /// <summary>
    /// As the name implies this function stops the recording process of the mouse
    /// </summary>
    public  void StopMouseRecord()
    {
        m_Record = false;

        // Resets the consume flag so GetCurrentGesture reports the new result once.
        LastGestureUsed = false;

        RecognicedGesture = GetGesture();
		
	}

    /// <summary>
    /// Update function
    /// </summary>
    void Update()
    {
        if (m_Record)
            RecordMouseMovement();
    }

    /// <summary>
    /// Mathematical algorithim designed for recording mouse movement and generating directions from it
    /// </summary>
    void RecordMouseMovement()
    {
        Vector3 Direction = Input.mousePosition - m_LastMousePosition;
        // Movements of 40 pixels or less are ignored, so small jitter adds no direction.
        if (Direction != Vector3.zero && Direction.magnitude > 40)
        {
            float Angle = Vector3.Angle(Vector3.up, Direction);

			Debug.Log("----");
			Debug.Log(Direction + " " + Angle);

			// Vector3.Angle only returns 0 to 180, so leftward movement is mirrored to 180 to 360
			// to tell left from right.
			if (Input.mousePosition.x < m_LastMousePosition.x)
                Angle = 360 - Angle;
                    // Maps the angle to eight 45-degree sectors centred on the axes and diagonals;
                    // e.g. 100 degrees gives 100/45 = 2.22, rounded to 2. Angles within 22.5 of
                    // straight up give 0 from either side.
                    GetDirection(Mathf.RoundToInt(Angle / 45f) % 8);
            m_LastMousePosition = Input.mousePosition; 
        }          
        
    }

    /// <summary>
    /// From the angle we can deduce the direction this function does the deducing
    /// </summary>
    /// <param name="Dir"></param>
    void GetDirection(int Dir)
    {
        // Repeated identical directions are collapsed, so a long straight stroke records one code.
        if (m_LastDirection != Dir)
        {
            m_LastDirection = Dir;
            m_ByteArray.Add(Dir);
        }
    }
    #endregion

    #region API
    /// <summary>
    /// Use this function to save a gesture after its been deduced
    /// </summary>
    /// <param name="ByteArray">the list of bytes the directions consoled in</param>
    /// <param name="Output">the name of the gesture</param>
    /// <param name="savetofile">should the gesture be saved to a file in the "Resources" folder</param>
    public void SaveGesture(List<int> ByteArray, string Output, bool savetofile = true)
    {
        // Copies the list so later changes to m_ByteArray do not alter the stored gesture.
        int[] ar = new int[ByteArray.Count];
        ByteArray.CopyTo(ar);
        SaveGesture(ar, Output, savetofile);
    }
    /// <summary>
    /// Use this function to save a gesture after its been deduced
    /// </summary>
    /// <param name="ByteArray">the list of bytes the directions consoled in</param>
    /// <param name="Output">the name of the gesture</param>
    /// <param name="savetofile">should the gesture be saved to a file in the "Resources" folder</param>
    public void SaveGesture(int[] ByteArray, string Output, bool savetofile = true)
    {
        Gesture ges = new Gesture();
        ges.ByteArray = ByteArray;
        ges.Output = Output;

        // The array is rebuilt on every save, so each call costs time in proportion to the stored
        // count.
        List<Gesture> NewList = new List<Gesture>(m_Gestures);
        NewList.Add(ges);
        m_Gestures = new Gesture[NewList.Count];
        NewList.CopyTo(m_Gestures);

        if (savetofile)
            this.Save();
    }

    /// <summary>
    /// This active function does all the mathematical work on the assimilated directions 
    /// and returns the gesture
    /// </summary>
    /// <returns></returns>
    int GetGesture()
    {
        //Calculate the difference between 
        //the created gesture and the saved gestures
        List<float> ByteArrayValues = new List<float>();
        int[] ar = new int[0];
        ar = new int[m_ByteArray.Count];
        m_ByteArray.CopyTo(ar);

        for (int x = 0; x < m_Gestures.Length; x++)
        {
            ByteArrayValues.Add(Distance.LD(ar, m_Gestures[x].ByteArray));
        }

        //Check which is the lowest difference
        int Key = -1;
        // Start value above any reachable distance so the first passing candidate is taken.
        float Value = 100000;
        for (int i = 0; i < ByteArrayValues.Count; i++)
        {
            // A match needs the lowest distance, under 1 plus 35% of the stored length and under
            // MaxCostToMatchGesture; e.g. a 10-code gesture allows at most 4. Ties keep the
            // earlier gesture. -1 means no match.
            if (ByteArrayValues[i] < Value && ByteArrayValues[i] < 1 + m_Gestures[i].ByteArray.Length * 0.35f && ByteArrayValues[i] < MaxCostToMatchGesture)
            {
                Value = ByteArrayValues[i];
                Key = i;

            }
        }

        //return the Gesture very simple no?
        return Key;
    }

    /// <summary>
    /// Save function used to save to a file in your resource folder
    /// </summary>
    public void Save()
    {
        // File format: one "name digits" line per gesture; a name containing a space breaks
        // loading.
        string Guesturesf = string.Empty;
        for (int i = 0; i < m_Gestures.Length; i++)
        {
            Guesturesf += m_Gestures[i].Output;
            Guesturesf += " ";
            Guesturesf += ArrayToString(m_Gestures[i].ByteArray);
            Guesturesf += "\n";
        }
        // In the editor writes into the project's Resources folder; elsewhere to the persistent
        // data path.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            File.WriteAllText(Application.dataPath + "/GestureSystem/Resources/" + SaveFileName + ".txt", Guesturesf);
        }
        else
        {
            File.WriteAllText(GlobalDataKeeper.GetPersistentDataPath() + "/" + SaveFileName + ".txt", Guesturesf);
        }
    }

    /// <summary>
    /// Load function used to load from a file in your resource folder
    /// </summary>
    public void Load()
    {
        m_Gestures = new Gesture[0];
       
        string Load = string.Empty;
        // Leading space marks "nothing read", so a missing or unreadable file falls back to the
        // Resources asset.
        Load += " ";
        try
        {
            // Any read failure is swallowed and treated as no file.
            Load += File.ReadAllText(GlobalDataKeeper.GetPersistentDataPath() + "/" + SaveFileName + ".txt");
        }
        catch
        {
        }
        if (Load == " ")
        {
            TextAsset ta = Resources.Load(SaveFileName) as TextAsset;
            if (ta != null)
            {
                Load = ta.text;
            }
        }

        // Newlines become spaces so names and digit strings alternate as tokens: even index name,
        // odd index digits.
        Load = Load.Replace("\n", " ");
        Load = Load.Trim();
        string[] List = Load.Split(' ');

        int[] Line = new int[0];
        string Output = string.Empty;
        for (int i = 0; i < List.Length; i++)
        {
            if (i % 2 == 0)
                Output = List[i];
            else
            {
                if (Output != string.Empty && Output != " ")
                {
                    Line = new int[List[i].Length];
                    for (int x = 0; x < List[i].Length; x++)
                    {
                        // Each character is parsed as one direction; a non-digit throws
                        // FormatException.
                        Line[x] = int.Parse(List[i][x].ToString());
                    }
                    // Loaded gestures are added without writing back to the file.
                    SaveGesture(Line, Output, false);
                }
            }
        }
    }

    /// <summary>
    /// This string value is used in the "Save" system content
    /// </summary>
    string ArrayToString(int[] List)
    {
        string bla = string.Empty;
        for (int i = 0; i < List.Length; i++)
        {
                 bla += List[i];
        }
        return bla;
    }

    /// <summary>
    /// Delete method
    /// </summary>
    public void DeleteGesture(string Gesture)
    {
        List<Gesture> List = new List<Gesture>(m_Gestures);
        // Walks backwards so RemoveAt does not skip entries; every gesture with that name is
        // removed.
        for (int i = List.Count - 1; i >= 0; i--)
        {
            if (List[i].Output == Gesture)
            {
                List.RemoveAt(i);
                if (i == RecognicedGesture)
                    RecognicedGesture = -1;
                else if (i < RecognicedGesture)
                    RecognicedGesture--;
            }
        }
        m_Gestures = new Gesture[List.Count];
        List.CopyTo(m_Gestures);
        // Deleting always rewrites the file.
        Save();
    }
#endregion
}
