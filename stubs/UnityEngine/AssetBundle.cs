// Stands in for the Unity engine: AssetBundle, in the stand-in's plain format: UTF-8 JSON, asset name -> the asset's public fields.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		private JsonDocument document;

		/// <summary>
		/// Malformed JSON throws here; Unity returns null for data it cannot load.
		/// </summary>
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			return new AssetBundle { document = JsonDocument.Parse(Encoding.UTF8.GetString(binary)) };
		}

		public bool Contains(string name)
		{
			JsonElement asset;
			return document != null && document.RootElement.TryGetProperty(name, out asset);
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return (T)LoadAsset(name, typeof(T));
		}

		/// <summary>
		/// Each call builds a fresh object from the JSON fields; Unity returns the same loaded
		/// asset on repeated calls.
		/// </summary>
		public Object LoadAsset(string name, Type type)
		{
			JsonElement asset;
			if (document == null || !document.RootElement.TryGetProperty(name, out asset))
			{
				return null;
			}
			Object result = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
			Fill(result, asset);
			result.name = name;
			return result;
		}

		/// <summary>
		/// The argument is ignored and loaded objects are left as they are; Unity with true
		/// destroys them.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			document = null;
		}

		private static void Fill(object target, JsonElement json)
		{
			if (json.ValueKind != JsonValueKind.Object)
			{
				return;
			}
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				JsonElement value;
				if (json.TryGetProperty(f.Name, out value))
				{
					f.SetValue(target, Read(value, f.FieldType));
				}
			}
		}

		private static object Read(JsonElement json, Type type)
		{
			if (json.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(string))
			{
				return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			}
			if (type == typeof(bool))
			{
				return json.ValueKind == JsonValueKind.Number ? json.GetDecimal() != 0 : json.GetBoolean();
			}
			string text = json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			if (type.IsEnum)
			{
				return json.ValueKind == JsonValueKind.Number ? Enum.ToObject(type, json.GetInt64()) : Enum.Parse(type, text);
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return Convert.ChangeType(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
			}
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), json.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray())
				{
					array.SetValue(Read(item, type.GetElementType()), i++);
				}
				return array;
			}
			object result = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type, true);
			if (result is IList && type.IsGenericType)
			{
				foreach (JsonElement item in json.EnumerateArray())
				{
					((IList)result).Add(Read(item, type.GetGenericArguments()[0]));
				}
				return result;
			}
			Fill(result, json);
			return result;
		}
	}
}
