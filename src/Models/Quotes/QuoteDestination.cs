/*
 * Holds the destination records carried by a quote: descriptive guide text as strings, image URL
 * lists, coordinates, and a climate list of DestinationClimate entries. Both classes are plain
 * settable property bags with no logic, so every field is nullable and a value missing from the
 * payload simply stays null. Nested shapes the payload leaves untyped, such as ParentDestinations,
 * Videos and FeaturedDestinations, are held as object.
 */
using System.Text.Json.Serialization;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

/// <summary>
/// Destination attached to a quote, with its guide content and monthly climate data.
/// </summary>
public sealed class QuoteDestination
{
    public Guid? Id { get; set; }
    public string? ParentId { get; set; }
    public string? FolderId { get; set; }
    public string? Name { get; set; }
    public string? Aliases { get; set; }
    public string? FriendlyName { get; set; }
    public string? UrlName { get; set; }
    public string? PageTitle { get; set; }
    public string? MetaDescription { get; set; }
    public string? CountryCode { get; set; }
    public string? DestinationCode { get; set; }
    public string? Overview { get; set; }
    public int? Type { get; set; }
    public string? GettingAround { get; set; }
    public string? Nightlife { get; set; }
    public string? ShoppingDetails { get; set; }
    /// <summary>
    /// Longitude and Latitude are separate nullable doubles, so one can be set without the other,
    /// and nothing here checks their ranges.
    /// </summary>
    public double? Longitude { get; set; }
    public double? Latitude { get; set; }
    public string? TimeZoneId { get; set; }
    public string? ClimateDetails { get; set; }
    public List<string>? BannerImages { get; set; }
    public List<string>? FullWidthImages { get; set; }
    public List<string>? GalleryImages { get; set; }
    public List<string>? NarrowImages { get; set; }
    public bool? IsLeaf { get; set; }
    /// <summary>
    /// The list is neither keyed by Month nor sorted, so repeated or missing months pass through
    /// exactly as received.
    /// </summary>
    public List<DestinationClimate>? Climate { get; set; }
    public int? TemperatureUnit { get; set; }
    public bool? Featured { get; set; }
    public List<object>? ParentDestinations { get; set; }
    public string? Country { get; set; }
    public object? FeaturedDestinations { get; set; }
    public string? Location { get; set; }
    public string? TransferTerminals { get; set; }
    public string? TransferCity { get; set; }
    public string? CarRental { get; set; }
    public string? Taxi { get; set; }
    public string? AirportFacilities { get; set; }
    public string? CarParking { get; set; }
    public string? AirportHotels { get; set; }
    public string? AdvisoryNotes { get; set; }
    public string? WarningMessage { get; set; }
    public List<object>? Videos { get; set; }
    public string? BestTimeToVisit { get; set; }
    public string? Attractions { get; set; }
    public string? Facts { get; set; }
    public string? FoodAndDrink { get; set; }
    public string? WhatToPack { get; set; }
    public string? Safety { get; set; }
    public string? Events { get; set; }
    public string? Families { get; set; }
}

public sealed class DestinationClimate
{
    /// <summary>
    /// Month is a plain nullable int with no range enforced, so any value the payload sends is
    /// kept.
    /// </summary>
    public int? Month { get; set; }
    /// <summary>
    /// Celsius and Fahrenheit figures are separate properties filled independently; nothing here
    /// converts one to the other or checks that they agree.
    /// </summary>
    public double? MinimumTemperatureCelsius { get; set; }
    public double? MaximumTemperatureCelsius { get; set; }
    public double? AverageTemperatureCelsius { get; set; }
    public double? AverageRainfall { get; set; }
    public double? MinimumTemperatureFahrenheit { get; set; }
    public double? MaximumTemperatureFahrenheit { get; set; }
    public double? AverageTemperatureFahrenheit { get; set; }
    public bool? GoodWeather { get; set; }
}
