using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

/// <summary>
/// The game's own tables, read from and written to the base SQLSaver has open (SQLSaver.db).
/// A table's columns are named after the fields of its class; a field holding a plain class
/// (CharacterElement, PlayerCloth, LevelUnlockRule, stats...) is spread over columns named
/// "field_subField". Arrays and lists of numbers, flags and strings are kept as text with SQLSaver's
/// "_;_" helpers. A NULL or missing column leaves the field at its class default. Lists of objects
/// (prizes, audio presets, shop info, progress nodes) have tables of their own.
///
/// Config base: ConfigInfo, BuildConfig, AudioPlaylist, AnimationSet, AnimationEventsContainer,
/// BaseEnemy, BaseItem, Tournament, Level, Prize, AudioPreset, DefaultProfile, SurvivalModeSettings.
/// Profile base: BaseProfile, ItemInfo, ProgressElement, BuildConfig (the player's own settings).
/// </summary>
public static class SQLSaver_Knights
{
    const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

    #region Config

    /// <summary>
    /// The config's timestamp (ConfigInfo.time, UTC "yyyy-MM-dd HH:mm:ss"). With openDB the config
    /// base is opened for the read and closed after it; otherwise the base already open is read.
    /// </summary>
    public static DateTime loadDateTime(bool openDB)
    {
        if (openDB)
        {
            SQLSaver.OpenDB(SQLSaver.DBPath_config);
        }
        DateTime time = DateTime.MinValue;
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT time FROM ConfigInfo");
        if (qr.Step() && !qr.IsNULL("time"))
        {
            time = DateTime.ParseExact(qr.GetString("time"), TimeFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }
        qr.Release();
        if (openDB)
        {
            SQLSaver.CloseDB();
        }
        return time;
    }

    public static void load(out BuildConfig config)
    {
        List<BuildConfig> rows = ReadTable<BuildConfig>("SELECT * FROM BuildConfig");
        config = rows.Count > 0 ? rows[0] : new BuildConfig();
    }

    /// <summary>
    /// Replaces the one row of the BuildConfig table of the base that is open. Only the columns
    /// the table has are written (the config base's table has no column for some settings).
    /// </summary>
    public static void save(BuildConfig config)
    {
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT * FROM BuildConfig LIMIT 0");
        qr.Step();
        HashSet<string> columns = new HashSet<string>(qr.ColumnNames);
        qr.Release();

        List<string> names = new List<string>();
        List<object> values = new List<object>();
        WriteObject(config, string.Empty, names, values);
        for (int i = names.Count - 1; i >= 0; i--)
        {
            if (!columns.Contains(names[i]))
            {
                names.RemoveAt(i);
                values.RemoveAt(i);
            }
        }

        Execute("BEGIN");
        Execute("DELETE FROM BuildConfig");
        InsertRow("BuildConfig", names, values);
        Execute("COMMIT");
    }

    public static void load(out List<AudioPlaylist> playlists)
    {
        playlists = ReadTable<AudioPlaylist>("SELECT * FROM AudioPlaylist ORDER BY sortIndex");
    }

    /// <summary>
    /// Animation sets and enemies, each in table order.
    /// </summary>
    public static void load(out EnemyData data)
    {
        data = new EnemyData(ReadTable<AnimationSet>("SELECT * FROM AnimationSet ORDER BY sortIndex"),
            ReadTable<BaseEnemy>("SELECT * FROM BaseEnemy ORDER BY sortIndex"));
    }

    /// <summary>
    /// Replaces the animation sets and the enemies of the config base that is open, in their order.
    /// The tables are made again with a column for every stored member, so that every tuning value
    /// of an enemy is kept, not only those the shipped table has.
    /// </summary>
    public static void save(EnemyData data)
    {
        Execute("BEGIN");
        ReplaceTable("AnimationSet", typeof(AnimationSet), data.animSet);
        ReplaceTable("BaseEnemy", typeof(BaseEnemy), data.enemies);
        Execute("COMMIT");
    }

    static void ReplaceTable(string table, Type type, object[] rows)
    {
        Execute("DROP TABLE IF EXISTS " + table);
        CreateTable(table, type, "sortIndex INTEGER");
        for (int i = 0; i < rows.Length; i++)
        {
            Insert(table, rows[i], new KeyValuePair<string, object>("sortIndex", i));
        }
    }

    /// <summary>
    /// The animation events in table order: a clip's by clip name (clipEvents), a set's
    /// (isSetEvent) by set name (setEvents). Their actions are made from the "_;_" list of action
    /// types in actions_actionType; another setting of theirs comes from its own "actions_" column
    /// where the table has one, else keeps its default.
    /// </summary>
    public static void load(out Dictionary<string, List<AnimationEventsContainer>> clipEvents, out Dictionary<string, List<AnimationEventsContainer>> setEvents)
    {
        clipEvents = new Dictionary<string, List<AnimationEventsContainer>>();
        setEvents = new Dictionary<string, List<AnimationEventsContainer>>();
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT * FROM AnimationEventsContainer ORDER BY sortIndex");
        while (qr.Step())
        {
            AnimationEventsContainer cont = new AnimationEventsContainer();
            ReadObject(qr, new HashSet<string>(qr.ColumnNames), cont, string.Empty);
            int[] types = null;
            SQLSaver.stringToArray(qr.IsNULL("actions_actionType") ? string.Empty : qr.GetString("actions_actionType"), out types);
            cont.actions = (types ?? new int[0]).Select(t => new Actions() { actionType = t }).ToArray();
            // An action's other settings: a "_;_" list in the column "actions_" + the field's name.
            foreach (FieldInfo f in typeof(Actions).GetFields())
            {
                string column = "actions_" + f.Name;
                if (f.Name != "actionType" && qr.ColumnNames.Contains(column) && !qr.IsNULL(column))
                {
                    Array values = (Array)ReadValue(qr, column, f.FieldType.MakeArrayType());
                    for (int i = 0; values != null && i < values.Length && i < cont.actions.Length; i++)
                    {
                        f.SetValue(cont.actions[i], values.GetValue(i));
                    }
                }
            }

            Dictionary<string, List<AnimationEventsContainer>> dict = cont.isSetEvent ? setEvents : clipEvents;
            if (!dict.ContainsKey(cont.animationName))
            {
                dict[cont.animationName] = new List<AnimationEventsContainer>();
            }
            dict[cont.animationName].Add(cont);
        }
        qr.Release();
    }

    /// <summary>
    /// The item catalogue in table order, and the id of the item that unlocks the full version.
    /// </summary>
    public static void load(out ItemData data)
    {
        data = new ItemData(ReadTable<BaseItem>("SELECT * FROM BaseItem ORDER BY sortIndex"));
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT fullVersionItemID FROM ConfigInfo");
        if (qr.Step() && !qr.IsNULL("fullVersionItemID"))
        {
            data.fullVersionItemID = qr.GetString("fullVersionItemID");
        }
        qr.Release();
    }

    /// <summary>
    /// The campaign tree: tournaments and levels in one order (sortIndex), each hung under the
    /// tournament its parentID names, or into levelsRoot when parentID is empty. levelsDict finds
    /// every level and tournament by id.
    /// </summary>
    public static void load(out List<BaseLevelStructure> levelsRoot, out Dictionary<string, BaseLevelStructure> levelsDict)
    {
        List<KeyValuePair<int, BaseLevelStructure>> all = new List<KeyValuePair<int, BaseLevelStructure>>();
        foreach (string table in new string[] { "Tournament", "Level" })
        {
            SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT * FROM " + table);
            while (qr.Step())
            {
                BaseLevelStructure structure = (table == "Tournament") ? (BaseLevelStructure)new Tournament() : new Level();
                ReadObject(qr, new HashSet<string>(qr.ColumnNames), structure, string.Empty);
                all.Add(new KeyValuePair<int, BaseLevelStructure>(qr.GetInteger("sortIndex"), structure));
            }
            qr.Release();
        }
        all.Sort((a, b) => a.Key.CompareTo(b.Key));

        levelsRoot = new List<BaseLevelStructure>();
        levelsDict = new Dictionary<string, BaseLevelStructure>();
        for (int i = 0; i < all.Count; i++)
        {
            levelsDict[all[i].Value.id] = all[i].Value;
        }
        for (int i = 0; i < all.Count; i++)
        {
            BaseLevelStructure structure = all[i].Value;
            structure.winPrizes = ReadChildren<Prize>(structure.id, "winPrizes");
            Level level = structure as Level;
            if (level != null)
            {
                level.secondWinPrizes = ReadChildren<Prize>(structure.id, "secondWinPrizes");
                level.audioPresets = ReadChildren<AudioPreset>(structure.id, "audioPresets");
            }
            if (string.IsNullOrEmpty(structure.parentID))
            {
                levelsRoot.Add(structure);
            }
            else
            {
                Tournament parent = (Tournament)levelsDict[structure.parentID];
                structure.parent = parent;
                parent.children.Add(structure);
            }
        }
    }

    /// <summary>
    /// The profile a new player starts with (its items given by name, as in the profile base).
    /// </summary>
    public static void loadDefaultProfile(out BaseProfile profile)
    {
        List<BaseProfile> rows = ReadTable<BaseProfile>("SELECT * FROM DefaultProfile");
        profile = rows.Count > 0 ? rows[0] : new BaseProfile();
    }

    /// <summary>
    /// The survival mode's enemies and locations (the one row of SurvivalModeSettings).
    /// </summary>
    public static void load(out SurvivalModeSettings settings)
    {
        settings = new SurvivalModeSettings();
        settings.Init();
        List<SurvivalModeSettings> rows = ReadTable<SurvivalModeSettings>("SELECT * FROM SurvivalModeSettings");
        if (rows.Count > 0)
        {
            settings = rows[0];
        }
    }

    #endregion

    #region Profiles

    /// <summary>
    /// Creates the profile tables that the profile base is missing (a new base is an empty file).
    /// </summary>
    public static void createProfileTables()
    {
        CreateTable("BaseProfile", typeof(BaseProfile), "sortIndex INTEGER");
        CreateTable("ItemInfo", typeof(ItemInfo), "playerName TEXT, sortIndex INTEGER");
        CreateTable("ProgressElement", typeof(ProgressTournament), "playerName TEXT, parentID TEXT, sortIndex INTEGER, isTournament INTEGER");
        CreateTable("BuildConfig", typeof(BuildConfig), string.Empty);
    }

    /// <summary>
    /// The player's own settings kept in the profile base; false (and null) when none were saved.
    /// </summary>
    public static bool loadCurConfig(out BuildConfig config)
    {
        createProfileTables();
        List<BuildConfig> rows = ReadTable<BuildConfig>("SELECT * FROM BuildConfig");
        config = rows.Count > 0 ? rows[0] : null;
        return config != null;
    }

    /// <summary>
    /// Writes the player's own settings to the profile base, over the ones saved before.
    /// </summary>
    public static void saveCurConfig(BuildConfig config)
    {
        createProfileTables();
        save(config);
    }

    /// <summary>
    /// Writes the profile's worn items (itemsWearedNames, itemsWearedMults, wearedTypes) to its
    /// stored row, found by playerName; its other columns are not touched.
    /// </summary>
    public static void saveWeared(BaseProfile profile)
    {
        createProfileTables();
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db,
            "UPDATE BaseProfile SET itemsWearedNames = @names, itemsWearedMults = @mults, wearedTypes = @types WHERE playerName = @name");
        qr.Bind("@names", WriteValue(profile.itemsWearedNames, typeof(string[])));
        qr.Bind("@mults", WriteValue(profile.itemsWearedMults, typeof(int[])));
        qr.Bind("@types", WriteValue(profile.wearedTypes, typeof(string[])));
        qr.Bind("@name", profile.playerName);
        qr.Step();
        qr.Release();
    }

