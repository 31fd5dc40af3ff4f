// Plays the part of Unity's inspector: the serialized values that the scenes and prefabs (not written) would carry.
// They come from settings.json beside the host and are set on the components' fields by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// settings.json: { "scene": { "ComponentType": { "field.path": value, ... } }, "prefabs": { "prefabName":
    /// { "ComponentType": { ... } } }, "pools": { "PoolObjectName": { ... } }, "endlessScene": "name",
    /// "prefabClasses": { "prefabName": "ClassName" }, "device": { "internet", "simCard", "channelId", "packsList" },
    /// "buttonBindings": [ "Type.Method", ... ] } (the last three read by GameStart and Commands).
    /// Values: numbers, strings, true/false, enum names, [x,y,z] for vectors and colors, arrays, objects for the
    /// game's [Serializable] classes. For a reference to an engine object a string names it: a GameObject or a
    /// component is the prefab of that name (a Resources placeholder), "./name" is a new child of the object being
    /// set, "@path" an object already below the top of the same prefab or scene object, and a Sprite, AudioClip or
    /// other asset is a blank one of that name. In a prefab's or a scene object's entry, "path:Type" sets (and makes if
    /// missing) the component on the object at that path; in a prefab's, "_inactive": [paths] are parts saved inactive
    /// ("" the prefab itself).
    /// </summary>
    public static class Settings
    {
        static readonly BindingFlags FieldFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static JsonElement Root { get; private set; }

        public static void Load(string path)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), options))
            {
                Root = doc.RootElement.Clone();
            }
        }

        /// <summary> The settings object under Root[section][name], if any. </summary>
        public static bool TryGet(string section, string name, out JsonElement value)
        {
            value = default(JsonElement);
            JsonElement part;
            return Root.ValueKind == JsonValueKind.Object && Root.TryGetProperty(section, out part)
                && part.ValueKind == JsonValueKind.Object && part.TryGetProperty(name, out value);
        }

        /// <summary> { "ComponentType": { fields } } applied to the components of that type on go (or its children). </summary>
        public static void ApplyObject(GameObject go, JsonElement components)
        {
            foreach (JsonProperty comp in components.EnumerateObject())
            {
                if (comp.Name == "_inactive")
                {
                    // Parts saved inactive in the prefab (m_IsActive), by path below it.
                    foreach (JsonElement path in comp.Value.EnumerateArray())
                    {
                        Transform t = path.GetString().Length == 0 ? go.transform : go.transform.Find(path.GetString());
                        if (t == null)
                        {
                            Console.WriteLine("[host] settings: no " + path.GetString() + " in " + go.name);
                            continue;
                        }
                        t.gameObject.SetActive(false);
                    }
                    continue;
                }
                Component target;
                int colon = comp.Name.IndexOf(':');
                if (colon >= 0)
                {
                    target = PartComponent(go, comp.Name);
                }
                else
                {
                    Type type = FindType(comp.Name);
                    target = type == null ? null : FindComponent(go, type);
                }
                if (target == null)
                {
                    Console.WriteLine("[host] settings: no component " + comp.Name + " on " + go.name);
                    continue;
                }
                ApplyFields(target, comp.Value, target.gameObject);
            }
        }

        /// <summary> "path:Type": that component on the object at that path below go, both made if the prefab lacks them. </summary>
        static Component PartComponent(GameObject go, string name)
        {
            int colon = name.IndexOf(':');
            Type partType = FindType(name.Substring(colon + 1));
            GameObject part = Part(go, name.Substring(0, colon));
            Component target = partType == null ? null : (part.GetComponent(partType) ?? part.AddComponent(partType));
            // Deep parts were left with empty references (the placeholders stop at a depth): filled here.
            EngineHost.FillPlaceholder(part);
            return target;
        }

        /// <summary> The object at path below go, made (with its parents) as blank placeholders where missing. </summary>
        static GameObject Part(GameObject go, string path)
        {
            Transform cur = go.transform;
            foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = cur.Find(name);
                if (next == null)
                {
                    var made = new GameObject(name);
                    made.SetActive(false);
                    made.transform.SetParent(cur, false);
                    EngineHost.FillPlaceholder(made);
                    made.SetActive(true);
                    next = made.transform;
                }
                cur = next;
            }
            return cur.gameObject;
        }

        static Component FindComponent(GameObject go, Type type)
        {
            Component c = go.GetComponent(type);
            if (c != null)
            {
                return c;
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                c = FindComponent(go.transform.GetChild(i).gameObject, type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary> Sets each "field.path": value of the JSON object on target. </summary>
        public static void ApplyFields(object target, JsonElement fields, GameObject owner)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                if (p.Name.StartsWith("//"))
                {
                    continue;
                }
                if (p.Name.IndexOf(':') >= 0)
                {
                    // A part below a scene object, as in a prefab's entry.
                    Component part = PartComponent(owner, p.Name);
                    ApplyFields(part, p.Value, part.gameObject);
                    continue;
                }
                SetPath(target, p.Name, p.Value, owner);
            }
        }

        static void SetPath(object target, string path, JsonElement value, GameObject owner)
        {
            string[] parts = path.Split('.');
            object cur = target;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                FieldInfo f = FindField(cur.GetType(), parts[i]);
                object next = f.GetValue(cur);
                if (next == null || (next is UnityEngine.Object && !(UnityEngine.Object)next))
                {
                    next = Activator.CreateInstance(f.FieldType, true);
                    f.SetValue(cur, next);
                }
                if (next is Component)
                {
                    owner = ((Component)next).gameObject;
                }
                cur = next;
            }
            FieldInfo field = FindField(cur.GetType(), parts[parts.Length - 1]);
            object existing = field.GetValue(cur);
            object made = Convert(value, field.FieldType, owner, existing);
            field.SetValue(cur, made);
            Drop(existing, made, owner);
        }

        /// <summary> The blank child that a setting replaced goes, so that nothing of it runs. </summary>
        static void Drop(object existing, object made, GameObject owner)
        {
            GameObject old = existing is Component ? ((Component)existing).gameObject : existing as GameObject;
            GameObject now = made is Component ? ((Component)made).gameObject : made as GameObject;
            if (old != null && old != now && old.transform.parent == owner.transform)
            {
                old.SetActive(false);
                UnityEngine.Object.Destroy(old);
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, FieldFlags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f;
                }
            }
            throw new InvalidOperationException("settings: " + type.Name + " has no field " + name);
        }

        public static Type FindType(string name)
        {
            Assembly game = typeof(Data).Assembly;
            Type t = game.GetType(name) ?? game.GetType("UnityEngine." + name) ?? game.GetType("UnityEngine.UI." + name);
            if (t == null)
            {
                Console.WriteLine("[host] no type " + name);
            }
            return t;
        }

        static object Convert(JsonElement v, Type t, GameObject owner, object existing)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            }
            if (t == typeof(string))
            {
                return v.GetString();
            }
            if (t == typeof(bool))
            {
                return v.GetBoolean();
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                return System.Convert.ChangeType(v.GetRawText(), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color))
            {
                var args = new List<object>();
                foreach (JsonElement n in v.EnumerateArray())
                {
                    args.Add(n.GetSingle());
                }
                if (t == typeof(Color) && args.Count == 3)
                {
                    args.Add(1f);
                }
                return Activator.CreateInstance(t, args.ToArray());
            }
            if (t.IsArray)
            {
                Type elem = t.GetElementType();
                Array arr = Array.CreateInstance(elem, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    arr.SetValue(Convert(e, elem, owner, null), i++);
                }
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elem = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray())
                {
                    list.Add(Convert(e, elem, owner, null));
                }
                return list;
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                return EngineObject(v.GetString(), t, owner);
            }
            // A value type held through an implicit conversion (the anti-cheat ObscuredInt/Float/Bool).
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (m.Name == "op_Implicit" && m.ReturnType == t)
                {
                    Type from = m.GetParameters()[0].ParameterType;
                    if (from.IsPrimitive && (v.ValueKind == JsonValueKind.Number) == (from != typeof(bool)))
                    {
                        return m.Invoke(null, new object[] { Convert(v, from, owner, null) });
                    }
                }
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object obj = existing ?? Activator.CreateInstance(t, true);
                ApplyFields(obj, v, owner);
                return obj;
            }
            throw new InvalidOperationException("settings: can't make a " + t.Name + " of " + v.GetRawText());
        }

        /// <summary>
        /// A prefab (Resources placeholder), a new child ("./name"), an object already in the same prefab or scene
        /// object ("@path" below its top object, "@" the top itself) or a blank asset, by name.
        /// </summary>
        static object EngineObject(string name, Type t, GameObject owner)
        {
            bool isGameObject = t == typeof(GameObject);
            if (isGameObject || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go;
                if (name.StartsWith("@"))
                {
                    Transform top = owner.transform;
                    while (top.parent != null)
                    {
                        top = top.parent;
                    }
                    Transform found = name.Length == 1 ? top : top.Find(name.Substring(1));
                    if (found == null)
                    {
                        throw new InvalidOperationException("settings: no " + name + " in " + top.name);
                    }
                    go = found.gameObject;
                }
                else if (name.StartsWith("./"))
                {
                    // Inactive while it is put together, so that nothing wakes before the owner does.
                    go = new GameObject(name.Substring(2));
                    go.SetActive(false);
                    go.transform.SetParent(owner.transform, false);
                    if (!isGameObject && t != typeof(Transform) && t != typeof(RectTransform))
                    {
                        go.AddComponent(t);
                    }
                    EngineHost.FillPlaceholder(go);
                    go.SetActive(true);
                }
                else
                {
                    go = Resources.Load(name) as GameObject;
                    if (go == null)
                    {
                        throw new InvalidOperationException("settings: no prefab " + name);
                    }
                }
                return isGameObject ? (object)go : go.GetComponent(t);
            }
            var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
    }
}
