/*
 * Reads and writes the router's band-mode page. Parse pulls the numeric wlBandMode value out of
 * the page text into bandMode, and SetDefault resets that field to SelectiveMode. The static
 * CreateSubmitString builds a form-encoded post body. It always requests SelectiveMode and only
 * varies the band_mode_24g_on flag.
 */
using System;
using System.Collections.Generic;

namespace JaltaVik
{
    /* 
     * /wlbandmode.asp
     */
    internal class BandModeWRN500 : IRouterPage
    {
        /// <summary>
        /// Set from the page by Parse, or to SelectiveMode by SetDefault; left at whatever Enum_TryParse
        /// writes when the page cannot be read.
        /// </summary>
        private BandModeEnum bandMode;

        public BandModeEnum BandMode
        {
            get
            {
                return bandMode;
            }
        }

        public void SetDefault()
        {
            bandMode = BandModeEnum.SelectiveMode;
        }

        public string Description
        {
            get
            {
                return "BandMode:" + bandMode;
            }
        }

        public bool RequirePreparationPage
        {
            get
            {
                return false;
            }
        }

        public string SourceUrl
        {
            get
            {
                return "/wlbandmode.asp";
            }
        }

        public bool Parse(string page, out List<string> errors)
        {
            errors = new List<string>();

            // The pattern needs exactly one space on each side of '=' and one before ';', so a
            // page formatted differently yields no match and is reported as a parse error.
            string result = Tools.GetRegex(page, "wlBandMode = ([0-9]+) ;");
            if (!Tools.Enum_TryParse<BandModeEnum>(result, ref bandMode))
                errors.Add("Failed to parse band mode in band mode page");

            return errors.Count == 0;
        }

        public static string CreateSubmitString(BandSupportEnum supportedBand)
        {
            // band_mode_24g_on is "enable" only when supportedBand is Band5G; Band2G or any other
            // value sends "disable". The mode is sent as the enum's integer, not its name.
            return String.Format("wlBandMode={0}&band_mode_24g_on={1}&submit-url=%2Fwlbandmode.asp&apply=Apply+Changes",
                ((int)BandModeEnum.SelectiveMode).ToString(), 
                supportedBand == BandSupportEnum.Band5G ? "enable" : "disable");
        }
    }
}
