// Stand-in for UnityEngine.ScriptableObject, TextAsset and Resources (reads <app dir>/Resources: .json assets, .xml/.txt text, .png images).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public class ScriptableObject : Object { }

    public class TextAsset : Object {
        string _text;

        public TextAsset(string p_text) {
            _text = p_text;
        }

        public string text => _text;
    }

    public static class Resources {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string p_path) where T : Object => Load(p_path, typeof(T)) as T;
        public static Object Load(string p_path) => Load(p_path, typeof(Object));

        public static Object Load(string p_path, Type p_type) {
            string dir = Path.GetDirectoryName(Path.Combine(Root, p_path)), name = Path.GetFileName(p_path);
            if(!Directory.Exists(dir)) {
                return null;
            }
            foreach(string file in Directory.GetFiles(dir, name + ".*").OrderBy(f => f, StringComparer.Ordinal)) {
                Object o = FromFile(file, p_type);
                if(o != null) {
                    return o;
                }
            }
            return null;
        }

        // The assets of the folder that are of type T, in name order.
        public static T[] LoadAll<T>(string p_path) where T : Object {
            string dir = Path.Combine(Root, p_path);
            if(!Directory.Exists(dir)) {
                return new T[0];
            }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => FromFile(f, typeof(T)) as T).Where(o => o != null).ToArray();
        }

        static Object FromFile(string p_file, Type p_type) {
            string name = Path.GetFileNameWithoutExtension(p_file);
            Object o = null;
            switch(Path.GetExtension(p_file).ToLowerInvariant()) {
                case ".json":
                    // A .json file loads only as a ScriptableObject, so asking for a TextAsset
                    // gives null, unlike Unity, which imports .json files as TextAssets.
                    if(p_type != typeof(Object) && !typeof(ScriptableObject).IsAssignableFrom(p_type)) {
                        return null;
                    }
                    // A concrete ScriptableObject type that is asked for is filled from the file
                    // whatever its contents; otherwise the class is chosen by file name, unlike
                    // Unity, where each asset records its own script type.
                    Type t = typeof(ScriptableObject).IsAssignableFrom(p_type) && p_type != typeof(ScriptableObject) ? p_type : FindType(name);
                    if(t == null || !p_type.IsAssignableFrom(t)) {
                        return null;
                    }
                    o = (Object)Activator.CreateInstance(t, true);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(p_file), o);
                    break;
                case ".xml":
                case ".txt":
                    o = new TextAsset(File.ReadAllText(p_file));
                    break;
                case ".png":
                    var texture = new Texture2D(2, 2);
                    texture.LoadImage(File.ReadAllBytes(p_file));
                    texture.name = name;
                    o = p_type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : texture;
                    break;
            }
            if(o == null || !p_type.IsInstanceOfType(o)) {
                return null;
            }
            o.name = name;
            return o;
        }

        // The ScriptableObject type named like the asset file.
        static Type FindType(string p_name) {
            foreach(var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                Type[] types;
                try {
                    types = assembly.GetTypes();
                } catch(Exception) {
                    continue;
                }
                foreach(Type t in types) {
                    if(t.Name == p_name && typeof(ScriptableObject).IsAssignableFrom(t)) {
                        return t;
                    }
                }
            }
            return null;
        }
    }
}
