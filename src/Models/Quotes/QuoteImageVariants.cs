/*
 * Groups three string variants of a single image, labelled Small, Medium and Large.
 */
namespace Torvovex.SharedKernel.TProfile.Client.Models.Quotes;

public sealed class QuoteImageVariants
{
    public string Small { get; set; }
    public string Medium { get; set; }
    public string Large { get; set; }
}
