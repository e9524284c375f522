/*
 * Serializable key-value table for Unity. The [SerializeField] list of TPair entries is what gets
 * saved, while reads and writes go through a Dictionary that GetTable builds from that list on
 * first use. Writes change only the dictionary, so Apply must copy them back into the list before
 * they are serialized. TPair has to derive from KeyAndValue and have a parameterless constructor
 * so that this copy can create entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Serialize
{
    /// <summary>
    /// シリアライズ可能な汎用Tableクラス。<br />
    /// TableBase &lt;TKey, TValue, TPair&gt;として使用し、TPairKeyAndValue &lt;TKey, TValue&gt;を<br />
    /// 継承したクラスを作成して使用する。
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    /// <typeparam name="TPair"></typeparam>
    [Serializable]
    public class TableBase<TKey, TValue, TPair>
        where TPair : KeyAndValue<TKey, TValue>, new()
    {
        [SerializeField] protected List<TPair> list;
        /// <summary>
        /// Not serialized. It stays null until GetTable or Reset creates it and is never rebuilt
        /// from the list afterwards, so later edits to list are not seen by lookups.
        /// </summary>
        protected Dictionary<TKey, TValue> table;

        public TableBase()
        {
            list = new List<TPair>();
        }

        public Dictionary<TKey, TValue> GetTable()
        {
            if (table == null)
            {
                // Duplicate keys in the list make Dictionary.Add throw ArgumentException here.
                table = ConvertListToDictionary(list);
            }
            return table;
        }

        public TValue GetValue(TKey key)
        {
            if (GetTable().ContainsKey(key))
            {
                return GetTable()[key];
            }
            else
            {
                // A missing key returns default, such as 0 or null, which looks the same as a
                // stored default value.
                return default(TValue);
            }
        }

        public void SetValue(TKey key, TValue value)
        {
            if (GetTable().ContainsKey(key))
            {
                // Calling GetTable in the condition makes sure table exists before the indexer or
                // Add uses it.
                table[key] = value;
            }
            else
            {
                table.Add(key, value);
            }
        }

        /// <summary>
        /// Empties both collections but keeps the dictionary object, so GetTable will not rebuild
        /// it from the list.
        /// </summary>
        public void Clear()
        {
            // ディクショナリをクリア
            if (table != null)
            {
                table.Clear();
            }
            // リストをクリア
            if (list != null)
            {
                list.Clear();
            }
        }

        /// <summary>
        /// ディクショナリ、リストをクリアしディクショナリを新規作成
        /// </summary>
        public void Reset()
        {
            Clear();
            table = new Dictionary<TKey, TValue>();
            list = new List<TPair>();
        }

        public void Apply()
        {
            // If table was never built, the list becomes empty, because a null dictionary converts
            // to an empty list.
            list = ConvertDictionaryToList(table);
        }

        private static Dictionary<TKey, TValue> ConvertListToDictionary(List<TPair> list)
        {
            Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue>();
            foreach (KeyAndValue<TKey, TValue> kv in list)
            {
                result.Add(kv.Key, kv.Value);
            }
            return result;
        }

        private static List<TPair> ConvertDictionaryToList(Dictionary<TKey, TValue> table)
        {
            List<TPair> result = new List<TPair>();
            if (table != null)
            {
                foreach (KeyValuePair<TKey, TValue> kv in table)
                {
                    // Creating the pair with an object initializer relies on the new() constraint
                    // on TPair.
                    TPair p = new TPair
                    {
                        Key = kv.Key,
                        Value = kv.Value
                    };
                    result.Add(p);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// KeyとValueのペアクラス。
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    [Serializable]
    public class KeyAndValue<TKey, TValue>
    {
        public TKey Key = default(TKey);
        public TValue Value = default(TValue);
    }
}
