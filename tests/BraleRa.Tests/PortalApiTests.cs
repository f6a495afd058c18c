namespace BraleRa.Tests;

/// <summary>006's portal client against the portal server: the calls Generate BOM and Generate PO make.</summary>
[Collection("portal")]
public class PortalApiTests(PortalFixture portal)
{
    [Fact]
    public async Task Reads_job_info_strings_and_insulation_and_sends_the_quote_url()
    {
        var info = await PortalApi.RunAsync("ABC", "ABC12345");
        Assert.Equal("ABC12345", info.JobNumber);
        Assert.Equal("Acme Storage", info.CustomerName);
        Assert.Equal("100 Main St", info.DeliveryAddress.AddressLine1);
        Assert.Equal(2, Assert.Single(info.Accessories).Quantity);

        var strings = await PortalApi.RunReplacementStringsAsync("ABC", "ABC12345");
        Assert.Equal("78701", strings["_ShipToZip"]);
        Assert.Equal("4in VR", (await PortalApi.RunInsulationAsync("ABC", "ABC12345"))["Roof"]);

        var url = "file:///tmp/PO-ABC12345-Shop.xlsx#gid=0";
        Assert.Equal(url, await PortalApi.RunQuoteUrlAsync("ABC", "ABC12345", url));
        Assert.Contains(url, File.ReadAllText(Path.Combine(portal.DataFolder, "jobs", "abc12345.json")));
    }

    [Theory]
    [InlineData("ABC", "ABC99999")] // a job the portal does not know
    public async Task A_job_the_portal_does_not_answer_gives_null(string dealer, string job)
    {
        // Generate BOM asks whether to go on, Generate PO stops with "Unable to load job info from Portal."
        Assert.Null(await PortalApi.RunAsync(dealer, job));
        Assert.Null(await PortalApi.RunReplacementStringsAsync(dealer, job));
        Assert.Null(await PortalApi.RunInsulationAsync(dealer, job));
    }
}
