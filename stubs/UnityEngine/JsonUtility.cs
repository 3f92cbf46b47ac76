// Stand-in for the Unity engine's JsonUtility, written for this project (not Unity's code): it
// hands on to System.Text.Json for the public fields of serializable classes.
using System;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		// A class with no parameterless constructor, like FoodItem, is created uninitialized and then filled.
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver
			{
				Modifiers =
				{
					info =>
					{
						if (info.Kind == JsonTypeInfoKind.Object && info.Type.GetConstructor(Type.EmptyTypes) == null)
						{
							info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(info.Type);
						}
					}
				}
			}
		};

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		/// <summary>Malformed text throws ArgumentException.</summary>
		public static T FromJson<T>(string json)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}
	}
}
