/*
 * Describes one priced line within a QuotePriceOption, with supplier and customer amounts, tax,
 * discount and commission held as separate nullable decimals. No amount is derived from another
 * here, so CustomerPrice is not reduced by CustomerDiscount and commission is not computed from
 * any price. QuotePriceTypeId and SupplierId sit beside the display strings QuotePriceType and
 * Supplier.
 */
using System;
using System.Collections.Generic;

namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

public sealed class QuotePriceDetail
{
    public int? QuotePriceTypeId { get; set; }
    public Guid? SupplierId { get; set; }
    public decimal? SupplierPrice { get; set; }
    public decimal? CustomerPrice { get; set; }
    public decimal? CustomerPriceTax { get; set; }
    public decimal? CustomerDiscount { get; set; }
    public bool? ShowDiscount { get; set; }
    public bool? ShowDiscountReason { get; set; }
    public decimal? Commission { get; set; }
    public decimal? CommissionTax { get; set; }
    public string? MoreInfo { get; set; }
    public string? DiscountReason { get; set; }
    public string? QuotePriceType { get; set; }
    public string? Supplier { get; set; }
    public int? Adults { get; set; }
    public int? Children { get; set; }
    public int? Infants { get; set; }
    public Guid? MandatoryExtraId { get; set; }
    public List<object>? QuoteLegs { get; set; }
    public bool? CustomerVisible { get; set; }
}
