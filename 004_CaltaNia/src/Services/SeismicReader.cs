/*
 * Reads a plain-text seismic report made of an INPUT: block and a RESULT: block, and copies
 * labelled values into a SeismicTxtModel. Read walks the file line by line and hands each line of
 * the active block to ParseInputData or ParseResultData. Those methods fill the shared InputData
 * and ResultData objects in place. All values are kept as the text found in the file.
 */
using System;
using System.IO;
using System.Linq;
using CaltaNia.Models;

namespace CaltaNia.Services
{
    public class SeismicReader
    {
        /// <summary>
        /// Returns null only for a null path; otherwise it returns a model with both data objects
        /// attached, even if no label was found. A path that does not exist makes the StreamReader
        /// constructor throw.
        /// </summary>
        public static SeismicTxtModel? Read(string? filePath)
        {
            SeismicTxtModel model = new() ;

            SeismicTxtModel.InputData inputData = new();
            SeismicTxtModel.ResultData resultData = new();
            
            if (filePath != null)
            {
                using var reader = new StreamReader(filePath);
                string? line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Contains("INPUT:"))
                    {
                        // Consumes lines until one contains RESULT: or the file ends. The RESULT:
                        // line stays in line, so the check below can start the result block
                        // without reading past it.
                        while ((line = reader.ReadLine()) != null && !line.Contains("RESULT:"))
                        {
                            ParseInputData(line, inputData);
                        }
                    }
                    // The null check covers the input loop stopping at end of file. This also runs
                    // when RESULT: comes with no INPUT: before it, and it reads to the end of the
                    // file.
                    if (line != null && line.Contains("RESULT:"))
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            ParseResultData(line, resultData);
                        }
                    }
                }

                model.InputDataModel = inputData;
                model.ResultDataModel = resultData;

                return model;
            }
            return null;
            
        }
        /// <summary>
        /// Splits on spaces only, so tabs stay inside tokens, and ignores lines with fewer than two
        /// tokens. The first label found by substring wins, and its value is the last token, e.g.
        /// "Site Class   D" gives "D".
        /// </summary>
        static void ParseInputData(string line, SeismicTxtModel.InputData inputData)
        {
            var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 1)
            {
                if (line.Contains("Occupancy Category"))
                {
                    // Treats the label as exactly the first two tokens: "Occupancy Category  II"
                    // yields "II", and multi-word values are rejoined with single spaces.
                    inputData.OccupancyCategory = string.Join(" ", parts.Skip(2)).Trim(); // Skip "Occupancy Category"
                }
                else if (line.Contains("Mapped Response (Short), Ss"))
                {
                    inputData.MappedResponseShort = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Mapped Response (1 sec.), S1"))
                {
                    inputData.MappedResponseOneSec = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Site Class"))
                {
                    inputData.SiteClass = parts[parts.Length - 1].Trim();
                }
            }
        }

        /// <summary>
        /// Labels are literal substrings, so their inner spacing, such as the double spaces in the
        /// Sms and Sds labels, must match the file exactly or the field stays unset.
        /// </summary>
        static void ParseResultData(string line, SeismicTxtModel.ResultData resultData)
        {
            var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 1)
            {
                if (line.Contains("Seismic Design Category, SDC"))
                {
                    // Drops the four tokens "Seismic", "Design", "Category," and "SDC": "Seismic
                    // Design Category, SDC  D" gives "D".
                    resultData.SeismicDesignCategory = string.Join(" ", parts.Skip(4)).Trim(); // Skip up to "SDC"
                }
                else if (line.Contains("Site Coeff (Short), Fa"))
                {
                    resultData.SiteCoeffShort = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Site Coeff (1 sec.), Fv"))
                {
                    resultData.SiteCoeffOneSec = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Max. Design Response  (Short),  Sms"))
                {
                    resultData.MaxDesignResponseShort = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Max. Design Response (1 sec.),  Sm1"))
                {
                    resultData.MaxDesignResponseOneSec = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Design Response  (Short), Sds"))
                {
                    resultData.DesignResponseShort = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Design Response (1 sec.), Sd1"))
                {
                    resultData.DesignResponseOneSec = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Approx. Period (Moment), Ta"))
                {
                    resultData.ApproxPeriodMoment = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Approx. Period (Brace), Ta"))
                {
                    resultData.ApproxPeriodBrace = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Rigid Frame Deflection Limit (Seis)"))
                {
                    resultData.RigidFrameDeflectionLimitSeis = parts[parts.Length - 1].Trim();
                }
                else if (line.Contains("Wind Bent Deflection Limit (Seis)"))
                {
                    resultData.WindBentDeflectionLimitSeis = parts[parts.Length - 1].Trim();
                }
            }
        }
    }
}
