using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization.Converters;

/// <summary>
/// Parses dd/MM/yyyy (optionally with HH:mm or HH:mm:ss) strings. Those values come
/// without an offset and are treated as UK local time, so they are anchored to
/// Europe/London rather than to the machine's local time zone.
/// </summary>
public sealed class FlexibleDateTimeOffsetConverter : JsonConverter<DateTimeOffset?>
{
    private static readonly string[] DisplayFormats =
    [
        "dd/MM/yyyy",
        "dd/MM/yyyy HH:mm",
        "dd/MM/yyyy HH:mm:ss"
    ];

    /// <summary>
    /// Resolved once, on first use of the type. If the host has no Europe/London zone,
    /// FindSystemTimeZoneById throws, and the failure surfaces as a TypeInitializationException.
    /// </summary>
    internal static TimeZoneInfo UkTimeZone { get; } = TimeZoneInfo.FindSystemTimeZoneById("Europe/London");

    public override DateTimeOffset? Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
        {
            return null;
        }

        if (reader.TokenType != JsonTokenType.String)
        {
            throw new JsonException($"Unexpected token '{reader.TokenType}' when parsing a date/time value.");
        }

        var text = reader.GetString();
        // Empty or whitespace strings read as null rather than failing.
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        // Try the UK-shaped display format first so the offset lands on Europe/London.
        if (DateTime.TryParseExact(text, DisplayFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var displayLocal))
        {
            return FromUkLocal(displayLocal);
        }

        // Fall back to anything DateTime.Parse can handle so we don't start rejecting
        // perfectly normal ISO timestamps.
        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var parsed))
        {
            // Text with no Z or offset, such as a bare ISO timestamp, is also treated as UK
            // wall-clock time.
            if (parsed.Kind == DateTimeKind.Unspecified)
            {
                return FromUkLocal(parsed);
            }

            // Reparsed so the written offset is kept as-is; a Local-kind DateTime would otherwise
            // carry the machine's zone instead.
            if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var offset))
            {
                return offset;
            }
        }

        throw new JsonException($"Unable to parse '{text}' as a date/time.");
    }

    private static DateTimeOffset FromUkLocal(DateTime wallClock)
    {
        // Forced to Unspecified because the DateTimeOffset constructor throws for a Local kind
        // whose offset doesn't match the machine zone.
        var unspecified = DateTime.SpecifyKind(wallClock, DateTimeKind.Unspecified);
        // A July reading of 10:00 becomes 10:00+01:00 and a January one 10:00+00:00. A time
        // skipped at the spring change still gets an offset rather than an error.
        return new DateTimeOffset(unspecified, UkTimeZone.GetUtcOffset(unspecified));
    }

    public override void Write(
        Utf8JsonWriter writer,
        DateTimeOffset? value,
        JsonSerializerOptions options)
    {
        if (!value.HasValue)
        {
            writer.WriteNullValue();
        }
        else
        {
            writer.WriteStringValue(value.Value.ToString("O", CultureInfo.InvariantCulture));
        }
    }
}
