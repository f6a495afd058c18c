/*
 * Tests how FileParserResolver maps file names to parser types, and how UnitConverter and
 * UnitConversion handle distance text and weights. The resolver ignores case and directories, and
 * gives no parser for unknown or empty names. Converters take a source-metric flag and an
 * output-metric flag.
 */
using CaltaNia.Library;
using CaltaNia.Resolver;
using CaltaNia.Services;
using CaltaNia.Services.Assemblies;
using CaltaNia.Services.Ship;
using CaltaNia.Services.Siz;

namespace CaltaNia.Tests;

public class ResolverAndUnitsTests
{
    [Theory]
    [InlineData("DESCTRL.IN", typeof(DesCtrlReader))]
    [InlineData("/jobs/J1/desctrl.in", typeof(DesCtrlReader))]
    [InlineData("ship.ini", typeof(ShipIniReader))]
    [InlineData("DS_PANEL.SIZ", typeof(DsPanelReader))]
    [InlineData("ASM_FAB.INI", typeof(AssembliesReader))]
    [InlineData("notes.txt", null)]
    [InlineData("", null)]
    public void FindParserForFile(string fileName, Type? parser)
    {
        // ?.ParserType turns a missing parser into null, which the null rows expect.
        Assert.Equal(parser, new FileParserResolver().FindParserForFile(fileName)?.ParserType);
    }

    /// <summary>
    /// Traces: 1'0" is 12 in × 25.4 = 304.8, giving 305 mm; 12.5 × 25.4 = 317.5, giving 318; 1000
    /// mm / 25.4 gives 39.370 to three decimals. Metric to metric rounds to whole mm, and imperial
    /// to imperial returns the text unchanged.
    /// </summary>
    [Theory]
    [InlineData(false, true, "1'0\"", "305")]     // feet-inches to whole mm
    [InlineData(false, true, "12.5", "318")]      // plain number is decimal inches
    [InlineData(true, false, "1000", "39.370")]   // no inch mark: 007 SheetsBomWriter parses it back
    [InlineData(true, true, "1234.6", "1235")]
    [InlineData(false, false, "10'6\"", "10'6\"")]
    [InlineData(false, false, "", "")]
    public void UnitConverter_ConvertDistance(bool sourceMetric, bool outputMetric, string value, string expected)
    {
        Assert.Equal(expected, new UnitConverter(sourceMetric, outputMetric).ConvertDistance(value));
    }

    [Fact]
    public void UnitConverter_ConvertSmallDistance_ReadsImperialFootInchText()
    {
        // 0'1-8" is 1 inch plus 8/16, which is 1.50 with two decimals.
        Assert.Equal("1.50", new UnitConverter(false, false).ConvertSmallDistance("0'1-8\""));
    }

    [Theory]
    [InlineData(true, false, 10.0, 22.0)]
    [InlineData(false, true, 22.0, 10.0)]
    [InlineData(true, true, 7.0, 7.0)]
    public void UnitConverter_ConvertWeight(bool sourceMetric, bool outputMetric, double value, double expected)
    {
        // The expected values imply a factor of 2.2 each way: 10 becomes 22 and 22 becomes 10,
        // checked to 9 decimals.
        Assert.Equal(expected, new UnitConverter(sourceMetric, outputMetric).ConvertWeight(value)!.Value, 9);
    }

    [Theory]
    [InlineData("10'", 120)]
    [InlineData("6\"", 6)]
    [InlineData("10'6\"", 126)]
    [InlineData("10'6-8\"", 126.5)]   // after the dash: sixteenths
    [InlineData("12.25", 12.25)]
    public void UnitConversion_ImperialDistanceToDecimalInch(string value, double inches)
    {
        Assert.Equal(inches, UnitConversion.ImperialDistanceToDecimalInch(value));
    }

    [Fact]
    public void UnitConversion_MalformedDistanceThrows()
    {
        // Text that is neither a number nor feet-inches throws ArgumentException.
        Assert.Throws<ArgumentException>(() => UnitConversion.ImperialDistanceToDecimalInch("ten feet"));
    }
}
