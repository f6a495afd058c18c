/*
 * String constants naming .SIZ files, one per member, each value being the member name with an
 * underscore after DS and the extension appended, so code refers to a file by constant instead of
 * repeating the literal.
 */
namespace CaltaNia.Constants
{
    public static class SizNames
    {
        public const string DSANGLE = "DS_ANGLE.SIZ";
        public const string DSCABLE = "DS_CABLE.SIZ";
        public const string DSCCOL = "DS_CCOL.SIZ";
        public const string DSCGIRT = "DS_CGIRT.SIZ";
        public const string DSDCOL = "DS_DCOL.SIZ";
        public const string DSDGIRT = "DS_DGIRT.SIZ";
        public const string DSEAVE = "DS_EAVE.SIZ";
        public const string DSJAMB = "DS_JAMB.SIZ";
        public const string DSPANEL = "DS_PANEL.SIZ";
        public const string DSRCOL = "DS_RCOL.SIZ";
        public const string DSRGIRT = "DS_RGIRT.SIZ";
        public const string DSRFRM = "DS_RFRM.SIZ";
        public const string DSWCOL = "DS_WCOL.SIZ";
        public const string DSWFRM = "DS_WFRM.SIZ";
        public const string DSWGIRT = "DS_WGIRT.SIZ";
        public const string DSZCOL = "DS_ZCOL.SIZ";
        public const string DSZGIRT = "DS_ZGIRT.SIZ"; 
    }
}