    /// <summary>
    /// The profiles in table order with their shop info and progress trees. The items are given by
    /// name only (itemsBoughtNames, itemsWearedNames); the caller finds them in the catalogue.
    /// </summary>
    public static void load(out PlayerData data)
    {
        createProfileTables();
        List<BaseProfile> players = ReadTable<BaseProfile>("SELECT * FROM BaseProfile ORDER BY sortIndex");
        for (int i = 0; i < players.Count; i++)
        {
            BaseProfile profile = players[i];
            profile.shopInfo = ReadTable<ItemInfo>("SELECT * FROM ItemInfo WHERE playerName = @name ORDER BY sortIndex", profile.playerName);
            profile.levelsProgress = loadProgress(profile.playerName);
        }
        data = new PlayerData(players);
    }

    /// <summary>
    /// Replaces every profile in the base with the given ones, in their order.
    /// </summary>
    public static void save(PlayerData data)
    {
        createProfileTables();
        Execute("BEGIN");
        Execute("DELETE FROM BaseProfile");
        Execute("DELETE FROM ItemInfo");
        Execute("DELETE FROM ProgressElement");
        for (int i = 0; i < data.players.Length; i++)
        {
            WriteProfile(data.players[i], i, true);
        }
        Execute("COMMIT");
    }

