/*
 * Holds a parsed bill-of-materials report: a summary with header fields, pages numbered 1 to 10,
 * and parts read from fixed-width text lines whose column layout depends on the page number.
 * NewPage must come before AddPart, because AddPart uses the page's Number to pick the BomPart
 * subclass through CreatePartForPage, has it parse the line, then adds its weight and cost into
 * the page's Descriptions, keyed by description text. AddWebPunch and AddFlangePunch append to the
 * Web and IFlg lists, which CreatePartForPage creates only for pages 2 and 3. The summary's
 * InputIsMetric decides whether web punch values are read as plain numbers or as imperial
 * distances. ExportCsv flattens every page's description totals into CSV rows that begin with
 * summary fields.
 */
using CaltaNia.Extensions;
using CaltaNia.Library;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CaltaNia.Models.Bom
{
    [Serializable]
    public class BomSummary
    {
        public IList<string> HeaderLines { get; set; }
        public string JobDirectory { get; set; }
        public IList<BomPage> Pages { get; set; }
        public string HeaderJobNumber { get; set; }
        /// <summary>
        /// Set only by ParseHeader; it keeps its default value if the header line never matches.
        /// </summary>
        public DateTime HeaderDateTime { get; set; }
        /// <summary>
        /// Read by the parts' AddWebPunch, Remarks and PunchValue, so it must be set before punch
        /// lines are added for the units to be read correctly.
        /// </summary>
        public bool InputIsMetric { get; set; }

        /// <summary>
        /// Both JobNumber and BomFullFileName derive their results from this value.
        /// </summary>
        public string FilePrefix { get; set; }
        public string JobNumber
        {
            // get job number from the file prefix if it exists, otherwise use the header job number
            get
            {
                // Example: the prefix "D1234592 r00" gives "D1234592". A null or empty prefix, or
                // one with no space, falls back to HeaderJobNumber, which stays null until
                // ParseHeader matches a line.
                if (!string.IsNullOrEmpty(FilePrefix) && FilePrefix.Contains(' '))
                {
                    return FilePrefix.Substring(0, FilePrefix.IndexOf(' '));
                }
                else
                {
                    return HeaderJobNumber;
                }
            }
        }

        /// <summary>
        /// FilePrefix stays null here, so JobNumber uses the header value and BomFullFileName
        /// returns the bare file name.
        /// </summary>
        public BomSummary(string jobDirectory)
        {
            HeaderLines = new List<string>();
            Pages = new List<BomPage>();



            JobDirectory = jobDirectory;
        }


        /// <summary>
        /// Constructor that takes both job directory and file prefix
        /// </summary>
        /// <param name="jobDirectory">The BOM file scan directory</param>
        /// <param name="filePrefix">File prefix (e.g., "D1234592 r00")</param>
        public BomSummary(string jobDirectory, string filePrefix)
            : this(jobDirectory)
        {
            FilePrefix = filePrefix;
        }

        /// <summary>
        /// Returns the BOM.OUT file name for the summary's file prefix and job directory.
        /// </summary>
        /// <param name="bomFileName">The BOM file name (e.g., "BOM.OUT").</param>
        /// <returns>The full file name with prefix if available, otherwise just the BOM file name.</returns>
        public string BomFullFileName(string bomFileName)
        {
            if (!string.IsNullOrEmpty(FilePrefix))
            {
                // Example: the prefix "D1234592 r00" with "BOM.OUT" gives "D1234592 r00 BOM.OUT".
                return string.Format("{0} {1}", FilePrefix, bomFileName);
            }
            return bomFileName;
        }

        public static string ExportCSVHeader
        {
            get
            {
                // The nine columns line up with ExportCsv: four summary fields, then five from
                // BomPage.ExportCsvDescriptions (page number, page name, description, weight,
                // cost).
                return "Filename,Job Number,Header Number,Date,Page,Page Name,Description,Weight,Cost";
            }
        }

        /// <summary>
        /// Rows are produced lazily as the result is enumerated, one per distinct description on
        /// each page. A page with no descriptions adds no rows.
        /// </summary>
        public IEnumerable<string> ExportCsv()
        {
            foreach (var page in Pages)
            {
                foreach (var line in page.ExportCsvDescriptions())
                {
                    // The summary fields are written unquoted. The "g" format gives the general
                    // short date and time pattern of the current culture.
                    yield return string.Format("{0},{1},{2},{3},{4}", this.FilePrefix, this.JobNumber, this.HeaderJobNumber, this.HeaderDateTime.ToString("g"), line);
                }
            }
        }

        /// <summary>
        /// Parse the header from the passed string
        /// </summary>
        public void ParseHeader(string line)
        {
            // Matches an optional leading space, a word token for the job number, at least two
            // spaces, a lazily matched middle field that is not used, at least two more spaces,
            // and the rest of the line as the date.
            var regex = new Regex(@"^ ?(\w*) {2,}(.*?) {2,}(.*)$");
            var m = regex.Match(line);
            if (m.Success)
            {
                HeaderJobNumber = m.Groups[1].Value;
                // Convert.ToDateTime throws a FormatException if the last field is not a date. A
                // line that does not match the pattern leaves both header fields unchanged.
                HeaderDateTime = Convert.ToDateTime(m.Groups[3].Value);
            }
        }

        /// <summary>
        /// Create a new page in the bom
        /// </summary>
        /// <param name="pageNumber">The number of the page to add</param>
        public BomPage NewPage(int pageNumber)
        {
            // Numbers outside 1 to 10 still create a page named "Unknown Page", but AddPart on
            // such a page throws, because CreatePartForPage has no part type for them.
            var page = new BomPage
            {
                Number = pageNumber,
                Name = GetPageName(pageNumber)
            };
            // Pages are appended in call order and never checked for duplicates, so the same
            // number passed twice gives two separate pages.
            Pages.Add(page);

            return page;
        }

        private string GetPageName(int pageNumber)
        {
            // This table must stay aligned with the switch in BomPart.CreatePartForPage, which
            // maps the same numbers to part types.
            switch(pageNumber)
            {
                case 1:
                    return  "Rigid Frames & Endwall Frames";
                case 2:
                    return "Door Jambs & Headers";
                case 3:
                    return   "Purlins, Girts & Eave Struts";
                case 4:
                    return  "Roof & Wall Sheeting";
                case 5:
                    return "Connection Plates";
                case 6:
                    return   "Angles";
                case 7:
                    return "Trim";
                case 8:
                    return "Diagonal Bracing & Sealant";
                case 9:
                    return "Accessories";
                case 10:
                    return "Fasteners";
                default:
                    return "Unknown Page"; // Default page description for invalid page numbers
            }
        }

        /// <summary>
        /// Checks if the output summary file exists in the file system.
        /// </summary>
        /// <returns>True if the output summary file exists, false otherwise.</returns>
        public bool FileExists()
        {
            // Looks for the prefixed "BOM.OUT" name inside JobDirectory, for example "D1234592 r00
            // BOM.OUT".
            return File.Exists(Path.Combine(JobDirectory, BomFullFileName("BOM.OUT")));
        }
    }

    [Serializable]
    public class BomPage
    {
        /// <summary>
        /// AddPart passes this number to CreatePartForPage, so it decides which column layout every
        /// line added to this page is parsed with.
        /// </summary>
        public int Number { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Recomputed on each access from Descriptions rather than Parts. The two sums agree as
        /// long as every part is added through AddPart.
        /// </summary>
        public double TotalWeight
        {
            get
            {
                return Descriptions.Values.Sum(x => x.Weight);
            }
        }

        public double TotalCost
        {
            get
            {
                return Descriptions.Values.Sum(x => x.Cost);
            }
        }

        /// <summary>
        /// Keys are the exact description text (case-sensitive). Parts keeps every parsed line,
        /// while Descriptions keeps one running total per distinct text.
        /// </summary>
        public Dictionary<string, BomDescription> Descriptions { get; set; }
        public List<BomPart> Parts { get; set; }
        /// <summary>
        /// Maps a color abbreviation to its name. Sheeting parts look up their Color here in
        /// Remarks and ColorValue.
        /// </summary>
        public Dictionary<string, string> Colors { get; set; }

        public BomPage()
        {
            Descriptions = new Dictionary<string, BomDescription>();
            Parts = new List<BomPart>();
            Colors = new Dictionary<string, string>();
        }

        public string ExportCsv()
        {
            // Embedded quotes in the name are doubled, following the CSV quoting rule. Weight and
            // cost are written with default formatting, so the decimal separator follows the
            // current culture.
            return string.Format("{0},\"{1}\",{2},{3}", Number, Name.Replace("\"", "\"\""), TotalWeight, TotalCost);
        }

        public List<string> ExportCsvDescriptions()
        {
            List<string> lines = new List<string>();

            foreach (var desc in Descriptions.Values)
            {
                // Writes one row per distinct description, in the dictionary's enumeration order.
                // Both the page name and the description are quoted, with embedded quotes doubled.
                lines.Add(string.Format("{0},\"{1}\",\"{2}\",{3},{4}", Number, Name.Replace("\"", "\"\""), desc.Description.Replace("\"", "\"\""), desc.Weight, desc.Cost));
            }
            return lines;
        }


        /// <summary>
        /// Add a part to the current page
        /// </summary>
        /// <param name="line">The value to use to create the part</param>
        public BomPart AddPart(string line)
        {
            // Throws ArgumentException for a page number outside 1 to 10, before any parsing is
            // done.
            BomPart part = BomPart.CreatePartForPage(Number, this);
            part.Parse(line);
            // False when both Mark and Description are empty, for example when the line did not
            // match the regex or its quantity column was blank. The part is then dropped and null
            // is returned, so callers must check for it.
            if (part.HasValue)
            {
                // Add the individual part to the list of parts
                Parts.Add(part);

                // Roll the description up into the group of descriptions
                var description = part.Description;
                // The first part with a given description creates the entry; later ones add to it.
                // Example: two "GIRT" parts weighing 10.5 and 4.5 leave one entry with a weight of
                // 15.
                if (!Descriptions.ContainsKey(description))
                {
                    Descriptions.Add(description, new BomDescription());
                }
                Descriptions[description].Description = description;
                Descriptions[description].Weight += part.Weight;
                Descriptions[description].Cost += part.Cost;

                return part;
            }
            return null;
        }

        public void AddColor(string abbreviation, string name)
        {
            // A later definition of the same abbreviation replaces the earlier one instead of
            // throwing.
            if (Colors.ContainsKey(abbreviation))
            {
                Colors[abbreviation] = name;
            }
            else
            {
                Colors.Add(abbreviation, name);
            }
        }
    }

    /// <summary>
    /// Running totals for one description on one page, filled only by BomPage.AddPart.
    /// </summary>
    [Serializable]
    public class BomDescription
    {
        public string Description { get; set; }
        public double Weight { get; set; }
        public double Cost { get; set; }

        public BomDescription()
        {
        }
    }

    [Serializable]
    public abstract class BomPart
    {
        public int Quantity { get; set; }
        public string Mark { get; set; }
        public string Description { get; set; }
        public string Part { get; set; }
        public string Length { get; set; }
        public double Weight { get; set; }
        public double Cost { get; set; }
        public BomPage Page { get; set; }

        /// <summary>
        /// The default returns an empty string for part types with no punch data. The jamb/header
        /// and girt types override it.
        /// </summary>
        public virtual string PunchValue(UnitConverter uc, bool mirrorWeb, BomSummary summary) { return string.Empty; }

        public virtual string ColorValue() { return string.Empty; }
        public abstract string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary);

        public abstract void Parse(string value);
        public abstract override string ToString();
        /// <summary>
        /// Only girts override this, appending their Punch. BomPage.ExportCsvDescriptions exports
        /// BomDescription.Description and does not use this property.
        /// </summary>
        public virtual string ExportDescription { get { return Description; } }

        /// <summary>
        /// Creates a new part based on the page number
        /// </summary>
        /// <param name="pageNumber">The page number that this part is from</param>
        public static BomPart CreatePartForPage(int pageNumber, BomPage page)
        {
            switch (pageNumber)
            {
                case 1:
                    return new BomPartRigid() { Page = page };
                case 2:
                    // Only pages 2 and 3 get their Web and IFlg lists here. The AddWebPunch and
                    // AddFlangePunch overrides append to these lists, so if either type is
                    // constructed any other way, both lists must be set first.
                    return new BomPartJambHeader() { Page = page, Web = new List<double>(), IFlg = new List<string>() };
                case 3:
                    return new BomPartGirt() { Page = page, Web = new List<double>(), IFlg = new List<string>() };
                case 4:
                    return new BomPartSheeting() { Page = page };
                case 5:
                    return new BomPartPlate() { Page = page };
                case 6:
                    return new BomPartAngle() { Page = page };
                case 7:
                    return new BomPartTrim() { Page = page };
                case 8:
                    return new BomPartBracing() { Page = page };
                case 9:
                    return new BomPartAccessory() { Page = page };
                case 10:
                    return new BomPartFastener() { Page = page };
                default:
                    // Every page number outside 1 to 10 ends up here.
                    throw new ArgumentException(string.Format("Page number invalid: {0}", pageNumber), "number");
            }
        }

        public bool HasValue
        {
            get
            {
                // Quantity is not checked: a part counts as having a value if either Mark or
                // Description is non-empty.
                return !string.IsNullOrEmpty(Mark) || !string.IsNullOrEmpty(Description);
            }
        }

        protected double? ConvertToNullableDouble(string value)
        {
            double result;
            // Parses with the current culture. A blank or non-numeric column gives null instead of
            // throwing.
            if (double.TryParse(value, out result))
            {
                return result;
            }
            return null;
        }

        public virtual void AddWebPunch(string line, BomSummary summary) { }
        public virtual void AddFlangePunch(string line) { }
    }

    [Serializable]
    public class BomPartRigid : BomPart
    {
        /// <summary>
        /// Every Parse override follows the same scheme: the first group is the quantity, then
        /// fixed-width columns, then one variable-width (.+) column, then fixed-width trailing
        /// columns anchored to the end of the line.
        /// </summary>
        public override void Parse(string value)
        {
            // # Part# Mark Description Space PartMark Length Weight Price

            var regex = new Regex(@"^(\W*\d+\W)(.{8})(.{13})(.+)(.{9})(.{9})(.{10})$");
            // Here (.+) is the part column, so Length, Weight and Cost are the last three groups
            // at 9, 9 and 10 characters.
            var m = regex.Match(value);
            if (m.Success && !string.IsNullOrEmpty(m.Groups[1].Value.Trim()))
            {
                Quantity = Convert.ToInt32(m.Groups[1].Value.Trim());
                Mark = m.Groups[2].Value.Trim();
                Description = m.Groups[3].Value.Trim();
                Part = m.Groups[4].Value.Trim();
                // m.Groups.Count includes group 0, so Count - 3 is the third group from the end.
                // Reading the trailing columns this way keeps them correct however many leading
                // columns a layout has.
                Length = m.Groups[m.Groups.Count - 3].Value.Trim();
                Weight = Convert.ToDouble(m.Groups[m.Groups.Count - 2].Value.Trim());
                Cost = Convert.ToDouble(m.Groups[m.Groups.Count - 1].Value.Trim());
            }
        }

        public override string ToString()
        {
            // Every shown part type passes the same widths to Pad (6, 8, 13, 25, 9, 10, 10),
            // whatever widths its Parse reads. Weight is written with one decimal and cost with
            // two.
            return Quantity.ToString().Pad(6) +
                Mark.Pad(8) +
                Description.Pad(13) +
                Part.Pad(25) +
                Length.Pad(9) +
                Weight.ToString("0.0").Pad(10) +
                Cost.ToString("0.00").Pad(10);
        }

        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary) { return string.Empty; }
    }

    [Serializable]
    public class BomPartJambHeader : BomPart
    {
        public string Drawing { get; set; }
        public string Punch { get; set; }

        public List<double> Web { get; set; }

        public List<string> IFlg { get; set; }

        public override void Parse(string value)
        {
            // # Part# Mark Description Space Location Punch Length Weight Price

            var regex = new Regex(@"^(\W*\d+\W)(.{7})(.{12})(.+)(.{12})(.{9})(.{10})(.{7})(.{8})$");
            var m = regex.Match(value);
            if (m.Success && !string.IsNullOrEmpty(m.Groups[1].Value.Trim()))
            {
                Quantity = Convert.ToInt32(m.Groups[1].Value.Trim());
                Mark = m.Groups[2].Value.Trim();
                Description = m.Groups[3].Value.Trim();
                Part = m.Groups[4].Value.Trim();
                Drawing = m.Groups[5].Value.Trim();
                Punch = m.Groups[6].Value.Trim();
                Length = m.Groups[m.Groups.Count - 3].Value.Trim();
                Weight = Convert.ToDouble(m.Groups[m.Groups.Count - 2].Value.Trim());
                Cost = Convert.ToDouble(m.Groups[m.Groups.Count - 1].Value.Trim());
            }
        }

        public override string ToString()
        {
            return Quantity.ToString().Pad(6) +
                Mark.Pad(8) +
                Description.Pad(13) +
                Part.Pad(25) +
                Length.Pad(9) +
                Weight.ToString("0.0").Pad(10) +
                Cost.ToString("0.00").Pad(10);
        }

        /// <summary>
        /// Ignores mirrorWeb and summary and returns the same text as PunchValue. Each Web value is
        /// formatted to three decimals, converted by uc.ConvertDistance, and joined with single
        /// spaces; an empty Web gives "".
        /// </summary>
        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            List<string> punch = new List<string>();
            foreach (var v in Web)
            {
                punch.Add(uc.ConvertDistance(v.ToString("0.000")));
            }

            return string.Join(" ", punch.ToArray());
        }

        public override string PunchValue(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            List<string> punch = new List<string>();
            foreach (var v in Web)
            {
                punch.Add(uc.ConvertDistance(v.ToString("0.000")));
            }

            return string.Join(" ", punch.ToArray());
        }

        public override void AddWebPunch(string line, BomSummary summary)
        {
            // Removes the "Web=" marker and splits on spaces with empty entries dropped, so runs
            // of spaces do not produce empty tokens.
            string[] parts = line.Replace("Web=", string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Metric web values are kept as read. Imperial values are stored as decimal inches,
            // so Web always holds plain numbers whatever the input units.
            if (summary.InputIsMetric)
            {
                // Add the words to the list 
                foreach (string part in parts)
                {
                    Web.Add(Convert.ToDouble(part));
                }
            }
            else
            {
                foreach (string part in parts)
                {
                    Web.Add(UnitConversion.ImperialDistanceToDecimalInch(part));
                }
            }
        }

        public override void AddFlangePunch(string line)
        {
            // Flange tokens are kept as text with no unit conversion, and appended after any
            // values already in the list.
            string[] parts = line.Replace("IFlg=", string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            IFlg.AddRange(parts);
        }
    }

    [Serializable]
    public class BomPartGirt : BomPart
    {
        public string Drawing { get; set; }
        public double? Pitch { get; set; }
        public string Punch { get; set; }

        public List<double> Web { get; set; }

        public List<string> IFlg { get; set; }

        public override void Parse(string value)
        {
            // # Part# Mark Description Space Location Pitch Punch Length Weight Price

            var regex = new Regex(@"^(\W*\d+\W)(.{6})(.{13})(.{10})(.{5})(.{5})(.+)(.{10})(.{8})(.{8})$");
            var m = regex.Match(value);
            if (m.Success && !string.IsNullOrEmpty(m.Groups[1].Value.Trim()))
            {
                Quantity = Convert.ToInt32(m.Groups[1].Value.Trim());
                Mark = m.Groups[2].Value.Trim();
                Description = m.Groups[3].Value.Trim();
                Part = m.Groups[4].Value.Trim();
                Drawing = m.Groups[5].Value.Trim();
                // A blank or non-numeric pitch column gives null instead of throwing.
                Pitch = this.ConvertToNullableDouble(m.Groups[6].Value.Trim());
                Punch = m.Groups[7].Value.Trim();
                Length = m.Groups[m.Groups.Count - 3].Value.Trim();
                Weight = Convert.ToDouble(m.Groups[m.Groups.Count - 2].Value.Trim());
                Cost = Convert.ToDouble(m.Groups[m.Groups.Count - 1].Value.Trim());

            }
        }

        public override string ToString()
        {
            return Quantity.ToString().Pad(6) +
                Mark.Pad(8) +
                Description.Pad(13) +
                Part.Pad(25) +
                Length.Pad(9) +
                Weight.ToString("0.0").Pad(10) +
                Cost.ToString("0.00").Pad(10);
        }

        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // Without mirrorWeb the stored Web values are output unchanged.
            IEnumerable<double> work = Web;
            if (mirrorWeb)
            {
                PunchValues pv = new PunchValues();
                var first = work.Select(x => x.ToString("0.000"));
                // In imperial input the length is converted to decimal inches, so it is in the
                // same units as the Web values that AddWebPunch stored.
                var second = Length;

                // Adjust the second value if it's not metric
                if (!summary.InputIsMetric)
                {
                    // Perform the necessary adjustment for the second value
                    second = UnitConversion.ImperialDistanceToDecimalInch(Length).ToString("0.000");
                }
                

                pv.Set(first, second, summary.InputIsMetric);
                // The web positions and the member length are passed to PunchValues, and the
                // result of GetCombinedPunches replaces Web for output.
                work = pv.GetCombinedPunches();
            }

            List<string> punch = new List<string>();
            foreach (var v in work)
            {
                punch.Add(uc.ConvertDistance(v.ToString("0.000")));
            }

            return string.Join(" ", punch.ToArray());
        }

        public override string PunchValue(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // Same steps as Remarks: mirrored output goes through PunchValues, then each value is
            // converted by uc and the results are joined with spaces.
            IEnumerable<double> work = Web;
            if (mirrorWeb)
            {
                PunchValues pv = new PunchValues();
                var first = work.Select(x => x.ToString("0.000"));
                var second = Length;

                // Adjust the second value if it's not metric
                if (!summary.InputIsMetric)
                {
                    // Perform the necessary adjustment for the second value
                    second = UnitConversion.ImperialDistanceToDecimalInch(Length).ToString("0.000");
                }


                pv.Set(first, second, summary.InputIsMetric);
                work = pv.GetCombinedPunches();
            }

            List<string> punch = new List<string>();
            foreach (var v in work)
            {
                punch.Add(uc.ConvertDistance(v.ToString("0.000")));
            }

            // WE WANT ONLY THE PUNCH 
            return string.Join(" ", punch.ToArray());
        }

        public override string ExportDescription
        {
            // Example: Description "GIRT" with Punch "A" gives "GIRT A". An empty Punch leaves a
            // trailing space.
            get { return String.Format("{0} {1}", this.Description, this.Punch); }
        }

        public override void AddWebPunch(string line, BomSummary summary)
        {
            // Same parsing as the jamb/header version: imperial tokens become decimal inches and
            // metric tokens are read as plain numbers.
            string[] parts = line.Replace("Web=", string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (summary.InputIsMetric)
            {
                // Add the words to the list 
                foreach (string part in parts)
                {
                    Web.Add(Convert.ToDouble(part));
                }
            }
            else
            {
                // Add the words to the list 
                foreach (string part in parts)
                {
                    Web.Add(UnitConversion.ImperialDistanceToDecimalInch(part));
                }
            }
        }

        public override void AddFlangePunch(string line)
        {
            string[] parts = line.Replace("IFlg=", string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            IFlg.AddRange(parts);
        }
    }

    [Serializable]
    public class BomPartSheeting : BomPart
    {
        public string Color { get; set; }
        public double? Pitch { get; set; }

        public override void Parse(string value)
        {
            // # Part# Mark Description Space Color Pitch Length Weight Price

            var regex = new Regex(@"^(\W*\d+\W)(.{8})(.{13})(.+)(.{3})(.{15})(.{10})(.{8})(.{9})$");
            var m = regex.Match(value);
            if (m.Success && !string.IsNullOrEmpty(m.Groups[1].Value.Trim()))
            {
                Quantity = Convert.ToInt32(m.Groups[1].Value.Trim());
                Mark = m.Groups[2].Value.Trim();
                Description = m.Groups[3].Value.Trim();
                Part = m.Groups[4].Value.Trim();
                Color = m.Groups[5].Value.Trim();
                Pitch = this.ConvertToNullableDouble(m.Groups[6].Value.Trim());
                Length = m.Groups[m.Groups.Count - 3].Value.Trim();
                Weight = Convert.ToDouble(m.Groups[m.Groups.Count - 2].Value.Trim());
                Cost = Convert.ToDouble(m.Groups[m.Groups.Count - 1].Value.Trim());
            }
        }

        public override string ToString()
        {
            return Quantity.ToString().Pad(6) +
                Mark.Pad(8) +
                Description.Pad(13) +
                Part.Pad(25) +
                Length.Pad(9) +
                Weight.ToString("0.0").Pad(10) +
                Cost.ToString("0.00").Pad(10);
        }

        public override string Remarks(UnitConverter uc, bool mirrorWeb, BomSummary summary)
        {
            // Colors must be filled through AddColor before this is called to get full names. An
            // abbreviation with no entry is returned as read.
            if (!Page.Colors.ContainsKey(Color)) return Color;
            return Page.Colors[Color];
        }

        public override string ColorValue()
        {
            if (!Page.Colors.ContainsKey(Color)) return Color;
            return Page.Colors[Color];
        }
    }
}
