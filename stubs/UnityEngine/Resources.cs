// Stand-in for the Unity engine (a host that is not rebuilt here): Resources.Load, reading the game's
// data files from a folder (the project's src/Resources unless the host or a test sets another). A file is
// found by its path less the extension, as Unity does; text and binary files load as TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Resources {
        static string root;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The Resources folder; by default src/Resources found upward from the working or program folder.</summary>
        public static string folder {
            get {
                if (root == null)
                    root = findDefault(Directory.GetCurrentDirectory()) ?? findDefault(AppContext.BaseDirectory);
                return root;
            }
            set {
                root = value;
                loaded.Clear();
            }
        }

        static string findDefault(string start) {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent) {
                string candidate = Path.Combine(dir.FullName, "src", "Resources");
                if (Directory.Exists(candidate))
                    return candidate;
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type) {
            if (type != typeof(TextAsset) && type != typeof(Object))
                return null;
            if (loaded.TryGetValue(path, out var cached))
                return cached;
            string file = find(path);
            if (file == null)
                return null;
            var asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            loaded[path] = asset;
            return asset;
        }

        static string find(string path) {
            if (folder == null)
                return null;
            string full = Path.Combine(folder, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            string name = Path.GetFileName(full);
            foreach (var f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta"))
                    return f;
            return null;
        }
    }
}
