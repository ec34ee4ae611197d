// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Json
{
    using System;

    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Chooses the instance to make for a declared type from its JSON; the remaining fields are
    /// then filled from the same JSON.
    /// </summary>
    public interface IJsonCreationConverter
    {
        /// <summary>
        /// Makes the instance for the JSON object, or null.
        /// </summary>
        object Create(Type objectType, JObject jObject);

        /// <summary>
        /// The declared type this converter is for.
        /// </summary>
        Type GetItemType();
    }
}
