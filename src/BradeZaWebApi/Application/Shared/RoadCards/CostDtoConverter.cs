namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Reads a CostDto as the concrete cost of its type ("C"), which CostFactoryDto makes, so
    /// replies listing costs can be read without type names. Writing is left to the serializer.
    /// </summary>
    public class CostDtoConverter : JsonConverter
    {
        public override bool CanWrite { get { return false; } }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(CostDto);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var json = JObject.Load(reader);
            var cost = new CostFactoryDto().CreateCost((CostType)json.Value<int>("C"));
            serializer.Populate(json.CreateReader(), cost);
            return cost;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
