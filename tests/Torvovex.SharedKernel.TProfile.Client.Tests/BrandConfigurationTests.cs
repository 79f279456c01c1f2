using Microsoft.Extensions.Logging.Abstractions;
using Torvovex.SharedKernel.TProfile.Client.Configuration;
using Torvovex.SharedKernel.TProfile.Client.Exceptions;

namespace Torvovex.SharedKernel.TProfile.Client.Tests;

public sealed class BrandConfigurationTests
{
    [Fact]
    public async Task ForBrand_matches_the_brand_name_case_insensitively()
    {
        var brand = new TestBrand();

        await new MembersClient(brand.Provider.ForBrand("branda"), NullLogger<MembersClient>.Instance)
            .GetMemberAsync(Guid.NewGuid());

        // Every request, sign-in included, must reach BrandA's host, so asking for "branda" in
        // lower case still finds BrandA.
        Assert.All(brand.Api.Sent, sent => Assert.Equal("brand-a.test", sent.Uri.Host));
        Assert.Equal(1, brand.Api.SignIns);
    }

    [Fact]
    public void ForBrand_with_an_unknown_brand_throws_naming_the_configured_brands()
    {
        var error = Assert.Throws<TProfileConfigurationException>(() => new TestBrand().Provider.ForBrand("BrandZ"));

        Assert.Contains("'BrandZ'", error.Message);
        Assert.Contains("BrandA, BrandB", error.Message);
    }

    [Theory]
    [InlineData(null, "must be supplied")]
    [InlineData("BrandZ", "Configured brands: BrandA, BrandB")]
    [InlineData("BrandB", "has no Base URL")]
    public void ResolveBrand_rejects_a_missing_unknown_or_baseless_brand(string? brand, string message)
    {
        // BrandB is configured with no Base, which gives the baseless case.
        var config = new TProfileClientConfig
        {
            Brands = { ["BrandA"] = new TProfileBrandConfig { Base = "https://brand-a.test/" }, ["BrandB"] = new TProfileBrandConfig() }
        };

        Assert.Contains(message, Assert.Throws<TProfileConfigurationException>(() => config.ResolveBrand(brand)).Message);
        // The same config still resolves "BRANDA", so each failure above comes from the brand
        // asked for, not from a broken config.
        Assert.Equal("https://brand-a.test/", config.ResolveBrand("BRANDA").Base);
    }
}
