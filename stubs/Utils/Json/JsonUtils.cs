// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Json
{
    using System.IO;
    using System.Linq;

    using Newtonsoft.Json;

    /// <summary>
    /// Reads and writes JSON files.
    /// </summary>
    public static class JsonUtils
    {
        /// <summary>
        /// Reads a value from a JSON file; each creation converter makes the instances of its type.
        /// </summary>
        public static T FromJsonFile<T>(string path, params IJsonCreationConverter[] converters)
        {
            var settings = new JsonSerializerSettings
            {
                Converters = converters.Select(converter => (JsonConverter)new CreationJsonConverter(converter)).ToList()
            };
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), settings);
        }

        /// <summary>
        /// Writes a value to a JSON file with the given settings (null: the defaults), indented or not.
        /// </summary>
        public static void ToJsonFile<T>(this T value, string path, JsonSerializerSettings settings, bool indented)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None, settings));
        }
    }
}
