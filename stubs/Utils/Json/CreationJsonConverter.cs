// Stand-in for the maker's Utils library, written from its callers in src/.
namespace Utils.Json
{
    using System;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Reads the declared type of an <see cref="IJsonCreationConverter"/>: the instance comes from
    /// its Create, and is then populated from the same JSON object.
    /// </summary>
    internal class CreationJsonConverter : JsonConverter
    {
        /// <summary>
        /// The converter that makes the instances.
        /// </summary>
        private readonly IJsonCreationConverter m_creationConverter;

        public CreationJsonConverter(IJsonCreationConverter creationConverter)
        {
            m_creationConverter = creationConverter;
        }

        /// <inheritdoc />
        public override bool CanWrite => false;

        /// <inheritdoc />
        public override bool CanConvert(Type objectType)
        {
            return objectType == m_creationConverter.GetItemType();
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jObject = JObject.Load(reader);
            var value = m_creationConverter.Create(objectType, jObject);
            if (value != null)
            {
                serializer.Populate(jObject.CreateReader(), value);
            }

            return value;
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
