/*
 * Carries a job's full detail sheet as plain settable properties with no change notification. It
 * covers identity and dates, mailing and delivery addresses and phones, code and load values,
 * colour and trim choices, engineering stamp options and the accessory list. Every value except
 * the addresses and accessories is a string, so dates and loads are held as text and no parsing or
 * unit handling happens here.
 */
namespace BraleRa.Wpf.Model
{
    public class JobInfo
    {
        /// <summary>
        /// Text properties start as null, so a consumer reading a value that was never filled must
        /// handle null rather than an empty string.
        /// </summary>
        public string JobNumber { get; set; } = null;
        public string CustomerName { get; set; } = null;
        public string ProjectName { get; set; } = null;
        public string SoldDate { get; set; } = null;
        public string CloseDate { get; set; } = null;
        public string SoldRevision { get; set; } = null;
        /// <summary>
        /// Both addresses start as fresh instances, so callers can set their members without first
        /// checking for null.
        /// </summary>
        public Address MailingAddress { get; set; } = new Address();
        public Address DeliveryAddress { get; set; } = new Address();
        public string DeliveryTelephone { get; set; } = null;
        public string DeliveryCell { get; set; } = null;

        /// <summary>
        /// Each code or load value pairs with an LVF-prefixed property of the same kind; the class
        /// keeps them as separate, independent strings.
        /// </summary>
        public string BuildingCode { get; set; } = null;
        public string LVFBuildingCode { get; set; } = null;
        public string WindSpeed { get; set; } = null;
        public string LVFWind { get; set; } = null;
        public string WindExposure { get; set; } = null;
        public string LVFWindExposure { get; set; } = null;
        public string RoofCollateralLoad { get; set; } = null;
        public string RoofLiveLoad { get; set; } = null;
        public string RoofDeadLoad { get; set; } = null;
        public string GroundSnow { get; set; } = null;
        public string LVFRoofCollateralLoad { get; set; } = null;
        public string LVFRoofLiveLoad { get; set; } = null;
        public string LVFRoofDeadLoad { get; set; } = null;
        public string LVFGroundSnow { get; set; } = null;
        public string SeismicZone { get; set; } = null;
        public string LVFSeismicZone { get; set; } = null;
        public string SeismicCoefficient { get; set; } = null;
        public string LVFAdditionalLoads { get; set; } = null;

        public string WallColorSheet { get; set; } = null;
        public string RoofColorSheet { get; set; } = null;
        public string WallTrimColorSheet { get; set; } = null;
        public string RoofTrimColorSheet { get; set; } = null;
        public string DownspoutsColorSheet { get; set; } = null;
        public string PrimaryFramesColorSheet { get; set; } = null;
        public string SecondaryFramesColorSheet { get; set; } = null;
        public string AdditionalColors { get; set; } = null;
        public string Gutters { get; set; } = null;
        public string BaseTrim { get; set; } = null;
        public string Notch { get; set; } = null;
        public string Wainscoat { get; set; } = null;
        public string IncludeSoffit1 { get; set; } = null;
        public string IncludeSoffit2 { get; set; } = null;
        public string WallInsulation { get; set; } = null;
        public string RoofInsulation { get; set; } = null;
        public string EngStampedBuilding { get; set; } = null;
        public string EngStampedCalcs { get; set; } = null;
        public string EngStampedFoundation { get; set; } = null;

        /// <summary>
        /// Starts as an empty array through a collection expression, so it is never null unless a
        /// caller assigns null.
        /// </summary>
        public Accessory[] Accessories { get; set; } = [];
    }
}
