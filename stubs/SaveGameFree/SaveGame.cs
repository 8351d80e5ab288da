// Stand-in for Save Game Free (BayatGames.SaveGameFree): one JSON file per key under
// Application.persistentDataPath/SaveGameFree.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        // Objects keep their public instance fields only, as Unity serializes them: computed
        // properties such as Vector3.normalized are left out, [NonSerialized] fields too.
        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (!(info.Properties[i].AttributeProvider is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute)))
                    info.Properties.RemoveAt(i);
        }

        static string Folder => Path.Combine(Application.persistentDataPath, "SaveGameFree");

        // The key made safe for a file name (escaped, so different keys never share a file).
        static string PathOf(string identifier)
        {
            if (string.IsNullOrEmpty(identifier)) throw new ArgumentNullException(nameof(identifier));
            return Path.Combine(Folder, Uri.EscapeDataString(identifier) + ".json");
        }

        public static void Save<T>(string identifier, T obj)
        {
            string path = PathOf(identifier);
            Directory.CreateDirectory(Folder);
            File.WriteAllText(path, JsonSerializer.Serialize(obj, options));
        }

        /// <summary>The saved value, or defaultValue when the key was never saved.</summary>
        public static T Load<T>(string identifier, T defaultValue = default)
        {
            string path = PathOf(identifier);
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), options) : defaultValue;
        }

        public static void DeleteAll()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }
    }
}
