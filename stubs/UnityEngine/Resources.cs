// Stands in for the Unity engine: Resources; a file under <dataPath>/Resources is a TextAsset, anything else a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset()
		{
			loaded.Clear();
		}

		internal static void Add(string path, Object asset)
		{
			loaded[typeof(Object).FullName + ":" + path] = asset;
			loaded[asset.GetType().FullName + ":" + path] = asset;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object found;
			if (loaded.TryGetValue(key, out found) && found)
			{
				return found;
			}
			found = Create(path, systemTypeInstance);
			loaded[key] = found;
			return found;
		}

		/// <summary>
		/// When no file is found, Unity's Resources.Load gives null, but this stub still builds a
		/// blank GameObject, ScriptableObject or other concrete non-component object, so a null
		/// check never detects a missing asset.
		/// </summary>
		private static Object Create(string path, Type type)
		{
			string file = FindFile(path);
			string name = Path.GetFileName(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
			{
				return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
			}
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = new GameObject(name);
				EngineHost.gameObjects.Remove(prefab);
				return prefab;
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type))
			{
				Object blank = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
				blank.name = name;
				return blank;
			}
			return null;
		}

		private static string FindFile(string path)
		{
			string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				if (!file.EndsWith(".meta") && !file.EndsWith(".cs"))
				{
					return file;
				}
			}
			return null;
		}

	}
}
