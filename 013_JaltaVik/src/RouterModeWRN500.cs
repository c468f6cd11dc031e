/*
 * Reads the router's operating mode from the internet-settings page. Parse extracts a one-digit
 * mode number from a script variable and converts it to RouterModeEnum. SetDefault sets the mode
 * to AP.
 */
using System.Collections.Generic;

namespace JaltaVik
{
    /* 
     * /left_internet.asp
     */
    internal class RouterModeWRN500 : IRouterPage
    {
        /// <summary>
        /// AP after SetDefault, otherwise the value parsed from the page.
        /// </summary>
        private RouterModeEnum routerMode;

        public bool RequirePreparationPage
        {
            get
            {
                return false;
            }
        }

        public RouterModeEnum RouterMode
        {
            get
            {
                return routerMode;
            }
        }

        public string Description
        {
            get
            {
                return "RouterMode:" + routerMode;
            }
        }

        public string SourceUrl
        {
            get
            {
                return "/left_internet.asp";
            }
        }

        public void SetDefault()
        {
            routerMode = RouterModeEnum.AP;
        }

        public bool Parse(string page, out List<string> errors)
        {
            errors = new List<string>();
            
            /* var pocketRouter_Mode="5"*1; */
            
            string result = Tools.GetRegex(page, @"var pocketRouter_Mode=""([0-9])""\*1;");
            // The pattern matches the form var pocketRouter_Mode="5"*1;, allowing only a single
            // quoted digit with no spaces. Any other form, or a number with no matching enum
            // value, adds an error.
            if (!Tools.Enum_TryParse<RouterModeEnum>(result, ref routerMode))
                errors.Add("Failed to get router mode");

            return errors.Count == 0;
        }
    }
}
