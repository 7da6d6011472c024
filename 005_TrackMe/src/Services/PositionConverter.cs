using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.GoogleMaps;

namespace TrackMe.Services
{
    /// <summary>
    /// Reads a Position through its constructor, since its properties are read-only.
    /// </summary>
    public class PositionConverter : JsonConverter<Position>
    {
        public override bool CanWrite => false;

        public override Position ReadJson(JsonReader reader, Type objectType, Position existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var position = JObject.Load(reader);
            return new Position((double)position[nameof(Position.Latitude)], (double)position[nameof(Position.Longitude)]);
        }

        public override void WriteJson(JsonWriter writer, Position value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
