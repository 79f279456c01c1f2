/*
 * Supplies the single shared JsonSerializerOptions instance that every TProfile client uses for
 * request and response bodies, plus a factory for separate copies.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization;

/// <summary>
/// JSON options used for all TProfile request and response bodies.
/// TProfile endpoints return camelCase property names.
/// </summary>
public static class TProfileJson
{
    /// <summary>
    /// Created once and reused by every client. Callers wanting different settings can get an
    /// independent instance from CreateOptions.
    /// </summary>
    public static JsonSerializerOptions Options { get; } = CreateOptions();

    /// <summary>
    /// Reading matches property names in any case, accepts numbers sent as quoted strings and skips
    /// JSON comments; writing omits null properties.
    /// </summary>
    public static JsonSerializerOptions CreateOptions() => new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        ReadCommentHandling = JsonCommentHandling.Skip,
        Converters =
        {
            new Converters.FlexibleDateTimeOffsetConverter(),
            new Converters.FlexibleDateTimeConverter(),
            new Converters.LenientInt32Converter(),
            new Converters.LenientNullableInt32Converter()
        }
    };
}
