/*
 * Collects key/value pairs in insertion order and renders them as a percent-escaped query string.
 * Every typed Add overload and both AddMany methods turn values into text and route them through
 * the string Add. That string Add is the single place where null or blank values are dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Torvovex.SharedKernel.TProfile.Client.Serialization;

/// <summary>
/// Builds a query string mirroring the endpoint's ToString output, so existing TProfile request
/// models and parameter names are preserved exactly.
/// </summary>
internal sealed class QueryStringBuilder
{
    /// <summary>
    /// A list rather than a dictionary, so one key can appear several times and the insertion order
    /// is kept.
    /// </summary>
    private readonly List<KeyValuePair<string, string>> _parameters = new();

    public QueryStringBuilder Add(string key, string? value)
    {
        // Null, empty and whitespace-only values are skipped, so an unset filter leaves no "key="
        // pair behind.
        if (!string.IsNullOrWhiteSpace(value))
        {
            _parameters.Add(new KeyValuePair<string, string>(key, value));
        }

        return this;
    }

    /// <summary>
    /// Booleans are written in lowercase, and a null adds nothing.
    /// </summary>
    public QueryStringBuilder Add(string key, bool? value) => value.HasValue ? Add(key, value.Value ? "true" : "false") : this;

    /// <summary>
    /// Invariant culture keeps the text, including any negative sign, independent of the thread's
    /// culture.
    /// </summary>
    public QueryStringBuilder Add(string key, int? value) =>
        value.HasValue ? Add(key, value.Value.ToString(CultureInfo.InvariantCulture)) : this;

    public QueryStringBuilder Add(string key, long? value) =>
        value.HasValue ? Add(key, value.Value.ToString(CultureInfo.InvariantCulture)) : this;

    /// <summary>
    /// Guids use the default hyphenated 36-character form.
    /// </summary>
    public QueryStringBuilder Add(string key, Guid? value) => value.HasValue ? Add(key, value.Value.ToString()) : this;

    /// <summary>
    /// Each value becomes its own pair under the same key, and a null sequence adds nothing.
    /// </summary>
    public QueryStringBuilder AddMany(string key, IEnumerable<string?>? values)
    {
        if (values is not null)
        {
            foreach (var value in values)
            {
                Add(key, value);
            }
        }

        return this;
    }

    public QueryStringBuilder AddMany(string key, IEnumerable<long>? values)
    {
        if (values is not null)
        {
            foreach (var value in values)
            {
                Add(key, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        return this;
    }

    /// <summary>
    /// Keys and values are both escaped. Page=2 and SearchText "a b" render as
    /// "?Page=2&amp;SearchText=a%20b", while no pairs give an empty string without "?".
    /// </summary>
    public override string ToString() => _parameters.Count == 0
        ? string.Empty
        : "?" + string.Join("&", _parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
}
