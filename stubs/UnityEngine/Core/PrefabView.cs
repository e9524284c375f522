// Stand-in for Unity's prefab assets: reads a prefab view, a text file of an indented tree with
// one object a line,
//     name: Type, Type          (types by short name, or full name where two share a name)
// and, indented under an object, lines that set serialized fields of its components,
//     .Component.field = value          (or .Component.field.field = value, into a struct too)
// where value is a "string" (\" \\ \n escapes), a number, true / false, null, an enum name, a list
// [a, b], or a path from the prefab's root ("." or the root's name for the root itself) that gives
// the object, its Transform or its component of the field's type. A "string" given to an asset
// field (a Sprite, say) loads that asset with Resources.Load. '#' starts a comment line. The tree
// is built once per file, outside the scene. Errors name file and line on standard error, and
// that line is skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal static class PrefabView
    {
        internal static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        private static readonly Regex item = new Regex("\"(?:[^\"\\\\]|\\\\.)*\"|[^,\\s][^,]*");
        private static Dictionary<string, List<Type>> types;
        private static int assemblyCount;

        internal static GameObject Load(string file)
        {
            GameObject root;
            if (!templates.TryGetValue(file, out root))
                templates[file] = root = Parse(file);
            return root;
        }

        private static GameObject Parse(string file)
        {
            string[] lines = File.ReadAllLines(file);
            GameObject root = null;
            List<KeyValuePair<int, GameObject>> open = new List<KeyValuePair<int, GameObject>>();
            List<object[]> sets = new List<object[]>();
            Runtime.buildingTemplate = true;
            try
            {
                for (int n = 0; n < lines.Length; n++)
                {
                    string text = lines[n].Trim();
                    if (text.Length == 0 || text.StartsWith("#"))
                        continue;
                    int indent = lines[n].Length - lines[n].TrimStart().Length;
                    while (open.Count > 0 && open[open.Count - 1].Key >= indent)
                        open.RemoveAt(open.Count - 1);
                    string where = file + ":" + (n + 1) + ": ";
                    if (open.Count == 0 && (root != null || text.StartsWith(".")))
                    {
                        Console.Error.WriteLine(where + (root != null ? "a prefab has one root" : "a field line needs an object above it"));
                        continue;
                    }
                    if (text.StartsWith("."))
                    {
                        sets.Add(new object[] { open[open.Count - 1].Value, text, where });
                        continue;
                    }
                    int colon = text.IndexOf(':');
                    GameObject go = new GameObject(colon < 0 ? text : text.Substring(0, colon).Trim());
                    if (open.Count > 0)
                        go.transform.SetParent(open[open.Count - 1].Value.transform, false);
                    root = root ?? go;
                    open.Add(new KeyValuePair<int, GameObject>(indent, go));
                    foreach (string name in colon < 0 ? new string[0] : text.Substring(colon + 1).Split(','))
                    {
                        Type type = name.Trim().Length == 0 ? null : FindType(name.Trim(), where);
                        if (type != null)
                            go.AddComponent(type);
                    }
                }
            }
            finally
            {
                Runtime.buildingTemplate = false;
            }
            foreach (object[] set in sets)
            {
                try
                {
                    Set(root, (GameObject)set[0], (string)set[1]);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(set[2] + e.Message);
                }
            }
            return root;
        }

        // ".Component.field = value"; the component may be named in full, with dots.
        private static void Set(GameObject root, GameObject go, string text)
        {
            int eq = text.IndexOf('=');
            string[] parts = text.Substring(1, Math.Max(eq - 1, 0)).Trim().Split('.');
            for (int k = 1; eq > 0 && k < parts.Length; k++)
            {
                string typeName = string.Join(".", parts, 0, k);
                // Only the first component that matches the name is reached. A Unity prefab keeps
                // each component's fields apart, but here a second component of the same type on
                // one object can't be set from a field line.
                object target = go.components.Find(c => Named(c.GetType(), typeName));
                if (target == null)
                    continue;
                List<object> owners = new List<object>();
                for (int i = k; i < parts.Length - 1; i++)
                {
                    owners.Add(target);
                    target = Get(target, Member(target.GetType(), parts[i]));
                }
                MemberInfo m = Member(target.GetType(), parts[parts.Length - 1]);
                Put(target, m, Convert(text.Substring(eq + 1).Trim(), m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType, root));
                // A struct got on the way is a copy: it goes back into its owner, up to the component.
                for (int i = owners.Count - 1; i >= 0; i--)
                {
                    Put(owners[i], Member(owners[i].GetType(), parts[k + i]), target);
                    target = owners[i];
                }
                return;
            }
            throw new FormatException(eq < 0 ? "expected .Component.field = value" : "no such component on " + go.name);
        }

        private static bool Named(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
                if (t.Name == name || t.FullName == name)
                    return true;
            return false;
        }

        private static MemberInfo Member(Type type, string name)
        {
            // Unity prefabs keep only serialized fields (public, or marked [SerializeField]) and
            // no properties. This stub instead sets any instance field, public or not, and any
            // property with a setter, looking in the type and then in each of its bases.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.GetField(name, flags) != null)
                    return t.GetField(name, flags);
                if (t.GetProperty(name, flags) != null && t.GetProperty(name, flags).CanWrite)
                    return t.GetProperty(name, flags);
            }
            throw new FormatException("no field '" + name + "' in " + type.FullName);
        }

        private static void Put(object target, MemberInfo m, object value)
        {
            if (m is FieldInfo)
                ((FieldInfo)m).SetValue(target, value);
            else
                ((PropertyInfo)m).SetValue(target, value, null);
        }

        private static object Get(object target, MemberInfo m)
        {
            return m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target, null);
        }

        private static object Convert(string value, Type type, GameObject root)
        {
            if (value == "null")
                return null;
            if (value.StartsWith("["))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                MatchCollection items = item.Matches(value.Substring(1, value.LastIndexOf(']') - 1));
                IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object v = Convert(items[i].Value.Trim(), element, root);
                    if (type.IsArray)
                        list[i] = v;
                    else
                        list.Add(v);
                }
                return list;
            }
            if (value.StartsWith("\""))
            {
                string s = Regex.Unescape(value.Substring(1, value.Length - 2));
                if (typeof(Object).IsAssignableFrom(type))
                    return Resources.Load(s, type);
                return type.IsEnum ? Enum.Parse(type, s) : s;
            }
            if (type.IsEnum)
                return char.IsDigit(value[0]) || value[0] == '-' ? Enum.ToObject(type, int.Parse(value, CultureInfo.InvariantCulture)) : Enum.Parse(type, value);
            if (type == typeof(bool))
                return bool.Parse(value);
            if (type.IsPrimitive)
                return System.Convert.ChangeType(double.Parse(value, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            if (type == typeof(string))
                return value;
            Transform t = value == "." || value == root.name ? root.transform : root.transform.Find(value);
            if (t == null && value.StartsWith(root.name + "/"))
                t = root.transform.Find(value.Substring(root.name.Length + 1));
            if (t == null)
                throw new FormatException("no object '" + value + "' in the prefab");
            object found = type == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(type);
            if (found == null)
                throw new FormatException("no " + type.Name + " on '" + value + "'");
            return found;
        }

        // A component type by full name, or by short name when only one namespace has it, across
        // the loaded assemblies (UnityEngine, Assembly-CSharp, Assembly-CSharp-firstpass, ...).
        private static Type FindType(string name, string where)
        {
            if (types == null || (!types.ContainsKey(name) && assemblyCount != AppDomain.CurrentDomain.GetAssemblies().Length))
                Scan();
            List<Type> found;
            if (!types.TryGetValue(name, out found))
                Console.Error.WriteLine(where + "no component type '" + name + "'");
            else if (found.Count > 1)
                Console.Error.WriteLine(where + "'" + name + "' names " + string.Join(", ", found.ConvertAll(t => t.FullName).ToArray()) + "; use the full name");
            return found != null && found.Count == 1 ? found[0] : null;
        }

        private static void Scan()
        {
            foreach (string name in new[] { "Assembly-CSharp", "Assembly-CSharp-firstpass" })
            {
                try
                {
                    Assembly.Load(name);
                }
                catch (IOException)
                {
                }
            }
            types = new Dictionary<string, List<Type>>();
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            assemblyCount = all.Length;
            foreach (Assembly a in all)
            {
                Type[] list;
                try
                {
                    list = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    list = Array.FindAll(e.Types, t => t != null);
                }
                foreach (Type t in list)
                {
                    if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                        continue;
                    foreach (string key in new[] { t.Name, t.FullName })
                    {
                        if (!types.ContainsKey(key))
                            types[key] = new List<Type>();
                        if (!types[key].Contains(t))
                            types[key].Add(t);
                    }
                }
            }
        }
    }
}
