// Stand-in for Game Data Editor (GameDataEditor), written from its callers: the game data read from a Resources JSON text asset and kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class GDEData
    {
        protected string _key;

        public string Key { get { return _key; } }

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
    }

    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary { get; private set; }

        /// <summary>
        /// isEncrypted is ignored here and the asset is always parsed as plain JSON, while Game
        /// Data Editor decrypts the data when the flag is set.
        /// </summary>
        public static bool Init(string filePath, bool isEncrypted = false)
        {
            var asset = Resources.Load(filePath) as TextAsset;
            if (asset == null)
            {
                Debug.LogError("GDE data not found: " + filePath);
                return false;
            }
            DataDictionary = (Dictionary<string, object>)Read(JsonDocument.Parse(asset.text).RootElement);
            return true;
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
                case JsonValueKind.Number: return e.TryGetInt32(out int i) ? i : (object)e.GetSingle();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return e.GetString();
            }
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = DataDictionary.Where(p => p.Value is Dictionary<string, object> item && item.TryGetValue("_gdeSchema", out object s) && (string)s == schema)
                .Select(p => p.Key).ToList();
            return dataKeys.Count > 0;
        }

        public static void SetField(string dataKey, string fieldName, object value)
        {
            ((Dictionary<string, object>)DataDictionary[dataKey])[fieldName] = value;
        }
    }

    public static class GDEDataExtensions
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T data) where T : GDEData, new()
        {
            data = null;
            if (dict.TryGetValue(key, out object item) && item is Dictionary<string, object> fields)
            {
                data = new T();
                data.LoadFromDict(key, fields);
            }
            return data != null;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            bool found = dict.TryGetValue(key, out object v);
            value = found ? Convert.ToInt32(v) : 0;
            return found;
        }
    }
}
