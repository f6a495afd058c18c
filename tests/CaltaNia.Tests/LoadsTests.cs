/*
 * Tests the load readers against small files written into a fresh temporary job folder per test,
 * so no test sees another's files. Snow and seismic text files are read from labelled lines under
 * INPUT: and RESULT: into typed models, with some values kept as text and others parsed to
 * numbers. Wind and DesLoad INI files come back as raw section-to-key maps. WindInReader and
 * SeismicInReader build typed models whose named sections land in dictionaries. Missing files give
 * null, an empty map or an exception depending on the reader, and the tests pin each behaviour.
 */
using CaltaNia.Services;

namespace CaltaNia.Tests;

public class LoadsTests
{
    [Fact]
    public void SnowAndSeismicTxt_InputsAndResults()
    {
        var folder = JobFolder.Create(
            ("snow.txt", JobFolder.Lines("SNOW", "INPUT:", "  Ground Snow, Pg            25.0", "  Terrain Category            C",
                "  Snow Importance, Is         1.10", "RESULT:", "  Flat Snow, Pf=0.7*Ce*Ct*Is*Pg   (psf)   19.25",
                "  Rain on Snow surcharge   (psf)   5.0")),
            ("seismic.txt", JobFolder.Lines("INPUT:", "  Occupancy Category  II", "  Site Class        D", "RESULT:",
                "  Seismic Design Category, SDC  C", "  Design Response  (Short), Sds   0.35")));

        var snow = SnowReader.Read(Path.Combine(folder, "snow.txt"))!;
        var seismic = SeismicReader.Read(Path.Combine(folder, "seismic.txt"))!;

        // GroundSnow stays the text "25.0", while SnowImportance is parsed, so "1.10" compares
        // equal to 1.1.
        Assert.Equal(("25.0", "C", 1.1), (snow.InputDataModel.GroundSnow, snow.InputDataModel.TerrainCategory, snow.InputDataModel.SnowImportance));
        // FlatSnow is the text after a label that itself contains a formula and units, so the
        // value is taken from the end of the line.
        Assert.Equal(("19.25", 5.0), (snow.ShowResultModel.FlatSnow, snow.ShowResultModel.RainOnSnowSurcharge));
        Assert.Equal(("II", "D"), (seismic.InputDataModel.OccupancyCategory, seismic.InputDataModel.SiteClass));
        Assert.Equal(("C", "0.35"), (seismic.ResultDataModel.SeismicDesignCategory, seismic.ResultDataModel.DesignResponseShort));
    }

    [Fact]
    public void WindAndDesLoad_RawSectionMaps()
    {
        // Plain INI layout: [SECTION] headers followed by key=value lines.
        var folder = JobFolder.Create(("wind.in", "[VALUE]\nV=115\nKd=0.85\n"), ("DESLOAD.ini", "[LOADS]\nDead=2.5\n[SNOW]\nPg=25\n"));

        var wind = WindReader.Read(Path.Combine(folder, "wind.in"))!;
        var desLoad = DesLoadReader.Read(Path.Combine(folder, "DESLOAD.ini"))!;

        // Indexing goes section first, then key, and values stay strings.
        Assert.Equal("115", wind["VALUE"]["V"]);
        Assert.Equal("25", desLoad["SNOW"]["Pg"]);
    }

    [Theory]
    [InlineData("loads.ini", true)]   // name must contain "wind" / "desload"
    [InlineData("wind.in", false)]    // named right but missing: empty map
    public void WindAndDesLoad_NameRuleAndMissingFile(string name, bool isNull)
    {
        // An empty folder, so no file exists in either case.
        var folder = JobFolder.Create();
        var wind = WindReader.Read(Path.Combine(folder, name));
        // Replace leaves "loads.ini" as it is and turns "wind.in" into "desload.in", so each
        // reader gets a name that either fails or passes its own name check.
        var desLoad = DesLoadReader.Read(Path.Combine(folder, name.Replace("wind", "desload")));

        Assert.Equal(isNull, wind is null);
        Assert.Equal(isNull, desLoad is null);
        // A matching name with no file gives an empty map rather than null.
        if (!isNull) Assert.Empty(wind!);
        if (!isNull) Assert.Empty(desLoad!);
    }

