// Stand-in for the GameDataEditor runtime (GDEDataManager and its data dictionary): reads the data file, a
// JSON object of items each with its "_gdeSchema", and fills the game's generated data classes by field name.
// One object per key, so a change is seen everywhere; a custom-type field holds another item's key and a list
// holds keys or values. Not the asset's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameDataEditor
{
    public interface IGDEData
    {
        string Key { get; set; }
    }

    public class GDEDataDictionary
    {
        internal JObject items = new JObject();
        internal readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public bool TryGetCustom<T>(string key, out T data) where T : IGDEData, new()
        {
            object found = Get(typeof(T), key);
            data = found is T typed ? typed : default(T);
            return found is T;
        }

        object Get(Type type, string key)
        {
            if (key == null) return null;
            if (loaded.TryGetValue(key, out object existing)) return existing;
            if (!(items[key] is JObject source)) return null;
            IGDEData data = (IGDEData)Activator.CreateInstance(type);
            data.Key = key;
            loaded[key] = data;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                JToken token = source[field.Name];
                if (token != null) field.SetValue(data, Read(field.FieldType, token));
            }
            return data;
        }

        object Read(Type type, JToken token)
        {
            if (typeof(IGDEData).IsAssignableFrom(type)) return Get(type, (string)token);
            if (type == typeof(Color))
            {
                float[] c = token.ToObject<float[]>();
                return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in token) list.Add(Read(type.GetGenericArguments()[0], item));
                return list;
            }
            return token.ToObject(type);
        }
    }

    public static class GDEDataManager
    {
        public static GDEDataDictionary DataDictionary = new GDEDataDictionary();

        /// <summary>Loads the data file from Resources, dropping every item loaded before.</summary>
        public static bool Init(string dataFile)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFile);
            if (asset == null) return false;
            DataDictionary = new GDEDataDictionary { items = JObject.Parse(asset.text) };
            return true;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = DataDictionary.items.Properties()
                .Where(p => p.Value is JObject o && (string)o["_gdeSchema"] == schema).Select(p => p.Name).ToList();
            return keys.Count > 0;
        }
    }
}
