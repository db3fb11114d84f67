/*
 * Holds the RaSetup download list and the Newtonsoft settings used to read and write model JSON.
 * Converter.Settings bundles ModelTypeConverter with an ISO date converter. ModelTypeConverter
 * maps the ModelType enum to and from four exact names and throws on anything else.
 */
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.Ki;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Evdanor.Models.Models.Ki
{
    public class RaSetup
    {
        [JsonProperty("RaDependencies")]
        public IEnumerable<KiDownloadFile<RaService>> RaDependencies { get; set; }
    }


    #region Serialize/Deserialize

    internal static class Converter
    {
        /// <summary>
        /// Ignore stops $-prefixed metadata keys from being handled specially. None keeps the
        /// reader from turning date-like strings into dates on its own. AssumeUniversal reads dates
        /// that carry no zone as UTC.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
                { ModelTypeConverter.Singleton, new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal } },
        };
    }

    internal class ModelTypeConverter : JsonConverter
    {
        public override bool CanConvert(Type t) => t == typeof(ModelType) || t == typeof(ModelType?);

        /// <summary>
        /// A JSON null gives null for ModelType?. Any other token is read as a string and matched
        /// case-sensitively, so "image" or 1 throws.
        /// </summary>
        public override object? ReadJson(JsonReader reader, Type t, object? existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var value = serializer.Deserialize<string>(reader);

            switch (value)
            {
                case "Image":
                    return ModelType.Image;
                case "Text":
                    return ModelType.Text;
                case "FusionImage":
                    return ModelType.FusionImage;
                case "FusionText":
                    return ModelType.FusionText;
            }

            throw new Exception("Cannot unmarshal type ModelType");
        }

        /// <summary>
        /// Writes the member name as a string; a value outside the four named members throws.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object? untypedValue, JsonSerializer serializer)
        {
            if (untypedValue == null)
            {
                serializer.Serialize(writer, null);
                return;
            }

            var value = (ModelType)untypedValue;
            switch (value)
            {
                case ModelType.Image:
                    serializer.Serialize(writer, "Image");
                    return;
                case ModelType.Text:
                    serializer.Serialize(writer, "Text");
                    return;
                case ModelType.FusionImage:
                    serializer.Serialize(writer, "FusionImage");
                    return;
                case ModelType.FusionText:
                    serializer.Serialize(writer, "FusionText");
                    return;
            }

            throw new Exception("Cannot marshal type ModelType");
        }

        /// <summary>
        /// Shared instance referenced by Converter.Settings; the converter keeps no state, so one
        /// instance serves every call.
        /// </summary>
        public static readonly ModelTypeConverter Singleton = new();
    }

    #endregion
}
