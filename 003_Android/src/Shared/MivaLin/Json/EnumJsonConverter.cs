/*
 * Converts enum values, including nullable enums, to and from JSON and reads leniently. A string
 * matches a member name in any casing, and an integer must equal a defined value. Any other input
 * becomes a default member for plain enums or null for nullable ones. Writing always emits the
 * value's string form.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Shared.MivaLin.Json
{
    public class EnumJsonConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            var t = isNullableType(objectType) ? Nullable.GetUnderlyingType(objectType) : objectType;
            return t.IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            bool isNullable = isNullableType(objectType);
            var t = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;

            var names = Enum.GetNames(t);
            if (reader.TokenType == JsonToken.String)
            {
                //Client tokens are case insensitive
                var enumText = reader.Value.ToString();

                if (!String.IsNullOrEmpty(enumText))
                {
                    // Case-insensitive match: for example, the text "active" would resolve to a
                    // member named Active.
                    string match = names.Where(n => String.Equals(n, enumText, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                    if (match != null)
                    {
                        return Enum.Parse(t, match);
                    }
                }

            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                int value = Convert.ToInt32(reader.Value);

                // The number must be a defined value; an undefined number falls through to the
                // fallback below.
                if (((int[])Enum.GetValues(t)).Contains(value))
                {
                    return Enum.Parse(t, value.ToString());
                }
            }

            if (!isNullable)
            {
                // For a non-nullable enum, unmatched or unreadable input becomes the member named
                // ClientUnknown in any casing, or the first declared name when there is none.
                string tryDefault = names.Where(n => String.Equals(n, "ClientUnknown", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                if (tryDefault == null)
                {
                    tryDefault = names.First();
                }

                return Enum.Parse(t, tryDefault);
            }

            // A nullable target gets null for the same unmatched input, including a JSON null
            // token.
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes ToString(), which is the member name for a defined value, as a JSON string
            // rather than a number.
            writer.WriteValue(value.ToString());
        }

        private bool isNullableType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
