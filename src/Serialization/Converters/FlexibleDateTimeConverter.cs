using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization.Converters;

/// <summary>
/// Mirrors <see cref="FlexibleDateTimeOffsetConverter"/> but yields a <see cref="DateTime"/>.
/// Reading delegates to that converter and returns the value as UTC.
/// </summary>
public sealed class FlexibleDateTimeConverter : JsonConverter<DateTime?>
{
    private readonly FlexibleDateTimeOffsetConverter _inner = new();

    public override DateTime? Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        var value = _inner.Read(ref reader, typeToConvert, options);
        // Converted to UTC, so a UK summer reading of 14:00 comes back as 13:00 with Kind Utc.
        return value?.UtcDateTime;
    }

    public override void Write(
        Utf8JsonWriter writer,
        DateTime? value,
        JsonSerializerOptions options)
    {
        if (!value.HasValue)
        {
            writer.WriteNullValue();
        }
        else
        {
            // The round-trip format keeps the value's Kind: a Utc value ends in Z, and an
            // Unspecified one is written with no offset.
            writer.WriteStringValue(value.Value.ToString("O", CultureInfo.InvariantCulture));
        }
    }
}
