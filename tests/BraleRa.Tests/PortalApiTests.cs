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

    [Fact]
    public async Task Zip_code_distances_are_read_as_numbers()
    {
        // GeneratePO asks for Seguin, Houston and the ports, and formats each .Distance.Value.
        var result = await PortalApi.RunZipCodesAsync("78701", ["78155", "77060", "02127"]);

        Assert.InRange(result["78155"].Distance.Value, 40, 60);
        Assert.InRange(result["77060"].Distance.Value, 130, 150);
        Assert.True(result["78155"].Distance < result["77060"].Distance);
        Assert.True(result["02127"].Distance > 1500);
    }

    [Theory]
    [InlineData("ABC", "ABC99999")] // a job the portal does not know
    [InlineData("ABC", "")]         // an empty job number
    [InlineData("XYZ", "ABC12345")] // another dealer's code
    public async Task A_job_the_portal_does_not_answer_gives_null(string dealer, string job)
    {
        // Generate BOM asks whether to go on, Generate PO stops with "Unable to load job info from Portal."
        Assert.Null(await PortalApi.RunAsync(dealer, job));
        Assert.Null(await PortalApi.RunReplacementStringsAsync(dealer, job));
        Assert.Null(await PortalApi.RunInsulationAsync(dealer, job));
    }
}
