/*
 * Describes one price option of a quote, packaged or not per IsPackage, with included items,
 * passenger names, deposit and balance due dates and its QuotePriceDetail lines.
 */
using System;
using System.Collections.Generic;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

public sealed class QuotePriceOption
{
    public Guid? Id { get; set; }
    public List<string>? WhatsIncluded { get; set; }
    public string? PackageName { get; set; }
    public decimal? Price { get; set; }
    public decimal? Deposit { get; set; }
    public DateTimeOffset? DepositDueDate { get; set; }
    public string? OptionDescription { get; set; }
    public List<string>? PassengerNames { get; set; }
    public decimal? Discount { get; set; }
    /// <summary>
    /// SupplierTerms and the other object lists have no typed shape, so with System.Text.Json their
    /// elements arrive as JsonElement values.
    /// </summary>
    public List<object>? SupplierTerms { get; set; }
    public DateTimeOffset? BalanceDueDate { get; set; }
    public List<QuotePriceDetail>? PriceDetails { get; set; }
    public List<object>? LocalPriceDetails { get; set; }
    public List<object>? PaymentDetails { get; set; }
    /// <summary>
    /// The Total fields are stored values that the class does not sum from PriceDetails, so they
    /// match the lines only if the code filling the object made them match.
    /// </summary>
    public decimal? TotalTax { get; set; }
    public decimal? TotalCommission { get; set; }
    public decimal? TotalCommissionTax { get; set; }
    public decimal? TotalLocalPrice { get; set; }
    public decimal? TotalCustomerPrice { get; set; }
    public bool? IsPackage { get; set; }
}