    /// <summary>
    /// Writes one profile over its stored row (found by playerName), keeping its place in the
    /// order. The progress tree is rewritten only with withProgress.
    /// </summary>
    public static void saveProfile(BaseProfile profile, bool withProgress)
    {
        createProfileTables();
        int sortIndex = 0;
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT sortIndex FROM BaseProfile WHERE playerName = @name");
        qr.Bind("@name", profile.playerName);
        if (qr.Step())
        {
            sortIndex = qr.GetInteger("sortIndex");
        }
        else
        {
            qr.Release();
            qr = new SQLiteQuery(SQLSaver.db, "SELECT COUNT(*) AS n FROM BaseProfile");
            qr.Step();
            sortIndex = qr.GetInteger("n");
        }
        qr.Release();

        Execute("BEGIN");
        Execute("DELETE FROM BaseProfile WHERE playerName = @name", profile.playerName);
        Execute("DELETE FROM ItemInfo WHERE playerName = @name", profile.playerName);
        if (withProgress)
        {
            Execute("DELETE FROM ProgressElement WHERE playerName = @name", profile.playerName);
        }
        WriteProfile(profile, sortIndex, withProgress);
        Execute("COMMIT");
    }

    static void WriteProfile(BaseProfile profile, int sortIndex, bool withProgress)
    {
        Insert("BaseProfile", profile, new KeyValuePair<string, object>("sortIndex", sortIndex));
        for (int i = 0; i < profile.shopInfo.Count; i++)
        {
            Insert("ItemInfo", profile.shopInfo[i],
                new KeyValuePair<string, object>("playerName", profile.playerName),
                new KeyValuePair<string, object>("sortIndex", i));
        }
        if (withProgress)
        {
            WriteProgress(profile.playerName, profile.levelsProgress, string.Empty);
        }
    }

