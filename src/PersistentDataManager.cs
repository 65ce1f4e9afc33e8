using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Named values that survive a restart: they are kept in one file under
/// Application.persistentDataPath, read when the instance is made and written on every SetValue.
/// A value may be of any [Serializable] type, lists of such objects included; its fields are
/// stored together with its type, so a subclass comes back as itself.
/// </summary>
public class PersistentDataManager : SingletonGameObject<PersistentDataManager>
{
    private const string FileName = "PersistentData.xml";

    private Dictionary<string, object> m_values;

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FileName); }
    }

    protected override void Init()
    {
        base.Init();
        m_values = new Dictionary<string, object>();
        if (File.Exists(FilePath))
        {
            using (XmlReader reader = XmlReader.Create(FilePath))
            {
                m_values = (Dictionary<string, object>)CreateSerializer().ReadObject(reader);
            }
        }
    }

    /// <summary>
    /// False, with value left at its default, when nothing was stored under the key.
    /// </summary>
    public bool TryGetValue<T>(string key, out T value)
    {
        object storedValue;
        if (m_values.TryGetValue(key, out storedValue))
        {
            value = (T)storedValue;
            return true;
        }
        value = default(T);
        return false;
    }

    public void SetValue<T>(string key, T value)
    {
        m_values[key] = value;
        using (XmlWriter writer = XmlWriter.Create(FilePath, new XmlWriterSettings { Indent = true }))
        {
            CreateSerializer().WriteObject(writer, m_values);
        }
    }

    private static DataContractSerializer CreateSerializer()
    {
        return new DataContractSerializer(typeof(Dictionary<string, object>), new DataContractSerializerSettings { DataContractResolver = new TypeNameResolver() });
    }

    /// <summary>
    /// Names each stored type that the serializer does not know by itself after its full name and
    /// assembly, so that any type can be read back.
    /// </summary>
    private class TypeNameResolver : DataContractResolver
    {
        public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
            {
                return true;
            }
            XmlDictionary dictionary = new XmlDictionary();
            typeName = dictionary.Add(XmlConvert.EncodeLocalName(type.FullName));
            typeNamespace = dictionary.Add(XmlConvert.EncodeLocalName(type.Assembly.GetName().Name));
            return true;
        }

        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
        {
            Type type = knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
            if (type == null)
            {
                type = Type.GetType(XmlConvert.DecodeName(typeName) + ", " + XmlConvert.DecodeName(typeNamespace));
            }
            return type;
        }
    }
}