    [Fact]
    public void WindInAndSeismicIn_TypedModels()
    {
        // The "; wind" line comes before the first section. "Note=a=b" has a second '=' inside its
        // value.
        var folder = JobFolder.Create(
            ("Wind.In", JobFolder.Lines("; wind", "[DESIGN]", "NAME=IBC", "YEAR=2018", "[VALUE]", "V=115", "Exposure=C", "Kd=0.85",
                "[COMPDES:PURLIN]", "Press=20.5", "Suct=-25.1", "[EWDES-1:COLUMN]", "Basic=18", "Edge_Suct=-30",
                "[RFDES-1:WIND_1]", "Surf2=10", "End=4", "CpCg1=0.4", "MinLatWind=Y", "[LABEL]", "Note=a=b")),
            ("SEISMIC.IN", JobFolder.Lines("[DESIGN]", "Descript=ASCE 7", "Complex=1", "Snow%=20", "[VALUE]", "Quake1=0.12",
                "[BRACE_X]", "Class=B", "Cd=3.25", "[FRAME_Y]", "Period=0.4", "[P_DELTA]", "Coeff=1.1")));

        var wind = new WindInReader().ReadWindIn(Path.Combine(folder, "Wind.In"));
        var seismic = new SeismicInReader().ReadSeismicIn(Path.Combine(folder, "SEISMIC.IN"));

        Assert.Equal(("IBC", 2018, 115.0, "C"), (wind.Design.Name, wind.Design.Year, wind.MainValues.BasicWindSpeed, wind.MainValues.ExposureCategory));
        // COMPDES sections are keyed by the text after the colon, so "[COMPDES:PURLIN]" becomes
        // "PURLIN".
        Assert.Equal((20.5, -25.1), (wind.ComponentDesign["PURLIN"].DesignPressure, wind.ComponentDesign["PURLIN"].DesignSuction));
        // EWDES sections keep the whole header as their key, and Edge_Suct maps to EdgeSuction.
        Assert.Equal(-30, wind.EndWallDesign["EWDES-1:COLUMN"].EdgeSuction);
        var roof = wind.RoofDesign["RFDES-1:WIND_1"];
        // One RFDES section feeds several collections: Surf2 and End go to SurfacePressures, CpCg1
        // to PressureCoefficients, and MinLatWind=Y becomes true.
        Assert.Equal((10.0, 4.0, 0.4, true), (roof.SurfacePressures["Surf2"], roof.SurfacePressures["End"], roof.PressureCoefficients["CpCg1"], roof.MinimumLateralWind));
        // Only the first '=' splits key from value.
        Assert.Equal("a=b", wind.Labels["Note"]);

        // The key "Snow%" maps to SnowPercent as 20.0, and Complex is read as an integer.
        Assert.Equal(("ASCE 7", 1, 20.0, 0.12), (seismic.Design.Description, seismic.Design.Complex, seismic.Design.SnowPercent, seismic.MainValues.Quake1));
        // The three sections go to three different collections, each keyed by the full section
        // name.
        Assert.Equal(("B", 3.25), (seismic.BracedFrameSystems["BRACE_X"].Class, seismic.BracedFrameSystems["BRACE_X"].Cd));
        Assert.Equal(0.4, seismic.MomentFrameSystems["FRAME_Y"].Period);
        Assert.Equal(1.1, seismic.SpecialSystems["P_DELTA"].Coeff);
    }

    [Fact]
    public void WindInAndSeismicIn_MissingFileThrowsInvalidOperation()
    {
        var folder = JobFolder.Create();
        // Unlike WindReader and DesLoadReader, a missing file here throws
        // InvalidOperationException instead of giving null or an empty map.
        Assert.Throws<InvalidOperationException>(() => new WindInReader().ReadWindIn(Path.Combine(folder, "Wind.In")));
        Assert.Throws<InvalidOperationException>(() => new SeismicInReader().ReadSeismicIn(Path.Combine(folder, "SEISMIC.IN")));
    }
}
