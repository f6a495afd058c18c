/*
 * Wraps the portal's HTTP API and the JSON types it returns. Each public Run method builds a
 * relative path from its arguments and awaits a private helper that sends the request on one
 * shared, lazily created HttpClient whose base address comes from the PortalApiUrl app setting.
 * Helpers return null for any non-success status instead of throwing, so callers must check for
 * null, while network failures and unreadable JSON still surface as exceptions. JobInfo pre-fills
 * its addresses and accessories, so a blank instance can be written when no portal data is
 * available.
 */
using Newtonsoft.Json;
using SpreadsheetUtil;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BraleRa
{
    /// <summary>
    /// Decodes a JSON object whose property names become the dictionary keys, each mapped to a
    /// distance entry.
    /// </summary>
    public class ZipCodesResult : Dictionary<string, ZipCodeDistance>
    {
    }

    public class ZipCodeDistance
    {
        /// <summary>
        /// Nullable so a missing or null distance in the JSON stays distinct from a distance of
        /// zero.
        /// </summary>
        public double? Distance { get; set; }
    }

    public class Address
    {
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
    }

    public class JobInfo
    {
        public string JobNumber { get; set; }
        public string CustomerName { get; set; }
        public string ProjectName { get; set; }
        public string SoldDate { get; set; }
        public string CloseDate { get; set; }
        public string SoldRevision { get; set; }
        public Address MailingAddress { get; set; }
        public Address DeliveryAddress { get; set; }
        public string DeliveryTelephone { get; set; }
        public string DeliveryCell { get; set; }
        public string BuildingCode { get; set; }
        public string LVFBuildingCode { get; set; }
        public string WindSpeed { get; set; }
        public string LVFWind { get; set; }
        public string WindExposure { get; set; }
        public string LVFWindExposure { get; set; }
        public string RoofCollateralLoad { get; set; }
        public string RoofLiveLoad { get; set; }
        public string RoofDeadLoad { get; set; }
        public string GroundSnow { get; set; }
        public string LVFRoofCollateralLoad { get; set; }
        public string LVFRoofLiveLoad { get; set; }
        public string LVFRoofDeadLoad { get; set; }
        public string LVFGroundSnow { get; set; }
        public string SeismicZone { get; set; }
        public string LVFSeismicZone { get; set; }
        public string SeismicCoefficient { get; set; }
        public string LVFAdditionalLoads { get; set; }
        public string WallColorSheet { get; set; }
        public string RoofColorSheet { get; set; }
        public string WallTrimColorSheet { get; set; }
        public string RoofTrimColorSheet { get; set; }
        public string DownspoutsColorSheet { get; set; }
        public string PrimaryFramesColorSheet { get; set; }
        public string SecondaryFramesColorSheet { get; set; }
        public string AdditionalColors { get; set; }
        public string Gutters { get; set; }
        public string BaseTrim { get; set; }
        public string Notch { get; set; }
        public string Wainscoat { get; set; }
        public string IncludeSoffit1 { get; set; }
        public string IncludeSoffit2 { get; set; }
        public string WallInsulation { get; set; }
        public string RoofInsulation { get; set; }
        public string EngStampedBuilding { get; set; }
        public string EngStampedCalcs { get; set; }
        public string EngStampedFoundation { get; set; }
        public Accessory[] Accessories { get; set; }

        /// <summary>
        /// These defaults keep the nested objects non-null when the type is created directly, or
        /// when the JSON omits those fields.
        /// </summary>
        public JobInfo()
        {
            this.MailingAddress = new Address();
            this.DeliveryAddress = new Address();
            this.Accessories = new Accessory[] { };
        }
    }

    public class Accessory
    {
        public int Quantity { get; set; }
        public string Name { get; set; }
    }

    public class PortalApi
    {
        static HttpClient _client;
        /// <summary>
        /// Created on first use and then reused by every request; that first access reads the
        /// configuration, so a missing PortalApiUrl throws from new Uri there rather than at
        /// startup.
        /// </summary>
        static HttpClient client => _client ?? (_client = GetHttpClient());

        static HttpClient GetHttpClient()
        {
            // Assigns the field itself as well as returning it, so the getter's own assignment
            // stores the same instance.
            _client = new HttpClient();
            _client.BaseAddress = new Uri((string)ConfigurationManager.AppSettings["PortalApiUrl"]);
            // Every request asks for JSON, which ReadAsAsync and JsonConvert then decode.
            _client.DefaultRequestHeaders.Accept.Clear();
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return _client;
        }

        public static async Task<JobInfo> RunAsync(string dealerCode, string jobNumber)
        {
            // Dealer "D1" and job "42" give the path "jobdealer/Info/D1/42", resolved against the
            // client's base address.
            var jobInfo = await GetJobInfoAsync("jobdealer/Info/" + dealerCode + "/" + jobNumber);
            return jobInfo;
        }

        private static async Task<JobInfo> GetJobInfoAsync(string path)
        {
            JobInfo jobInfo = null;
            HttpResponseMessage response = await client.GetAsync(path);
            if (response.IsSuccessStatusCode)
            {
                // ReadAsAsync picks a media-type formatter from the response's content type to map
                // the body onto JobInfo.
                jobInfo = await response.Content.ReadAsAsync<JobInfo>();
            }
            return jobInfo;
        }

        public static async Task<Dictionary<string, string>> RunReplacementStringsAsync(string dealerCode, string jobNumber)
        {
            var jobInfo = await GetReplacementStringsAsync("jobdealer/ReplacementStrings/" + dealerCode + "/" + jobNumber);
            return jobInfo;
        }

        private static async Task<Dictionary<string, string>> GetReplacementStringsAsync(string path)
        {
            Dictionary<string, string> poDetails= null;
            HttpResponseMessage response = await client.GetAsync(path);
            if (response.IsSuccessStatusCode)
            {
                var body = await response.Content.ReadAsStringAsync();
                // Expects one JSON object whose values can be read as strings; any other shape
                // makes DeserializeObject throw.
                poDetails = JsonConvert.DeserializeObject<Dictionary<string, string>>(body);
            }
            return poDetails;
        }

        public static async Task<Dictionary<string, string>> RunInsulationAsync(string dealerCode, string jobNumber)
        {
            var jobInfo = await GetInsulationAsync("jobdealer/InsulationShipping/" + dealerCode + "/" + jobNumber);
            return jobInfo;
        }

        private static async Task<Dictionary<string, string>> GetInsulationAsync(string path)
        {
            Dictionary<string, string> poDetails = null;
            HttpResponseMessage response = await client.GetAsync(path);
            if (response.IsSuccessStatusCode)
            {
                var body = await response.Content.ReadAsStringAsync();
                // Same decoding as the replacement-strings helper, only against the insulation
                // shipping path.
                poDetails = JsonConvert.DeserializeObject<Dictionary<string, string>>(body);
            }
            return poDetails;
        }

        public static async Task<ZipCodesResult> RunZipCodesAsync(string destinationZip, IEnumerable<string> zipCodes)
        {
            // Zip codes are joined with an encoded comma, so ["111","222"] with destination "333"
            // give "job/ZipCodes/111%2C222/?destination=333"; an empty list leaves that path
            // segment empty.
            var jobInfo = await GetZipCodesAsync("job/ZipCodes/" + String.Join("%2C", zipCodes) + "/?destination=" + destinationZip);
            return jobInfo;
        }

        private static async Task<ZipCodesResult> GetZipCodesAsync(string path)
        {
            ZipCodesResult zipCodesResult = null;
            HttpResponseMessage response = await client.GetAsync(path);
            if (response.IsSuccessStatusCode)
            {
                zipCodesResult = await response.Content.ReadAsAsync<ZipCodesResult>();
            }
            return zipCodesResult;
        }

        public static async Task<string> RunQuoteUrlAsync(string dealerCode, string jobNumber, string quoteUrl)
        {
            var jobInfo = await UpdateQuoteUrlAsync("jobdealer/QuoteUrl/" + dealerCode + "/" + jobNumber, quoteUrl);
            return jobInfo;
        }

        private static async Task<string> UpdateQuoteUrlAsync(string path, string quoteUrl)
        {
            string quoteUrlResponse = null;
            // The URL travels as a single form-encoded quoteUrl field in a PUT body; the raw
            // response text is returned, or null on a non-success status.
            var formContent = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("quoteUrl", quoteUrl)
            });
            HttpResponseMessage response = await client.PutAsync(path, formContent);
            if (response.IsSuccessStatusCode)
            {
                quoteUrlResponse = await response.Content.ReadAsStringAsync();
            }
            return quoteUrlResponse;
        }
    }
}
