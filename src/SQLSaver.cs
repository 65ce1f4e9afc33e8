/*
 * Keeps one shared SQLite connection in the static db field and decides where each base file opens
 * from: the bundled streaming-assets copy, the writable persistent-data copy, or a fresh copy of
 * the bundle. OpenDB picks the source, and OpenDBFromPersistent also replaces a persistent config
 * base when the bundled one carries a later time. Each open route ends by keying the connection
 * when the scene's GlobalDataKeeper holds a non-empty dbKey. Each open replaces db, so callers
 * work on the base opened last and release it through CloseDB. The remaining methods pack values
 * into "_;_" or "__;;__" separated text, and each reader expects its matching writer's layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

//Contains abstract details of base operations' implementations

public class SQLSaver : MonoBehaviour
{
 
	/// <summary>
	/// These are file names only; the open methods prefix them with the persistent-data or
	/// streaming-assets folder, and the backup names follow the pattern copyDBToBackup derives from
	/// a base name.
	/// </summary>
	public static readonly string DBPath_player = "DB_profiles.bytes";
	public static readonly string DBPath_player_backup = "DB_profiles_backup.bytes";
	public static readonly string DBPath_config = "DB_config.bytes";
	public static readonly string DBPath_config_backup = "DB_config_backup.bytes";

	/// <summary>
	/// This is the single connection every method here opens, keys and closes; each open route
	/// assigns a new SQLiteDB, dropping the previous reference, and CloseDB sets it to null.
	/// </summary>
	public static SQLiteDB db;
	/// <summary>
	/// Holds the full path of the last persistent base opened or copied; opening from streaming
	/// assets leaves it unchanged.
	/// </summary>
	public static string path = string.Empty;
	
    /// <summary>
    /// Set to true only when a newer bundled config replaced the persistent one; nothing in this
    /// class sets it back to false.
    /// </summary>
    public static bool isNewBase;

    //Opens base by its filename either from Persistent folder or return warning otherwise, also creates new base if it doesn't exist in Persistent
	public static void OpenDB(string dbfilename, bool isFromEditor = false)
	{
		// FindObjectOfType returns null when no GlobalDataKeeper is in the scene, and then the
		// persistent route is taken.
		var gdk = GameObject.FindObjectOfType(typeof(GlobalDataKeeper)) as GlobalDataKeeper;
        // Config bases in read-only mode come straight from streaming assets while the game runs;
        // the name test here ignores case, so "DB_Config" also matches. Outside play mode, as in
        // editor tools, the persistent route is used.
        if (dbfilename.ToLower().Contains("config") && gdk != null && gdk.readonlyMode && Application.isPlaying)
        {
            OpenDBFromStreaming(dbfilename);
        }
		else
		{
			OpenDBFromPersistent(dbfilename, isFromEditor);
		}
	}

	/// <summary>
	/// Opens the persistent file directly when it exists, and for a config base compares it with
	/// the bundled copy and replaces it when the bundled one is newer. A missing config base is
	/// copied from the bundle, while any other missing name is opened at its path.
	/// </summary>
	public static void OpenDBFromPersistent(string dbfilename, bool fromEditor = false)
	{
		db = new SQLiteDB();
		
		var gdk = GameObject.FindObjectOfType(typeof(GlobalDataKeeper)) as GlobalDataKeeper;
		
		// For example, "DB_profiles.bytes" becomes "<persistent path>/DB_profiles.bytes".
		string fullPath = GlobalDataKeeper.GetPersistentDataPath() + "/" + dbfilename;
		path = fullPath;
		if (File.Exists(fullPath))
		{
			db.Open(fullPath);
			if (gdk != null && gdk.dbKey != string.Empty)
			{
				// Runs a trial statement on the freshly opened file; when the query reports isDB
				// false, the connection is reopened and dbKey is applied before anything else
				// reads it.
				SQLiteQuery QueryTest = new SQLiteQuery(db, "CREATE TABLE A ( indexInArray INTEGER PRIMARY KEY );");
                if (!QueryTest.isDB)
				{
					db.Close();
					db.Open(fullPath);
					db.Key(gdk.dbKey);
				}
			}

            // The refresh runs only for names containing "config", and is skipped when the
            // GlobalDataKeeper has backup set.
            if (dbfilename.Contains("config") && (gdk == null || gdk.backup == false))
            {
                if (fromEditor == false) // copy "config" from streaming assets if TIME is differs
                {
                    // The two times come from loadDateTime, called first while the persistent base
                    // is open and then while the bundled one is open, so the order of these opens
                    // and closes matters.
                    DateTime timeFromPersistent = SQLSaver_Knights.loadDateTime(false);
                    db.Close();
                    // A downloaded config is compared against the bundled DB_config.bytes rather
                    // than a bundled file of its own name.
                    OpenDBFromStreaming((dbfilename.Contains("downloaded")) ? "DB_config.bytes" : dbfilename);
                    DateTime timeFromStreaming = SQLSaver_Knights.loadDateTime(false);
                    db.Close();


                    // Compares the ToBinary values; an equal or earlier bundled time leaves the
                    // persistent file as it is.
                    if (timeFromStreaming.ToBinary() > timeFromPersistent.ToBinary())
                    {
                        isNewBase = true;
                        if (dbfilename.Contains("downloaded"))
                        {
                            // The bundled DB_config.bytes is written over the downloaded file.
                            WWW www = new WWW(FileURL(Application.streamingAssetsPath + "/" + DBPath_config));
                            // Blocks the calling thread until the local read completes.
                            while (www.isDone == false) {}
                            // When no bytes arrive, the downloaded file stays, yet isNewBase is
                            // already true.
                            if (www.bytes != null)
                                File.WriteAllBytes(fullPath, www.bytes);
                        }
                        else
                        {
                            // Copying deletes and rewrites the persistent file and leaves db open
                            // on it, so it is closed before the reopen below.
                            CopyToPersistentDataPath(dbfilename);
                            db.Close();
                        }
                    }
                    // Reopens the persistent path, which holds either the untouched file or the
                    // replacement written above.
                    db.Open(fullPath);
                }
            }
		}
		else
		{
            if (dbfilename.Contains("config"))
            {
                // This route assigns db and path inside CopyToPersistentDataPath.
                CopyToPersistentDataPath(dbfilename); // if no DB found - create a new one
            }
            else
			{
                db.Open(fullPath); // create a new one
			}
		}
		
		// Repeats the key trial on whichever connection the branches above left in db.
		if (gdk != null && gdk.dbKey != string.Empty)
		{
		    SQLiteQuery QueryTest = new SQLiteQuery(db, "CREATE TABLE A ( indexInArray INTEGER PRIMARY KEY );");
			if (!QueryTest.isDB)
			{
				db.Close();
				db.Open(fullPath);
				db.Key(gdk.dbKey);
			}
		}
	}

    /// <summary>
    /// Returns true when the file opens and the first step over BaseProfile runs without an
    /// exception; an empty table also passes, since the step's result is not checked. Any exception
    /// is logged and gives false.
    /// </summary>
    public static bool ValidateDBFile(string fullPath)
    {
        SQLiteDB sqlDB = new SQLiteDB();
        try
        {
            sqlDB.Open(fullPath);
            String cmd_str = "SELECT * FROM BaseProfile";
            SQLiteQuery qr = new SQLiteQuery(sqlDB, cmd_str);
            qr.Step();
            // Closing here releases this separate connection; the shared db is not touched by this
            // method.
            sqlDB.Close();
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("Failed to validate DB file, exception: " + e.Message + ", trace:\n" + e.StackTrace);
            sqlDB.Close();
            return false;
        }
    }

    //Opens base from Streaming folder (used by BaseMigration)
	public static void OpenDBFromStreaming(string dbfilename)
	{
		// Reads the whole bundled file into memory and opens it as a stream named "stream2"; this
		// method writes no file.
		db = new SQLiteDB();	
		byte[] bytes = null;
		string filePath = Application.streamingAssetsPath + "/" + dbfilename;
		WWW www = new WWW(FileURL(filePath));
        while (www.isDone == false) {}
		bytes = www.bytes;
		// When bytes are null or the open throws, db stays a new unopened SQLiteDB and only log
		// lines record it.
		if(bytes != null)
        {
			try {
				MemoryStream stream = new MemoryStream();
				stream.Write(bytes, 0, bytes.Length);
				
				db.OpenStream("stream2", stream);
			} catch (Exception e) {
				Debug.Log("\nTest Fail with Exception " + e.ToString());
				Debug.Log("\n\n Did you copy test.db into StreamingAssets ?\n");	
			}
		}
		
		var gdk = GameObject.FindObjectOfType(typeof(GlobalDataKeeper)) as GlobalDataKeeper;
		// This is the same key trial as in the persistent route; on failure, the bytes are read
		// again and a new stream is opened before Key is applied.
		if (gdk != null && gdk.dbKey != string.Empty)
		{
		    SQLiteQuery QueryTest = new SQLiteQuery(db, "CREATE TABLE A ( indexInArray INTEGER PRIMARY KEY );");
			if (!QueryTest.isDB)
			{
				db.Close();
				filePath = Application.streamingAssetsPath + "/" + dbfilename;
				www = new WWW(FileURL(filePath));
    	        while (www.isDone == false) {}
				bytes = www.bytes;
				if(bytes != null)
        		{
					try {
						MemoryStream stream = new MemoryStream();
						stream.Write(bytes, 0, bytes.Length);
						
						db.OpenStream("stream2", stream);
					} catch (Exception e) {
						Debug.Log("\nTest Fail with Exception " + e.ToString());
						Debug.Log("\n\n Did you copy test.db into StreamingAssets ?\n");	
					}
				}
				db.Key(gdk.dbKey);
			}
		}
	}
	
	// WWW reads a local file by URL: a plain path (desktop, editor, iOS) gets file://, an Android
	// jar:file:// path stays as it is.
	private static string FileURL(string path)
	{
		return path.Contains("://") ? path : "file://" + path;
	}

	//copies DB from Streaming folder to Persistent (used by BaseMigration)	
	private static void CopyToPersistentDataPath(string dbfilename)
	{
		// Overwrites the persistent file with the bundled bytes, leaves db open on it and updates
		// path. When the read or write fails, the error is only logged and db remains an unopened
		// connection.
		db = new SQLiteDB();	
		byte[] bytes = null;
		string filePath = Application.streamingAssetsPath + "/" + dbfilename;
		WWW www = new WWW(FileURL(filePath));
        while (www.isDone == false) {}
		bytes = www.bytes;
		if(bytes != null)
        {
			try {
				String persistentFilePath = GlobalDataKeeper.GetPersistentDataPath() + "/" + dbfilename;
				// The old file is removed first because FileMode.CreateNew throws when the file
				// already exists.
				if (File.Exists(persistentFilePath))
					File.Delete(persistentFilePath);
				using (FileStream stream = new FileStream(persistentFilePath, FileMode.CreateNew, FileAccess.ReadWrite))
					stream.Write(bytes, 0, bytes.Length);
				path = persistentFilePath;
				db.Open(persistentFilePath);
			} catch (Exception e) {
				Debug.Log("\nTest Fail with Exception " + e.ToString());
				Debug.Log("\n\n Did you copy test.db into StreamingAssets ?\n");	
			}
		}
		
		var gdk = GameObject.FindObjectOfType(typeof(GlobalDataKeeper)) as GlobalDataKeeper;
		if (gdk != null && gdk.dbKey != string.Empty)
		{
		    SQLiteQuery QueryTest = new SQLiteQuery(db, "CREATE TABLE A ( indexInArray INTEGER PRIMARY KEY );");
			// When the key trial fails, the bundled file is read and written to the persistent
			// path a second time before the key is applied.
			if (!QueryTest.isDB)
			{
				db.Close();
				filePath = Application.streamingAssetsPath + "/" + dbfilename;
				www = new WWW(FileURL(filePath));
    	        while (www.isDone == false) {}
				bytes = www.bytes;
				if(bytes != null)
        		{
					try {
						String persistentFilePath = GlobalDataKeeper.GetPersistentDataPath() + "/" + dbfilename;
						if (File.Exists(persistentFilePath))
							File.Delete(persistentFilePath);
						using (FileStream stream = new FileStream(persistentFilePath, FileMode.CreateNew, FileAccess.ReadWrite))
							stream.Write(bytes, 0, bytes.Length);
						path = persistentFilePath;
						db.Open(persistentFilePath);
					} catch (Exception e) {
						Debug.Log("\nTest Fail with Exception " + e.ToString());
						Debug.Log("\n\n Did you copy test.db into StreamingAssets ?\n");	
					}
				}
				db.Key(gdk.dbKey);
			}
		}
	}
	
	public static void copyDBToResources(string DBFilename) // NOT USED
	{
	}

    // copies "DB_profiles.bytes" to "DB_profiles_backup.bytes" (this should be called after stealing process in a battle)
    public static void copyDBToBackup(string DBFilename)
    {
        string persistentDataPath = GlobalDataKeeper.GetPersistentDataPath();
        string baseFilePath = persistentDataPath + "/" + DBFilename;
        // Splits the name at dots, so "DB_profiles.bytes" gives "DB_profiles_backup.bytes". Only
        // the first two pieces are used: "a.b.c" gives "a_backup.b", and a name with no dot throws
        // IndexOutOfRangeException.
        string backupFileName = persistentDataPath + "/" + DBFilename.Split('.')[0] + "_backup." + DBFilename.Split('.')[1];
        // An existing backup is deleted even when the base file is missing, and in that case no
        // backup remains afterwards.
        if (File.Exists(backupFileName))
            File.Delete(backupFileName);
        if (File.Exists(baseFilePath))
            File.Copy(baseFilePath, backupFileName, true);
        // This is logged whether or not the copy took place.
        Debug.Log("Copied base from: " + baseFilePath + "  to: " + backupFileName);
    }

    //Closes DB connection
	public static void CloseDB()
	{
		// Calling again after a close does nothing, because db is null by then.
		if (db != null)
		{
			db.Close();
			db = null;
		}
	}
	
    //Removes base by name
	public static void removeDB(string DBFilename)
	{
		String fullPath = GlobalDataKeeper.GetPersistentDataPath() + "/" + DBFilename;
        // The logged text reads "Removing DB 'x'... done" or "Removing DB 'x'...File not found
        // ('x')".
        String message = String.Format("Removing DB '{0}'...", DBFilename); // Debug message
        if (File.Exists(fullPath))
        {
            File.Delete(fullPath);
            message += " done";
        }
        else
        {
            message += String.Format("File not found ('{0}')", DBFilename);
        }
        Debug.Log(message);
	}
	
    //Removes all bases
	public static void removeAllDBs()//debug func
    {
        // Only the two main bases are removed; the backup files stay.
        removeDB(DBPath_config);
        removeDB(DBPath_player);
    }
	
    //converts string array to string (using "_;_" separator)
	public static string arrayToString(string[] array)
	{
		// Null and empty both give "", and {"a","b","c"} gives "a_;_b_;_c". Elements must not
		// contain "_;_", or reading back yields more items.
		if (array == null || array.Length == 0)
			return string.Empty;
		string res = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
			res += array[i];
			if (i != array.Length - 1)
				res += "_;_";
		}
		return res;
	}
	
    //converts string array to string (using "__;;__" separator)
    public static string arrayToString1(string[] array)
    {
        // Uses the same layout as arrayToString with a longer separator, and stringToArray1 reads
        // it back.
        if (array == null || array.Length == 0)
            return string.Empty;
        string res = string.Empty;
        for (int i = 0; i < array.Length; i++)
        {
            res += array[i];
            if (i != array.Length - 1)
                res += "__;;__";
        }
        return res;
    }
	
    //converts string to Array
	public static void stringToArray(string str, out string[] array)
	{
		// An empty string gives null rather than an empty array, so {""} and null both come back
		// as null; a null str throws on Length.
		if (str.Length == 0)
		{
			array = null;
			return;
		}
        array = str.Split(new string[] {"_;_"}, StringSplitOptions.None);
	}

    //converts string to Array
	public static void stringToArray1(string str, out string[] array)
	{
		if (str.Length == 0)
		{
			array = null;
			return;
		}
        array = str.Split(new string[] { "__;;__" }, StringSplitOptions.None);
	}
	
    //converts string to List (string)
	public static void stringToList(string str, out List<string> lst)
	{
		// Unlike stringToArray, an empty string gives an empty list instead of null, so callers
		// always get a list to iterate.
		if (str.Length == 0)
		{
			lst = new List<string>();
			return;
		}
		string[] strings = null;
		stringToArray(str, out strings);
		lst = strings.ToList<string>();
	}
	
    //converts string to List (bool)
	public static void stringToList(string str, out List<bool> lst)
	{
		if (str.Length == 0)
		{
			lst = new List<bool>();
			return;
		}
		bool[] bools = null;
		// Goes through the bool parser, so every piece other than "0" becomes true.
		stringToArray(str, out bools);
		lst = bools.ToList<bool>();
	}
	
    //converts int Array to string (using "_;_" separator)
    public static string arrayToString(int[] array)
	{
		if (array == null || array.Length == 0)
			return string.Empty;
		string res = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
			// For example, {3, -1, 20} gives "3_;_-1_;_20".
			res += array[i].ToString();
			if (i != array.Length - 1)
				res += "_;_";
		}
		return res;
	}
	
    //converts string to Array (int)
	public static void stringToArray(string str, out int[] array)
	{
		if (str.Length == 0)
		{
			array = null;
			return;
		}
		// int.Parse throws FormatException on a piece that is not a whole number, such as the
		// empty piece in "1_;__;_2".
		string[] strs = str.Split(new string[] {"_;_"}, StringSplitOptions.None);
		array = new int[strs.Length];
		for (int i = 0; i < strs.Length; i++)
			array[i] = int.Parse(strs[i]);
	}
	
    //converts string to Array (bool)
	public static void stringToArray(string str, out bool[] array)
	{
		if (str.Length == 0)
		{
			array = null;
			return;
		}
		string[] strs = str.Split(new string[] {"_;_"}, StringSplitOptions.None);
		array = new bool[strs.Length];
		for (int i = 0; i < strs.Length; i++)
            if (strs[i] == "0")
                array[i] = false;
            else
                array[i] = true;
	}
	
    //converts bool Array to string (using "_;_" separator)
    public static string arrayToString(bool[] array)
	{
		if (array == null || array.Length == 0)
			return string.Empty;
		string res = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
            // Flags are stored as digits, so {true, false} gives "1_;_0".
            res += (array[i]) ? 1 : 0;
			if (i != array.Length - 1)
				res += "_;_";
		}
		return res;
	}
 
    //converts AI correctings class to string by fields and using "_;_" separator
	public static string aiCorrToString(CorrectingParams corrParams)
	{
		if (corrParams == null)
			return string.Empty;
		string res = string.Empty;
 
        // Writes 38 flags as 1 or 0 in a fixed order that stringToAICorr reads by index, so a
        // field added or moved here must take the same position there.
        res += ((corrParams.blockFrequency == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.stayOnBlockMin == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.stayOnBlockMax == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.attackFrequency == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.attacksIgnoreRestrictRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.attacks1Ratio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.attacks2Ratio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.unbreakableAttacksRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.reactionRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.reactionIgnoreRestrictRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.reactionBlockRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.reactionAttackRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.reactionAttack1Ratio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.reactionAttack2Ratio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.reactionUseAIForceRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxSameAttacks == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxAttacks1 == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxAttacks2 == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxBlockAttacks == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxReactionAttacks == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxMissedHits == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.mhBlockRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.mhAttackRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.mhReactionRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.mhUseAIForce == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxMissedHitsB == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.mhbAttackRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.mhbReactionRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.mhbUseAIForce == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.maxMissedHitsA == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.armour == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.shieldArmour == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.attack == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.speed == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.blockRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.attackRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.restrictRatio == true) ? 1 : 0).ToString() + "_;_";
        res += ((corrParams.missedHitsRatio == true) ? 1 : 0).ToString();	 
		return res;
	}

    //parses AI correcting class by string with "_;_" separetor
	public static void stringToAICorr(string str, out CorrectingParams corrParams)
	{

		if (str.Length == 0)
		{
			corrParams = null;
			return;
		}
		// Needs at least 38 pieces; a shorter string throws IndexOutOfRangeException, and extra
		// pieces are ignored.
		string[] strs = str.Split(new string[] {"_;_"}, StringSplitOptions.None);
		corrParams = new CorrectingParams();
        corrParams.blockFrequency = (strs[0] == "0") ? false : true;
        corrParams.stayOnBlockMin = (strs[1] == "0") ? false : true;
        corrParams.stayOnBlockMax = (strs[2] == "0") ? false : true;
        corrParams.attackFrequency = (strs[3] == "0") ? false : true;
        corrParams.attacksIgnoreRestrictRatio = (strs[4] == "0") ? false : true;
        corrParams.attacks1Ratio = (strs[5] == "0") ? false : true;
        corrParams.attacks2Ratio = (strs[6] == "0") ? false : true;
        corrParams.unbreakableAttacksRatio = (strs[7] == "0") ? false : true;
        corrParams.reactionRatio = (strs[8] == "0") ? false : true;
        corrParams.reactionIgnoreRestrictRatio = (strs[9] == "0") ? false : true;
        corrParams.reactionBlockRatio = (strs[10] == "0") ? false : true;
        corrParams.reactionAttackRatio = (strs[11] == "0") ? false : true;
        corrParams.reactionAttack1Ratio = (strs[12] == "0") ? false : true;
        corrParams.reactionAttack2Ratio = (strs[13] == "0") ? false : true;
        corrParams.reactionUseAIForceRatio = (strs[14] == "0") ? false : true;
        corrParams.maxSameAttacks = (strs[15] == "0") ? false : true;
        corrParams.maxAttacks1 = (strs[16] == "0") ? false : true;
        corrParams.maxAttacks2 = (strs[17] == "0") ? false : true;
        corrParams.maxBlockAttacks = (strs[18] == "0") ? false : true;
        corrParams.maxReactionAttacks = (strs[19] == "0") ? false : true;
        corrParams.maxMissedHits = (strs[20] == "0") ? false : true;
        corrParams.mhBlockRatio = (strs[21] == "0") ? false : true;
        corrParams.mhAttackRatio = (strs[22] == "0") ? false : true;
        corrParams.mhReactionRatio = (strs[23] == "0") ? false : true;
        corrParams.mhUseAIForce = (strs[24] == "0") ? false : true;
        corrParams.maxMissedHitsB = (strs[25] == "0") ? false : true;
        corrParams.mhbAttackRatio = (strs[26] == "0") ? false : true;
        corrParams.mhbReactionRatio = (strs[27] == "0") ? false : true;
        corrParams.mhbUseAIForce = (strs[28] == "0") ? false : true;
        corrParams.maxMissedHitsA = (strs[29] == "0") ? false : true;
        corrParams.armour = (strs[30] == "0") ? false : true;
        corrParams.shieldArmour = (strs[31] == "0") ? false : true;
        corrParams.attack = (strs[32] == "0") ? false : true;
        corrParams.speed = (strs[33] == "0") ? false : true;
        corrParams.blockRatio = (strs[34] == "0") ? false : true;
        corrParams.attackRatio = (strs[35] == "0") ? false : true;
        corrParams.restrictRatio = (strs[36] == "0") ? false : true;
        corrParams.missedHitsRatio = (strs[37] == "0") ? false : true;
	}
	
    //converts float Array to string (using "_;_" separator)
	public static string arrayToString(float[] array)
	{
		if (array == null || array.Length == 0)
			return string.Empty;
		string res = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
			// ToString uses the current culture, as float.Parse does in the reader, so 1.5 may be
			// written as "1,5" and reads back correctly only under a culture with the same decimal
			// mark.
			res += array[i].ToString();
			if (i != array.Length - 1)
				res += "_;_";
		}
		return res;
	}
	
    //parses float Array from string with "_;_" separator
	public static void stringToArray(string str, out float[] array)
	{
		// There is no empty-string check here: "" splits into one empty piece and float.Parse
		// throws on it, while stringToList for floats tests the length before calling.
		string[] strs = str.Split(new string[] {"_;_"}, StringSplitOptions.None);
		array = new float[strs.Length];
		for (int i = 0; i < strs.Length; i++)
			array[i] = float.Parse(strs[i]);
	}

    //converts string to int List
	public static void stringToList(string str, out List<int> lst)
	{
		if (str.Length == 0)
		{
			lst = new List<int>();
			return;
		}
		int[] ints = null;
		stringToArray(str, out ints);
		lst = ints.ToList<int>();
	}
	
    //converts string to float List
	public static void stringToList(string str, out List<float> lst)
	{
		if (str.Length == 0)
		{
			lst = new List<float>();
			return;
		}
		float[] floats = null;
		stringToArray(str, out floats);
		lst = floats.ToList<float>();
	}
	
    //converts color to string by fields and using "_;_" separator
	public static string colorToString(Color color)
	{
		// Alpha comes first, so Color(1, 0, 0, 1) gives "1_;_1_;_0_;_0", and stringToColor reads
		// the same a, r, g, b order.
		String res = String.Format("{0}_;_{1}_;_{2}_;_{3}", color.a, color.r, color.g, color.b);
		return res;
	}
	
    //parses color from string by fields
	public static Color stringToColor(string str)
	{
		string[] clrStrs = str.Split(new string[] {"_;_"}, StringSplitOptions.None);
		// Any count other than four, including the single piece from "", gives black instead of
		// throwing; a non-number piece still throws in float.Parse.
		if (clrStrs.Length != 4)
			return Color.black;
		return new Color { a = float.Parse(clrStrs[0]), r = float.Parse(clrStrs[1]), g = float.Parse(clrStrs[2]), b = float.Parse(clrStrs[3]) };
	}
	
    //converts Vector3 to string by fields
	public static string Vector3ToString(Vector3 v)
	{
		// For example, (1, 2.5, 0) gives "1_;_2.5_;_0" under a culture with a dot decimal mark.
		String res = String.Format("{0}_;_{1}_;_{2}", v.x, v.y, v.z);
		return res;
	}
	
    //parses Vector3 from string by fields
	public static Vector3 stringToVector3(string str)
	{
		string[] vStrs = str.Split(new string[] {"_;_"}, StringSplitOptions.None);
		// Any count other than three, including the single piece from "", gives Vector3.zero.
		if (vStrs.Length != 3)
			return Vector3.zero;
		return new Vector3 { x = float.Parse(vStrs[0]), y = float.Parse(vStrs[1]), z = float.Parse(vStrs[2]) };
	}
	
    //converts bool to int
	public static int boolToInt(bool b)
	{
		return (b ? 1 : 0);
	}
	
    //converts int to bool
	public static bool intToBool(int i)
	{
		// Any non-zero value, including a negative one, is true.
		return (i == 0) ? false : true;
	}
	
    // requests string to DB to select values from table that corresponds to maximum in column
	public static string queryMax(string tableName, string valueName) // select * from BaseKnights where indexInArray = (select max(indexInArray) from BaseKnights);
	{
		// Both names are inserted as text, so ("T", "id") gives "SELECT * FROM T WHERE id =
		// (SELECT MAX(id) FROM T)". Every row tied at the maximum matches, and an empty table
		// matches none, since MAX yields NULL there.
		string res = String.Format("SELECT * FROM {0} WHERE {1} = (SELECT MAX({1}) FROM {0})", tableName, valueName);
		return res;
	}
}
