// Stand-in for Unity's Time, Debug, Resources and script attributes. A frame is 0.02 s of game time;
// Resources.Load reads Resources/<path>.json beside the program once, a prefab in it loading as a
// blank placeholder object.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                asset = File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file), new PrefabConverter()) : null;
                loaded[path] = asset;
            }
            return asset as T;
        }

        // A prefab is written as its name.
        class PrefabConverter : JsonConverter<GameObject>
        {
            public override GameObject ReadJson(JsonReader reader, Type objectType, GameObject existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                return new GameObject((string)reader.Value) { asset = true };
            }

            public override void WriteJson(JsonWriter writer, GameObject value, JsonSerializer serializer) => writer.WriteValue(value.name);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