    static void WriteProgress(string playerName, List<BaseProgressElement> elements, string parentID)
    {
        for (int i = 0; i < elements.Count; i++)
        {
            ProgressTournament tournament = elements[i] as ProgressTournament;
            Insert("ProgressElement", elements[i],
                new KeyValuePair<string, object>("playerName", playerName),
                new KeyValuePair<string, object>("parentID", parentID),
                new KeyValuePair<string, object>("sortIndex", i),
                new KeyValuePair<string, object>("isTournament", SQLSaver.boolToInt(tournament != null)));
            if (tournament != null)
            {
                WriteProgress(playerName, tournament.children, tournament.id);
            }
        }
    }

    /// <summary>
    /// The roots of a profile's progress tree, with the children of each tournament in order.
    /// Parent links are left to the profile (they are not stored).
    /// </summary>
    static List<BaseProgressElement> loadProgress(string playerName)
    {
        Dictionary<string, List<BaseProgressElement>> byParent = new Dictionary<string, List<BaseProgressElement>>();
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT * FROM ProgressElement WHERE playerName = @name ORDER BY sortIndex");
        qr.Bind("@name", playerName);
        List<BaseProgressElement> all = new List<BaseProgressElement>();
        while (qr.Step())
        {
            BaseProgressElement element = SQLSaver.intToBool(qr.GetInteger("isTournament")) ? (BaseProgressElement)new ProgressTournament() : new ProgressLevel();
            ReadObject(qr, new HashSet<string>(qr.ColumnNames), element, string.Empty);
            string parentID = qr.GetString("parentID");
            if (!byParent.ContainsKey(parentID))
            {
                byParent[parentID] = new List<BaseProgressElement>();
            }
            byParent[parentID].Add(element);
            all.Add(element);
        }
        qr.Release();

        for (int i = 0; i < all.Count; i++)
        {
            ProgressTournament tournament = all[i] as ProgressTournament;
            if (tournament != null && byParent.ContainsKey(tournament.id))
            {
                tournament.children = byParent[tournament.id];
            }
        }
        return byParent.ContainsKey(string.Empty) ? byParent[string.Empty] : new List<BaseProgressElement>();
    }

