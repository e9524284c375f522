/*
 * Parses a UTF-8 ini text into an in-memory table of sections, each mapping keys to string values,
 * then serves single lookups or copies every key onto same-named properties of a new object. Open
 * must run first, because both readers only see what the last Open loaded, and each Open replaces
 * the whole table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace CaltaDex.System
{
    /// <summary>
    /// iniファイル読込クラス
    /// Open reads the whole file at once, so the file may be deleted straight after it.
    /// </summary>
    public class iniFileLoader
    {
        /// <summary>
        /// セクション名 → (キー → 値)
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> profile = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// iniファイルを読み込む
        /// Lines are "[section]" or "key=value"; blank lines and lines starting with ';' are skipped.
        /// </summary>
        public void Open(string filePath)
        {
            // Clearing first means a second Open drops every section of the previous file rather
            // than merging into it.
            profile.Clear();
            Dictionary<string, string> section = new Dictionary<string, string>();
            // Keys that come before any section header go into the section named by the empty
            // string, which GetProfileValue reaches with an empty section name.
            profile[string.Empty] = section;
            foreach (string readLine in File.ReadAllLines(filePath, Encoding.UTF8))
            {
                string line = readLine.Trim();
                if (line == string.Empty || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // For "[ Sound ]" the name is "Sound", because the brackets are cut and the
                    // inside is trimmed. A repeated header reopens the same dictionary, so its
                    // keys add to those already read.
                    string sectionName = line.Substring(1, line.Length - 2).Trim();
                    if (!profile.ContainsKey(sectionName))
                    {
                        profile[sectionName] = new Dictionary<string, string>();
                    }
                    section = profile[sectionName];
                    continue;
                }
                // Only the first '=' splits, so "path=a=b" gives key "path" and value "a=b"; a
                // line with no '=' is skipped.
                int separator = line.IndexOf('=');
                if (separator < 0)
                {
                    continue;
                }
                // A key repeated within one section keeps the last value read.
                section[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }

        /// <summary>
        /// 値を取得する。セクションかキーが無い場合はnull
        /// </summary>
        public string GetProfileValue(string section, string key)
        {
            if (!profile.ContainsKey(section) || !profile[section].ContainsKey(key))
            {
                return null;
            }
            return profile[section][key];
        }

        /// <summary>
        /// 全セクションの値を、キーと同じ名前のプロパティに型変換して設定したTを返す
        /// Keys with no property of that name are ignored.
        /// </summary>
        public T GetProfileAllValue<T>() where T : new()
        {
            T result = new T();
            // Section names play no part here, so a key found in several sections sets its
            // property once per section, and whichever section is enumerated last wins.
            foreach (Dictionary<string, string> section in profile.Values)
            {
                foreach (KeyValuePair<string, string> pair in section)
                {
                    PropertyInfo property = typeof(T).GetProperty(pair.Key);
                    if (property == null)
                    {
                        continue;
                    }
                    // With the invariant culture, "1.5" parses as 1.5 whatever the machine's
                    // locale. A value that cannot convert to the property type throws, and the
                    // keys after it are not applied.
                    property.SetValue(result, Convert.ChangeType(pair.Value, property.PropertyType, CultureInfo.InvariantCulture), null);
                }
            }
            return result;
        }
    }
}
