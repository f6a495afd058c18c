/*
 * Reads a plain-text snow load report with INPUT: and RESULT: blocks into a SnowTxtModel, using
 * the same line loop as the seismic report reader. Each line is tried against every pattern of its
 * block, so fields are filled by label text rather than by position, and a line that matches
 * nothing changes nothing. Most values stay as captured text; three are converted to double with
 * the invariant culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using CaltaNia.Models;


namespace CaltaNia.Services
{
    public class SnowReader
    {
        /// <summary>
        /// Returns null for a null path; otherwise it returns a model whose fields may be partly
        /// unset. Lines before the first marker are skipped, and everything after RESULT: goes to
        /// ParseResult up to end of file.
        /// </summary>
        public static SnowTxtModel? Read(string? filePath)
        {
            SnowTxtModel model = new();
            SnowTxtModel.InputData inputData = new();
            SnowTxtModel.Result result = new();

            if (filePath != null)
            {
                using var reader = new StreamReader(filePath);
                string? line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Contains("INPUT:"))
                    {
                        while ((line = reader.ReadLine()) != null && !line.Contains("RESULT:"))
                        {
                            ParseInputData(line, inputData);
                        }
                    }
                    if (line != null && line.Contains("RESULT:"))
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            ParseResult(line, result);
                        }
                    }
                }
                model.InputDataModel = inputData;
                model.ShowResultModel = result;

                return model;
            }
            return null;
        }

        /// <summary>
        /// Patterns are not anchored, so a label may sit anywhere in the line, and numbers need a
        /// dot as the decimal separator: "Ground Snow, Pg   25" captures "25".
        /// </summary>
        static void ParseInputData(string line, SnowTxtModel.InputData inputData)
        {
            // GroundSnow
            var match = Regex.Match(line, @"Ground Snow, Pg\s+(\d+\.?\d*)");
            if (match.Success) inputData.GroundSnow = match.Groups[1].Value;

            // TerrainCategory
            match = Regex.Match(line, @"Terrain Category\s+(\w)");
            // (\w) captures a single word character, so "Terrain Category  C" stores "C".
            if (match.Success) inputData.TerrainCategory = match.Groups[1].Value;

            // RoofExposure
            match = Regex.Match(line, @"Roof Exposure\s+(\d+ - .+)");
            // The capture runs to the end of the line, so "Roof Exposure  2 - text" stores "2 -
            // text", including any trailing spaces.
            if (match.Success) inputData.RoofExposure = match.Groups[1].Value;

            // ThermalCoefficient
            match = Regex.Match(line, @"Thermal Coefficient, Ct\s+(\d+\.?\d*)");
            if (match.Success) inputData.ThermalCoefficient = match.Groups[1].Value;

            // SlipperyRoof
            match = Regex.Match(line, @"Slippery Roof \(No Obstruction\)\s+(Yes|No)");
            if (match.Success) inputData.SlipperyRoof = match.Groups[1].Value;

            // SnowImportance
            match = Regex.Match(line, @"Snow Importance, Is\s+(\d+\.?\d*)");
            // The pattern lets through only digits with an optional dot, which the invariant
            // culture reads, e.g. "1.10" becomes 1.1.
            if (match.Success) inputData.SnowImportance = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
        }
        
        static void ParseResult(string line, SnowTxtModel.Result result)
        {
            // Snow Exposure
            var match = Regex.Match(line, @"Snow Exposure, Ce\s+(\d+\.?\d*)");
            if (match.Success) result.SnowExposure = match.Groups[1].Value;

            // Flat Snow
            match = Regex.Match(line, @"Flat Snow, Pf=0.7\*Ce\*Ct\*Is\*Pg\s+\(psf\)\s+(\d+\.?\d*)");
            if (match.Success) result.FlatSnow = match.Groups[1].Value;

            // Sloped Factor
            match = Regex.Match(line, @"Sloped Factor, Cs\s+(\d+\.?\d*)");
            if (match.Success) result.SlopedFactor = match.Groups[1].Value;

            // Sloped Snow
            match = Regex.Match(line, @"Sloped Snow, Ps = Cs \* Pf\s+\(psf\)\s+(\d+\.?\d*)");
            if (match.Success) result.SlopedSnow = match.Groups[1].Value;

            // Roof Slope
            match = Regex.Match(line, @"Roof Slope, RS\s+\(deg\)\s+([\d\.\/\s]+)");
            // The capture takes digits, dots, slashes and whitespace greedily, so "1/12  4.76" is
            // stored whole, trailing spaces included.
            if (match.Success) result.RoofSlope = match.Groups[1].Value;

            // Minimum Snow (Low Slope)
            match = Regex.Match(line, @"Min. Snow \(Low Slope\), Pmin\s+\(psf\)\s+(\d+\.?\d*)");
            if (match.Success) result.MinimumSnow = match.Groups[1].Value;

            // Local Region Snow
            match = Regex.Match(line, @"Min. Snow \(Local\), Plocal\s+\(psf\)\s+(\d+\.?\d*)");
            if (match.Success) result.LocalRegionSnow = match.Groups[1].Value;

            // Rain on Snow Surcharge
            match = Regex.Match(line, @"Rain on Snow surcharge\s+\(psf\)\s+(\d+\.?\d*)");
            // Like SnowImportance, both rain values become doubles, while the other result fields
            // keep the captured text.
            if (match.Success) result.RainOnSnowSurcharge = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);

            // Rain with Snow
            match = Regex.Match(line, @"Rain with Snow, R\s+\(psf\)\s+(\d+\.?\d*)");
            if (match.Success) result.RainWithSnow = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
        }
    
    }
}
