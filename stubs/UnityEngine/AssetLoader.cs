// Stand-in for Unity's asset import and loading (plain C# replacement, not Unity): reads the asset JSON form
// (prefabs, ScriptableObjects, text files, blank placeholders for art and sound) and converts field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetLoader
    {
        // Where field values are read: the prefab whose {"ref":path} references they may name, the file for messages,
        // and whether the reader is an asset (stand-in properties allowed, unknown names reported) or JsonUtility.
        internal sealed class Context
        {
            internal GameObject root;
            internal string file;
            internal bool asset;
        }

        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static Dictionary<string, List<Type>> typeIndex;
        static int indexedAssemblies;
        static readonly string[] textExtensions = { ".txt", ".csv", ".bytes", ".json", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        static readonly JsonDocumentOptions jsonOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>Forgets every loaded asset, so the next Load reads the files again.</summary>
        internal static void Clear()
        {
            cache.Clear();
        }

        // ---- finding files ----

        /// <summary>The asset at a Resources path (without extension) as the type, or null.</summary>
        internal static Object Load(string path, Type type)
        {
            foreach (string file in FindFiles(Root, path))
            {
                Object asset = LoadFile(file, type);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        internal static List<Object> LoadAll(string path, Type type)
        {
            var result = new List<Object>();
            string dir = ResolveDirectory(Root, Split(path));
            if (dir == null)
            {
                Object single = Load(path, type);
                if (single != null)
                {
                    result.Add(single);
                }
                return result;
            }
            var groups = Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.Ordinal)
                .GroupBy(f => Path.Combine(Path.GetDirectoryName(f), Path.GetFileNameWithoutExtension(f)));
            foreach (var group in groups)
            {
                Object asset = group.OrderBy(FileOrder).Select(f => LoadFile(f, type)).FirstOrDefault(a => a != null);
                if (asset != null)
                {
                    result.Add(asset);
                }
            }
            return result;
        }

        /// <summary>An asset from a file path; without an extension, any file of that name.</summary>
        internal static Object LoadFromPath(string filePath, Type type)
        {
            string full = Path.GetFullPath(filePath);
            if (File.Exists(full))
            {
                return LoadFile(full, type);
            }
            foreach (string file in FindFiles(Path.GetDirectoryName(full), Path.GetFileName(full)))
            {
                Object asset = LoadFile(file, type);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        static string[] Split(string path)
        {
            return (path ?? "").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // Resources paths are matched without regard to case, as Unity does.
        static string ResolveDirectory(string dir, IEnumerable<string> parts)
        {
            foreach (string part in parts)
            {
                if (!Directory.Exists(dir))
                {
                    return null;
                }
                string exact = Path.Combine(dir, part);
                dir = Directory.Exists(exact) ? exact
                    : Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (dir == null)
                {
                    return null;
                }
            }
            return Directory.Exists(dir) ? dir : null;
        }

        static IEnumerable<string> FindFiles(string root, string path)
        {
            string[] parts = Split(path);
            if (parts.Length == 0)
            {
                return new string[0];
            }
            string dir = ResolveDirectory(root, parts.Take(parts.Length - 1));
            if (dir == null)
            {
                return new string[0];
            }
            string name = parts[parts.Length - 1];
            return Directory.GetFiles(dir)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => Path.GetFileNameWithoutExtension(f) == name ? 0 : 1).ThenBy(FileOrder).ThenBy(f => f, StringComparer.Ordinal).ToList();
        }

        static int FileOrder(string file)
        {
            return Path.GetExtension(file).Equals(".json", StringComparison.OrdinalIgnoreCase) ? 0 : 1;
        }

        // ---- loading one file ----

        static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = LoadFile(file, typeof(GameObject)) as GameObject;
                return prefab != null ? prefab.GetComponent(type) : null;
            }
            // When any Object is asked for, only files with a listed text extension become a
            // TextAsset, and a .json file is read as a prefab or ScriptableObject instead, whereas
            // in Unity every .json file under Resources loads as a TextAsset.
            if (type == typeof(TextAsset) || (type == typeof(Object) && ext != ".json" && textExtensions.Contains(ext)))
            {
                return Cached(file, typeof(TextAsset), () => new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) });
            }
            if (ext == ".json")
            {
                if (type != typeof(Object) && type != typeof(GameObject) && !typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    return null;
                }
                Object asset = Cached(file, typeof(GameObject), null) ?? Cached(file, typeof(ScriptableObject), null) ?? ReadJsonAsset(file, type);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            // Images, sounds, fonts and materials are not decoded here: the result is a blank
            // instance of the placeholder type with only its name taken from the file, unlike
            // Unity, which imports the file's pixels, samples, glyphs or material settings.
            Type placeholder = type;
            if (type.IsAbstract || type == typeof(Object) || type == typeof(Texture))
            {
                placeholder = PlaceholderType(ext);
            }
            if (placeholder == null || !type.IsAssignableFrom(placeholder) || placeholder.IsAbstract || placeholder == typeof(GameObject)
                || typeof(ScriptableObject).IsAssignableFrom(placeholder))
            {
                return null;
            }
            return Cached(file, placeholder, () =>
            {
                var blank = (Object)Activator.CreateInstance(placeholder, true);
                blank.name = Path.GetFileNameWithoutExtension(file);
                return blank;
            });
        }

        static Type PlaceholderType(string ext)
        {
            switch (ext)
            {
                case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff":
                    return typeof(AudioClip);
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": case ".gif":
                    return typeof(Texture2D);
                case ".ttf": case ".otf":
                    return typeof(Font);
                case ".mat":
                    return typeof(Material);
                default:
                    return null;
            }
        }

        // The cached asset of a file and kind (not destroyed), or a new one from make (when given), cached.
        static Object Cached(string file, Type kind, Func<Object> make)
        {
            var key = (Path.GetFullPath(file), kind);
            if (cache.TryGetValue(key, out Object asset) && asset != null)
            {
                return asset;
            }
            if (make == null)
            {
                return null;
            }
            asset = make();
            cache[key] = asset;
            return asset;
        }

        internal static void Unload(Object asset)
        {
            // This only drops the asset from the cache, so the next Load of the file builds a new
            // object and leaves the old one as it is, whereas Unity's Resources.UnloadAsset frees
            // the asset's loaded data.
            foreach (var key in cache.Where(p => ReferenceEquals(p.Value, asset)).Select(p => p.Key).ToList())
            {
                cache.Remove(key);
            }
        }

        static Object ReadJsonAsset(string file, Type type)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(File.ReadAllText(file), jsonOptions);
            }
            catch (JsonException e)
            {
                Debug.LogError("Asset " + file + ": " + e.Message);
                return null;
            }
            using (doc)
            {
                JsonElement root = doc.RootElement;
                if (root.ValueKind != JsonValueKind.Object)
                {
                    return null;
                }
                bool prefab = root.TryGetProperty("name", out _) || root.TryGetProperty("components", out _) || root.TryGetProperty("children", out _);
                if (prefab)
                {
                    return ReadPrefab(root, file);
                }
                if (root.TryGetProperty("type", out _))
                {
                    return ReadScriptableObject(root, file, type);
                }
                return null;
            }
        }

        static ScriptableObject ReadScriptableObject(JsonElement root, string file, Type requested)
        {
            string typeName = root.GetProperty("type").GetString();
            Type type = FindType(typeName, typeof(ScriptableObject));
            if (type == null)
            {
                Debug.LogError("Asset " + file + ": no ScriptableObject type " + typeName);
                return null;
            }
            var so = (ScriptableObject)New(type);
            so.name = Path.GetFileNameWithoutExtension(file);
            cache[(Path.GetFullPath(file), typeof(ScriptableObject))] = so;
            if (root.TryGetProperty("fields", out JsonElement fields))
            {
                SetFields(so, fields, new Context { file = file, asset = true });
            }
            Serialization.InitNullFields(so, 0);
            so.Enable();
            return so;
        }

        // ---- prefabs ----

        sealed class Node
        {
            internal GameObject go;
            internal JsonElement json;
            internal readonly List<KeyValuePair<Component, JsonElement>> components = new List<KeyValuePair<Component, JsonElement>>();
        }

        // All objects and components first, then the field values, so {"ref":path} finds every object of the prefab.
        static GameObject ReadPrefab(JsonElement root, string file)
        {
            // Prefabs are read from this JSON form, not from Unity's YAML prefab files, and
            // references inside them name child objects by {"ref":path} instead of by file IDs.
            var ctx = new Context { file = file, asset = true };
            var nodes = new List<Node>();
            GameObject prefab = CreateNode(root, null, nodes, ctx);
            ctx.root = prefab;
            cache[(Path.GetFullPath(file), typeof(GameObject))] = prefab;
            foreach (Node node in nodes)
            {
                foreach (var pair in node.components)
                {
                    if (pair.Value.TryGetProperty("fields", out JsonElement fields))
                    {
                        SetFields(pair.Key, fields, ctx);
                        Serialization.InitNullFields(pair.Key, 0);
                    }
                    if (pair.Value.TryGetProperty("enabled", out JsonElement enabled) && enabled.ValueKind == JsonValueKind.False)
                    {
                        pair.Key.GetType().GetProperty("enabled", BindingFlags.Public | BindingFlags.Instance)?.SetValue(pair.Key, false);
                    }
                }
            }
            foreach (Node node in nodes)
            {
                if (node.json.TryGetProperty("active", out JsonElement active) && active.ValueKind == JsonValueKind.False)
                {
                    node.go.SetActive(false);
                }
            }
            return prefab;
        }

        static readonly string[] rectOrder = { "anchorMin", "anchorMax", "pivot", "sizeDelta", "anchoredPosition" };

        static GameObject CreateNode(JsonElement json, GameObject parent, List<Node> nodes, Context ctx)
        {
            string name = parent == null ? Path.GetFileNameWithoutExtension(ctx.file)
                : json.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject";
            GameObject go = GameObject.CreateAsset(name);
            var node = new Node { go = go, json = json };
            nodes.Add(node);
            bool hasRect = json.TryGetProperty("rect", out JsonElement rect) && rect.ValueKind == JsonValueKind.Object;
            if (hasRect)
            {
                go.AddComponent(typeof(RectTransform));
            }
            Transform t = go.transform;
            if (parent != null)
            {
                t.SetParent(parent.transform, false);
            }
            Try(ctx, "position", () => { if (json.TryGetProperty("position", out JsonElement v)) t.localPosition = (Vector3)Convert(v, typeof(Vector3), ctx); });
            Try(ctx, "rotation", () => { if (json.TryGetProperty("rotation", out JsonElement v)) t.localRotation = (Quaternion)Convert(v, typeof(Quaternion), ctx); });
            Try(ctx, "scale", () => { if (json.TryGetProperty("scale", out JsonElement v)) t.localScale = (Vector3)Convert(v, typeof(Vector3), ctx); });
            if (hasRect)
            {
                foreach (string key in rectOrder)
                {
                    if (rect.TryGetProperty(key, out JsonElement v))
                    {
                        SetMember(t, key, v, ctx);
                    }
                }
                foreach (JsonProperty p in rect.EnumerateObject().Where(p => !rectOrder.Contains(p.Name)))
                {
                    SetMember(t, p.Name, p.Value, ctx);
                }
            }
            if (json.TryGetProperty("layer", out JsonElement layer))
            {
                go.layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
                if (go.layer < 0)
                {
                    Debug.LogWarning("Asset " + ctx.file + ": no layer named " + layer.GetString());
                    go.layer = 0;
                }
            }
            if (json.TryGetProperty("tag", out JsonElement tag))
            {
                go.tag = tag.GetString();
            }
            if (json.TryGetProperty("components", out JsonElement components))
            {
                var claimed = new HashSet<Component>();
                foreach (JsonElement c in components.EnumerateArray())
                {
                    string typeName = c.TryGetProperty("type", out JsonElement tn) ? tn.GetString() : null;
                    Type type = typeName == null ? null : FindType(typeName, typeof(Component));
                    if (type == null)
                    {
                        Debug.LogError("Asset " + ctx.file + ": no component type " + typeName);
                        continue;
                    }
                    // A component already there (the Transform, or one that a [RequireComponent] added) is taken once.
                    Component component = go.GetComponents(type).FirstOrDefault(x => x.GetType() == type && !claimed.Contains(x))
                        ?? go.AddComponent(type);
                    if (component == null)
                    {
                        continue;
                    }
                    claimed.Add(component);
                    node.components.Add(new KeyValuePair<Component, JsonElement>(component, c));
                }
            }
            if (json.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    CreateNode(child, go, nodes, ctx);
                }
            }
            return go;
        }

        static GameObject FindPath(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string part in Split(path))
            {
                Transform next = null;
                for (int i = 0; i < t.childCount && next == null; i++)
                {
                    if (t.GetChild(i).name == part)
                    {
                        next = t.GetChild(i);
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t.gameObject;
        }

        // ---- field values ----

        internal static void SetFields(object target, JsonElement fields, Context ctx)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                SetMember(target, p.Name, p.Value, ctx);
            }
        }

        // A serialized field by name (private and base-class ones included); for assets and Unity structs also a
        // settable property or any field, since stand-in components keep some values in properties.
        static void SetMember(object target, string name, JsonElement value, Context ctx)
        {
            Type type = target.GetType();
            Try(ctx, type.Name + "." + name, () =>
            {
                FieldInfo field = Serialization.GetSerializedFields(type).FirstOrDefault(f => f.Name == name);
                if (field != null)
                {
                    field.SetValue(target, Convert(value, field.FieldType, ctx));
                    return;
                }
                if (!ctx.asset && !type.IsValueType)
                {
                    return;
                }
                for (Type k = type; k != null && k != typeof(object); k = k.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    PropertyInfo property = k.GetProperty(name, flags);
                    if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
                    {
                        property.SetValue(target, Convert(value, property.PropertyType, ctx));
                        return;
                    }
                    FieldInfo any = k.GetField(name, flags);
                    if (any != null && !any.IsInitOnly)
                    {
                        any.SetValue(target, Convert(value, any.FieldType, ctx));
                        return;
                    }
                }
                // Unity's own name of a serialized value, such as m_PersistentCalls for persistentCalls.
                string unityName = name.StartsWith("m_") ? null : "m_" + char.ToUpperInvariant(name[0]) + name.Substring(1);
                if (ctx.asset && unityName != null && Serialization.GetSerializedFields(type).Any(f => f.Name == unityName))
                {
                    SetMember(target, unityName, value, ctx);
                    return;
                }
                if (ctx.asset)
                {
                    Debug.LogWarning("Asset " + ctx.file + ": " + type.Name + " has no field " + name);
                }
            });
        }

        static void Try(Context ctx, string what, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Debug.LogError((ctx.file != null ? "Asset " + ctx.file : "JSON") + ": cannot set " + what + ": " + e.Message);
            }
        }

        /// <summary>A JSON value as a field of the type, by the rules of the asset JSON form.</summary>
        internal static object Convert(JsonElement v, Type t, Context ctx)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return Reference(v, t, ctx);
            }
            if (t == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (t == typeof(bool))
            {
                return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString())
                    : v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                return Number(v, t);
            }
            if (t == typeof(Color) && v.ValueKind == JsonValueKind.String)
            {
                return HexColor(v.GetString());
            }
            if (t == typeof(Quaternion) && v.ValueKind == JsonValueKind.Array && v.GetArrayLength() == 3)
            {
                return Quaternion.Euler((float)Number(v[0], typeof(float)), (float)Number(v[1], typeof(float)), (float)Number(v[2], typeof(float)));
            }
            if (t == typeof(LayerMask) && v.ValueKind != JsonValueKind.Object)
            {
                return v.ValueKind == JsonValueKind.Number ? (LayerMask)v.GetInt32()
                    : v.ValueKind == JsonValueKind.String ? (LayerMask)LayerMask.GetMask(v.GetString())
                    : (LayerMask)LayerMask.GetMask(v.EnumerateArray().Select(e => e.GetString()).ToArray());
            }
            if (t.IsArray)
            {
                Type element = t.GetElementType();
                List<JsonElement> items = v.EnumerateArray().ToList();
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(Convert(items[i], element, ctx), i);
                }
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in v.EnumerateArray())
                {
                    list.Add(Convert(item, element, ctx));
                }
                return list;
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                return FromNumbers(v, t);
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object value = New(t);
                SetFields(value, v, ctx);
                Serialization.InitNullFields(value, 0);
                return value;
            }
            throw new FormatException(v.ValueKind + " is not a " + t.Name);
        }

        static object Number(JsonElement v, Type t)
        {
            if (t == typeof(char))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString()[0] : (char)v.GetInt32();
            }
            if (v.ValueKind == JsonValueKind.String)
            {
                return System.Convert.ChangeType(double.Parse(v.GetString(), CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
            {
                return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(ulong))
            {
                return v.GetUInt64();
            }
            return System.Convert.ChangeType(v.TryGetInt64(out long l) ? l : (long)Math.Round(v.GetDouble()), t, CultureInfo.InvariantCulture);
        }

        // Unity structs (vectors, Quaternion x,y,z,w, Rect x,y,w,h, Color r,g,b(,a)...) as an array: the constructor
        // taking that many numbers.
        static object FromNumbers(JsonElement v, Type t)
        {
            int count = v.GetArrayLength();
            foreach (ConstructorInfo ctor in t.GetConstructors())
            {
                ParameterInfo[] ps = ctor.GetParameters();
                if (ps.Length == count && ps.All(p => p.ParameterType.IsPrimitive && p.ParameterType != typeof(bool)))
                {
                    return ctor.Invoke(ps.Select((p, i) => Number(v[i], p.ParameterType)).ToArray());
                }
            }
            throw new FormatException("an array of " + count + " is not a " + t.Name);
        }

        static Color HexColor(string s)
        {
            string hex = s.TrimStart('#');
            if (hex.Length != 6 && hex.Length != 8)
            {
                throw new FormatException(s + " is not a colour");
            }
            float Channel(int i) => int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
            return new Color(Channel(0), Channel(1), Channel(2), hex.Length == 8 ? Channel(3) : 1f);
        }

        static object Reference(JsonElement v, Type t, Context ctx)
        {
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("ref", out JsonElement r))
            {
                if (ctx.root == null)
                {
                    throw new FormatException("{\"ref\"} is only allowed inside a prefab");
                }
                // "path:Type" or a "type" key picks that component, for fields typed Object or a base type.
                string[] parts = r.GetString().Split(':');
                string typeName = parts.Length > 1 ? parts[1] : v.TryGetProperty("type", out JsonElement tn) ? tn.GetString() : null;
                if (typeName != null)
                {
                    t = FindType(typeName, typeof(Component)) ?? throw new FormatException("no component type " + typeName);
                }
                GameObject go = FindPath(ctx.root, parts[0]);
                object found = go == null ? null : t.IsAssignableFrom(typeof(GameObject)) ? go
                    : typeof(Component).IsAssignableFrom(t) ? go.GetComponent(t) : null;
                if (found == null)
                {
                    Debug.LogWarning("Asset " + ctx.file + ": no " + t.Name + " at \"" + r.GetString() + "\"");
                }
                return found;
            }
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("asset", out JsonElement a))
            {
                Object asset = Load(a.GetString(), t);
                if (asset == null)
                {
                    Debug.LogWarning((ctx.file != null ? "Asset " + ctx.file : "JSON") + ": no " + t.Name + " asset at Resources/" + a.GetString());
                }
                return asset;
            }
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("instanceID", out _))
            {
                return null;
            }
            throw new FormatException("an Object reference is {\"ref\":path}, {\"asset\":path} or null");
        }

        internal static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // ---- types by name ----

        /// <summary>A type derived from baseType by full name or simple name, searched in all loaded assemblies
        /// (global-namespace types first on a simple name).</summary>
        internal static Type FindType(string name, Type baseType)
        {
            Type type = typeIndex == null ? null : Lookup(name, baseType);
            if (type == null && (typeIndex == null || indexedAssemblies != AppDomain.CurrentDomain.GetAssemblies().Length))
            {
                BuildTypeIndex();
                type = Lookup(name, baseType);
            }
            if (type == null)
            {
                LoadReferencedAssemblies();
                BuildTypeIndex();
                type = Lookup(name, baseType);
            }
            return type;
        }

        static Type Lookup(string name, Type baseType)
        {
            return typeIndex.TryGetValue(name, out List<Type> found)
                ? found.Where(baseType.IsAssignableFrom).OrderBy(x => x.FullName.Replace('+', '.') == name ? 0 : x.Namespace == null ? 1 : 2).FirstOrDefault()
                : null;
        }

        static void BuildTypeIndex()
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            var index = new Dictionary<string, List<Type>>();
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly asm in assemblies.Where(x => x == engine || x.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name)))
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(x => x != null).ToArray();
                }
                foreach (Type type in types.Where(x => typeof(Object).IsAssignableFrom(x) && !x.IsGenericTypeDefinition))
                {
                    foreach (string key in new[] { type.Name, type.FullName.Replace('+', '.') }.Distinct())
                    {
                        if (!index.TryGetValue(key, out List<Type> list))
                        {
                            index[key] = list = new List<Type>();
                        }
                        list.Add(type);
                    }
                }
            }
            typeIndex = index;
            indexedAssemblies = assemblies.Length;
        }

        // Assemblies that the loaded ones reference but nobody has touched yet (e.g. the game's, from a test).
        static void LoadReferencedAssemblies()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetName().Name));
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (AssemblyName reference in asm.GetReferencedAssemblies().Where(r => !loaded.Contains(r.Name)))
                {
                    loaded.Add(reference.Name);
                    try
                    {
                        Assembly.Load(reference);
                    }
                    catch (Exception)
                    {
                        // not available next to the binaries: nothing of it can be named in an asset
                    }
                }
            }
        }
    }
}
