/*
 * Nullable wrapper over LenientInt32Converter: a JSON null reads as null and any other token goes
 * to one shared inner converter, which has no fields.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization.Converters;

public sealed class LenientNullableInt32Converter : JsonConverter<int?>
{
    private static readonly LenientInt32Converter Inner = new();

    public override int? Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // An empty string is a String token, not Null, so it reaches the inner converter, fails
        // int.TryParse and throws a JsonException instead of becoming null.
        return reader.TokenType == JsonTokenType.Null
            ? null
            : Inner.Read(ref reader, typeToConvert, options);
    }

    public override void Write(
        Utf8JsonWriter writer,
        int? value,
        JsonSerializerOptions options)
    {
        if (!value.HasValue)
        {
            writer.WriteNullValue();
        }
        else
        {
            writer.WriteNumberValue(value.Value);
        }
    }
}