    #endregion

    #region Rows and columns

    static void Execute(string sql, string name = null)
    {
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, sql);
        if (name != null)
        {
            qr.Bind("@name", name);
        }
        qr.Step();
        qr.Release();
    }

    /// <summary>
    /// One object of T for each row of the query (which may take one "@name" parameter).
    /// </summary>
    static List<T> ReadTable<T>(string sql, string name = null) where T : new()
    {
        List<T> list = new List<T>();
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, sql);
        if (name != null)
        {
            qr.Bind("@name", name);
        }
        while (qr.Step())
        {
            T obj = new T();
            ReadObject(qr, new HashSet<string>(qr.ColumnNames), obj, string.Empty);
            list.Add(obj);
        }
        qr.Release();
        return list;
    }

    /// <summary>
    /// The rows of T's own table (named after the class) that belong to one owner's list.
    /// </summary>
    static List<T> ReadChildren<T>(string ownerID, string listName) where T : new()
    {
        List<T> list = new List<T>();
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, "SELECT * FROM " + typeof(T).Name + " WHERE ownerID = @owner AND listName = @list ORDER BY sortIndex");
        qr.Bind("@owner", ownerID);
        qr.Bind("@list", listName);
        while (qr.Step())
        {
            T obj = new T();
            ReadObject(qr, new HashSet<string>(qr.ColumnNames), obj, string.Empty);
            list.Add(obj);
        }
        qr.Release();
        return list;
    }

    /// <summary>
    /// Writes the stored members of obj, plus the extra columns, as one new row.
    /// </summary>
    static void Insert(string table, object obj, params KeyValuePair<string, object>[] extra)
    {
        List<string> names = new List<string>();
        List<object> values = new List<object>();
        for (int i = 0; i < extra.Length; i++)
        {
            names.Add(extra[i].Key);
            values.Add(extra[i].Value);
        }
        WriteObject(obj, string.Empty, names, values);
        InsertRow(table, names, values);
    }

    /// <summary>
    /// Writes the values into the named columns as one new row.
    /// </summary>
    static void InsertRow(string table, List<string> names, List<object> values)
    {
        string sql = "INSERT INTO " + table + " (" + string.Join(", ", names.ToArray()) + ") VALUES ("
            + string.Join(", ", names.Select((n, i) => "@p" + i).ToArray()) + ")";
        SQLiteQuery qr = new SQLiteQuery(SQLSaver.db, sql);
        for (int i = 0; i < values.Count; i++)
        {
            qr.Bind("@p" + i, values[i]);
        }
        qr.Step();
        qr.Release();
    }

    static void CreateTable(string table, Type type, string extraColumns)
    {
        List<string> columns = new List<string>();
        CollectColumns(type, string.Empty, columns);
        if (extraColumns.Length > 0)
        {
            columns.Insert(0, extraColumns);
        }
        Execute("CREATE TABLE IF NOT EXISTS " + table + " (" + string.Join(", ", columns.ToArray()) + ")");
    }

    /// <summary>
    /// The stored members of a class: public instance fields that are not [NonSerialized], and
    /// public auto-properties. Each is stored if its type is a value, a text list, or a plain class
    /// to spread over columns; lists and arrays of objects are left to their own tables.
    /// </summary>
    static List<MemberInfo> StoredMembers(Type type)
    {
        List<MemberInfo> members = new List<MemberInfo>();
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!f.IsNotSerialized && !f.IsInitOnly && Kind(f.FieldType) != ColumnKind.None)
            {
                members.Add(f);
            }
        }
        foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            bool auto = type.GetField("<" + p.Name + ">k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance) != null;
            if (auto && p.CanWrite && Kind(p.PropertyType) != ColumnKind.None)
            {
                members.Add(p);
            }
        }
        return members;
    }

    enum ColumnKind { None, Value, Text, Nested }

    static ColumnKind Kind(Type t)
    {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime))
        {
            return ColumnKind.Value;
        }
        if (t == typeof(string[]) || t == typeof(int[]) || t == typeof(bool[]) || t == typeof(float[])
            || t == typeof(List<string>) || t == typeof(List<int>) || t == typeof(List<bool>) || t == typeof(List<float>)
            || t == typeof(CorrectingParams[])
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && t.GetGenericArguments()[0].IsEnum))
        {
            return ColumnKind.Text;
        }
        if (t.IsClass && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
        {
            return ColumnKind.Nested;
        }
        return ColumnKind.None;
    }

    static Type MemberType(MemberInfo m)
    {
        return (m is FieldInfo) ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
    }

    static object GetValue(MemberInfo m, object obj)
    {
        return (m is FieldInfo) ? ((FieldInfo)m).GetValue(obj) : ((PropertyInfo)m).GetValue(obj, null);
    }

    static void SetValue(MemberInfo m, object obj, object value)
    {
        if (m is FieldInfo)
        {
            ((FieldInfo)m).SetValue(obj, value);
        }
        else
        {
            ((PropertyInfo)m).SetValue(obj, value, null);
        }
    }

    static void CollectColumns(Type type, string prefix, List<string> columns)
    {
        foreach (MemberInfo m in StoredMembers(type))
        {
            Type t = MemberType(m);
            if (Kind(t) == ColumnKind.Nested)
            {
                CollectColumns(t, prefix + m.Name + "_", columns);
            }
            else
            {
                bool isNumber = t.IsPrimitive || t.IsEnum;
                columns.Add(prefix + m.Name + (isNumber ? ((t == typeof(float) || t == typeof(double)) ? " REAL" : " INTEGER") : " TEXT"));
            }
        }
    }

    /// <summary>
    /// Fills obj's members from the row's columns of the same (prefixed) names. A nested class is
    /// made only when the row has a non-NULL column for it.
    /// </summary>
    static void ReadObject(SQLiteQuery qr, HashSet<string> columns, object obj, string prefix)
    {
        foreach (MemberInfo m in StoredMembers(obj.GetType()))
        {
            Type t = MemberType(m);
            string column = prefix + m.Name;
            if (Kind(t) == ColumnKind.Nested)
            {
                string sub = column + "_";
                if (!columns.Any(c => c.StartsWith(sub) && !qr.IsNULL(c)))
                {
                    continue;
                }
                object nested = GetValue(m, obj);
                if (nested == null)
                {
                    nested = Activator.CreateInstance(t);
                    SetValue(m, obj, nested);
                }
                ReadObject(qr, columns, nested, sub);
            }
            else if (columns.Contains(column) && !qr.IsNULL(column))
            {
                SetValue(m, obj, ReadValue(qr, column, t));
            }
        }
    }

    static object ReadValue(SQLiteQuery qr, string column, Type t)
    {
        if (t == typeof(int)) return qr.GetInteger(column);
        if (t.IsEnum) return Enum.ToObject(t, qr.GetInteger(column));
        if (t == typeof(float)) return (float)qr.GetDouble(column);
        if (t == typeof(double)) return qr.GetDouble(column);
        if (t == typeof(bool)) return SQLSaver.intToBool(qr.GetInteger(column));
        if (t == typeof(long)) return (long)qr.GetDouble(column);
        if (t == typeof(DateTime)) return DateTime.Parse(qr.GetString(column), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

        string str = qr.GetString(column);
        if (t == typeof(string)) return str;
        if (t == typeof(string[])) { string[] a; SQLSaver.stringToArray(str, out a); return a; }
        if (t == typeof(int[])) { int[] a; SQLSaver.stringToArray(str, out a); return a; }
        if (t == typeof(bool[])) { bool[] a; SQLSaver.stringToArray(str, out a); return a; }
        if (t == typeof(float[])) { float[] a = null; if (str.Length > 0) SQLSaver.stringToArray(str, out a); return a; }
        if (t == typeof(List<string>)) { List<string> l; SQLSaver.stringToList(str, out l); return l; }
        if (t == typeof(List<int>)) { List<int> l; SQLSaver.stringToList(str, out l); return l; }
        if (t == typeof(List<bool>)) { List<bool> l; SQLSaver.stringToList(str, out l); return l; }
        if (t == typeof(List<float>)) { List<float> l; SQLSaver.stringToList(str, out l); return l; }
        if (t == typeof(CorrectingParams[]))
        {
            string[] parts;
            SQLSaver.stringToArray1(str, out parts);
            if (parts == null) return null;
            CorrectingParams[] corr = new CorrectingParams[parts.Length];
            for (int i = 0; i < parts.Length; i++) SQLSaver.stringToAICorr(parts[i], out corr[i]);
            return corr;
        }
        // a list of an enum, kept as its numbers
        List<int> ints;
        SQLSaver.stringToList(str, out ints);
        IList list = (IList)Activator.CreateInstance(t);
        Type enumType = t.GetGenericArguments()[0];
        for (int i = 0; i < ints.Count; i++) list.Add(Enum.ToObject(enumType, ints[i]));
        return list;
    }

    static void WriteObject(object obj, string prefix, List<string> names, List<object> values)
    {
        foreach (MemberInfo m in StoredMembers(obj.GetType()))
        {
            Type t = MemberType(m);
            object value = GetValue(m, obj);
            if (Kind(t) == ColumnKind.Nested)
            {
                if (value != null)
                {
                    WriteObject(value, prefix + m.Name + "_", names, values);
                }
                continue;
            }
            names.Add(prefix + m.Name);
            values.Add(WriteValue(value, t));
        }
    }

    static object WriteValue(object value, Type t)
    {
        if (value == null) return null;
        if (t.IsEnum) return Convert.ToInt32(value);
        if (t == typeof(bool)) return SQLSaver.boolToInt((bool)value);
        if (t == typeof(float)) return (double)(float)value;
        if (t == typeof(DateTime)) return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
        if (t.IsPrimitive || t == typeof(string)) return value;
        if (t == typeof(string[])) return SQLSaver.arrayToString((string[])value);
        if (t == typeof(int[])) return SQLSaver.arrayToString((int[])value);
        if (t == typeof(bool[])) return SQLSaver.arrayToString((bool[])value);
        if (t == typeof(float[])) return SQLSaver.arrayToString((float[])value);
        if (t == typeof(List<string>)) return SQLSaver.arrayToString(((List<string>)value).ToArray());
        if (t == typeof(List<int>)) return SQLSaver.arrayToString(((List<int>)value).ToArray());
        if (t == typeof(List<bool>)) return SQLSaver.arrayToString(((List<bool>)value).ToArray());
        if (t == typeof(List<float>)) return SQLSaver.arrayToString(((List<float>)value).ToArray());
        if (t == typeof(CorrectingParams[]))
        {
            return SQLSaver.arrayToString1(((CorrectingParams[])value).Select(c => SQLSaver.aiCorrToString(c)).ToArray());
        }
        // a list of an enum, kept as its numbers
        return SQLSaver.arrayToString(((IList)value).Cast<object>().Select(e => Convert.ToInt32(e)).ToArray());
    }

    #endregion
}
