using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization.Converters;

/// <summary>
/// Accepts integers written either as JSON numbers or as JSON strings, so the same DTO
/// can be deserialised from either representation.
/// </summary>
public sealed class LenientInt32Converter : JsonConverter<int>
{
    public override int Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Number)
        {
            if (reader.TryGetInt32(out var numeric))
            {
                return numeric;
            }

            // Fall back to reading as double for anything the integer parse rejected (e.g.
            // floating point numbers). This keeps the converter permissive without harming
            // the common case.
            var floatValue = reader.GetDouble();
            // Accepts whole-valued numbers such as 5.0 or 1e3 and rejects 2.5 or anything outside
            // the int range.
            if (floatValue == Math.Floor(floatValue) && floatValue is >= int.MinValue and <= int.MaxValue)
            {
                return (int)floatValue;
            }

            throw new JsonException($"Expected an integer value but got '{floatValue}'.");
        }

        if (reader.TokenType == JsonTokenType.String)
        {
            var text = reader.GetString();
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, so " -42 "
            // gives -42. An empty or non-numeric string falls through to the exception.
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed))
            {
                return parsed;
            }
        }

        // A JSON null also ends up here. LenientNullableInt32Converter handles null before
        // delegating.
        throw new JsonException($"Unexpected token '{reader.TokenType}' when parsing an int32 value.");
    }

    public override void Write(
        Utf8JsonWriter writer,
        int value,
        JsonSerializerOptions options)
    {
        // Always writes a number, so a value read from a string is written back as a number.
        writer.WriteNumberValue(value);
    }
}
