using System.Globalization;
using BraleRa.Wpf.Converters;

namespace BraleRa.Wpf.Tests.BomEditor;

public class ConverterTests
{
    private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    [Theory]
    [InlineData(3200.4, "10'6\"")]
    [InlineData(3213.1, "10'6-8\"")]
    [InlineData(3.175, "0'0-2\"")]
    [InlineData(304.7, "1'0\"")]
    [InlineData(0.0, "0'0\"")]
    [InlineData(null, null)]
    public void Millimetres_show_as_feet_inches_and_sixteenths(double? mm, string? text)
    {
        Assert.Equal(text, new MmToFtInConverter().Convert(mm, null!));
    }

    [Theory]
    [InlineData("10'6\"", 3200.4)]
    [InlineData(" 10'6-8\" ", 3213.1)]
    [InlineData("12", 304.8)]
    [InlineData("10 ft 6 in", null)]
    [InlineData("", null)]
    [InlineData(null, null)]
    public void Feet_inch_text_reads_back_as_millimetres_and_unreadable_text_as_null(string? text, double? mm)
    {
        var result = (double?)new MmToFtInConverter().ConvertBack(text!, typeof(double), null!, Invariant);
        Assert.Equal(mm.HasValue, result.HasValue);
        if (mm.HasValue)
            Assert.Equal(mm.Value, result!.Value, 6);
    }

    [Theory]
    [InlineData(10.0, "22")]
    [InlineData(1.234, "2.71")]
    [InlineData(null, null)]
    public void Kilograms_show_as_pounds_with_at_most_two_decimals(double? kg, string? pounds)
    {
        Assert.Equal(pounds, new KgToLbConverter().Convert(kg, null!));
    }

    [Theory]
    [InlineData("22", 10.0)]
    [InlineData("1.1", 0.5)]
    [InlineData("heavy", null)]
    [InlineData(null, null)]
    public void Pound_text_reads_back_as_kilograms_and_unreadable_text_as_null(string? pounds, double? kg)
    {
        var result = (double?)new KgToLbConverter().ConvertBack(pounds!, typeof(double), null!, Invariant);
        Assert.Equal(kg.HasValue, result.HasValue);
        if (kg.HasValue)
            Assert.Equal(kg.Value, result!.Value, 6);
    }
}
