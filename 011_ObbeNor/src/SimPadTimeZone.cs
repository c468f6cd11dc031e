/*
 * Holds a fixed list of time zones a SimPad device can be set to, each pairing a display
 * description and a GMT offset label with a zone identifier value. Entries are built once in the
 * static TimeZones array and cannot be changed through their properties, whose setters are
 * private. ToString joins the three fields into one display line. The list starts with an
 * "(unknown)" entry, whose Value is null, and then runs through offsets from GMT-11 to GMT+13.
 */
namespace ObbeNor
{
    /// <summary>
    /// One selectable zone; every property is set once in the constructor and has no public setter,
    /// so an instance never changes after creation.
    /// </summary>
    public class SimPadTimeZone
    {
        /// <summary>
        /// Human-readable place names, such as "London, Dublin"; the first part of the ToString
        /// text.
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Offset label shown to the user, kept as fixed text in the table, such as "(GMT+5:30)";
        /// nothing here computes it from Value, so it does not follow daylight-saving changes.
        /// </summary>
        public string GMT { get; private set; }
        /// <summary>
        /// Zone identifier in the Area/City form of the IANA time zone database, such as
        /// "Europe/London"; in the table it is null only for the "(unknown)" entry.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Stores the arguments as given, with no checks, so null or empty strings are accepted.
        /// </summary>
        public SimPadTimeZone(string description, string gmt, string value)
        {
            Description = description;
            GMT = gmt;
            Value = value;
        }

        /// <summary>
        /// Overrides object.ToString, so list controls that show items without a template display
        /// this combined text.
        /// </summary>
        public override string ToString()
        {
            // String concatenation turns a null part into an empty string. The "(unknown)" entry
            // therefore gives "(unknown), (GMT+0:00): " with nothing after the colon, and the Sri
            // Lanka entry gives "Sri Lanka, (GMT+5:30): Asia/Colombo".
            return Description + ", " + GMT + ": " + Value;
        }

        /// <summary>
        /// Index 0 holds "(unknown)", the only entry with a null Value. The rest are ordered by the
        /// offset in their GMT label, from "(GMT-11.00)" up to "(GMT+13:00)", with the "UTC" entry
        /// placed after the two "(GMT-0:00)" ones. Several entries share one label; seven use
        /// "(GMT+2:00)", for example, so GMT alone does not identify an entry, while Description
        /// and Value tell them apart. The readonly modifier fixes only which array the shared field
        /// refers to, not the entries held in its slots.
        /// </summary>
        public static readonly SimPadTimeZone[] TimeZones = new SimPadTimeZone[]
        {
            new SimPadTimeZone ("(unknown)", "(GMT+0:00)"       , null            ),
            new SimPadTimeZone ("Midway Island",  "(GMT-11.00)",                "Pacific/Midway"             ),
            new SimPadTimeZone ("Hawaii",  "(GMT-10:00)",                "Pacific/Honolulu"           ),
            new SimPadTimeZone ("Alaska",  "(GMT-8:00)",                "America/Juneau"            ),
            new SimPadTimeZone ("Pacific time, Los Angeles",  "(GMT-7:00)",                "America/Los_Angeles"       ),
            new SimPadTimeZone ("Tijuana",  "(GMT-7:00)",                "America/Tijuana"           ),
            new SimPadTimeZone ("Arizona",  "(GMT-7:00)",                "America/Phoenix"           ),
            new SimPadTimeZone ("Chihuahua",  "(GMT-7:00)",                "America/Chihuahua"         ),
            new SimPadTimeZone ("Mountain time, Denver",  "(GMT-6:00)",                "America/Denver"            ),
            new SimPadTimeZone ("Central America, Mexico City",  "(GMT-6:00)",                "America/Mexico_City"       ),
            new SimPadTimeZone ("Central Time",  "(GMT-5:00)",                "America/Chicago"           ),
            new SimPadTimeZone ("Venezuela",  "(GMT-4:30)",                "America/Caracas"           ),
            new SimPadTimeZone ("Eastern time",  "(GMT-4:00)",                "America/New_York"          ),
            new SimPadTimeZone ("Atlantic time",  "(GMT-4:00)",                "America/Halifax"           ),
            new SimPadTimeZone ("Amazon time",  "(GMT-4:00)",                "America/Manaus"            ),
            new SimPadTimeZone ("Santiago",  "(GMT-4:00)",                "America/Santiago"          ),
            new SimPadTimeZone ("Brasilia",  "(GMT-3:00)",                "America/Sao_Paulo"         ),
            new SimPadTimeZone ("Buenos Aires",  "(GMT-3:00)",                "America/Buenos_Aires"      ),
            new SimPadTimeZone ("Montevideo",  "(GMT-3:00)",                "America/Montevideo"        ),
            new SimPadTimeZone ("Newfoundland",  "(GMT-2:30)",                "America/St_Johns"          ),
            new SimPadTimeZone ("Greenland",  "(GMT-2:00)",                "America/Godthab"           ),
            new SimPadTimeZone ("Mid-atlantic",  "(GMT-2:00)",                "Atlantic/South_Georgia"    ),
            new SimPadTimeZone ("Cape Verde Islands",  "(GMT-1:00)",                "Atlantic/Cape_Verde"       ),
            new SimPadTimeZone ("Azores",  "(GMT-0:00)",                "Atlantic/Azores"           ),
            new SimPadTimeZone ("Casablanca",  "(GMT-0:00)",                "Africa/Casablanca"         ),
            new SimPadTimeZone ("UTC",  "(UTC)",                       "Etc/UTC"                    ),
            new SimPadTimeZone ("London, Dublin",  "(GMT+1:00)",                "Europe/London"             ),
            new SimPadTimeZone ("Amsterdam, Berlin, Brussels",  "(GMT+2:00)",                "Europe/Brussels"           ),
            new SimPadTimeZone ("Sarajevo",  "(GMT+2:00)",                "Europe/Sarajevo"           ),
            new SimPadTimeZone ("Windhoek",  "(GMT+2:00)",                "Africa/Windhoek"           ),
            new SimPadTimeZone ("Amman, Jordan",  "(GMT+2:00)",                "Asia/Amman"                ),
            new SimPadTimeZone ("Cairo",  "(GMT+2:00)",                "Africa/Cairo"              ),
            new SimPadTimeZone ("Jeusalem",  "(GMT+2:00)",                "Asia/Jerusalem"            ),
            new SimPadTimeZone ("Harare",  "(GMT+2:00)",                "Africa/Harare"             ),
            new SimPadTimeZone ("Athens, Istanbul",  "(GMT+3:00)",                "Europe/Athens"             ),
            new SimPadTimeZone ("Beirut, Lebanon",  "(GMT+3:00)",                "Asia/Beirut"               ),
            new SimPadTimeZone ("Helsinki",  "(GMT+3:00)",                "Europe/Helsinki"           ),
            new SimPadTimeZone ("Minsk",  "(GMT+3:00)",                "Europe/Minsk"              ),
            new SimPadTimeZone ("Bagdad",  "(GMT+3:00)",                "Asia/Baghdad"              ),
            new SimPadTimeZone ("Kuwait",  "(GMT+3:00)",                "Asia/Kuwait"               ),
            new SimPadTimeZone ("Nairobi",  "(GMT+3:00)",                "Africa/Nairobi"            ),
            new SimPadTimeZone ("Moscow",  "(GMT+4:00)",                "Europe/Moscow"             ),
            new SimPadTimeZone ("Tbilisi",  "(GMT+4:00)",                "Asia/Tbilisi"              ),
            new SimPadTimeZone ("Dubai",  "(GMT+4:00)",                "Asia/Dubai"                ),
            new SimPadTimeZone ("Tehran",  "(GMT+4:30)",                "Asia/Tehran"               ),
            new SimPadTimeZone ("Kabul",  "(GMT+4:30)",                "Asia/Kabul"                ),
            new SimPadTimeZone ("Baku",  "(GMT+5:00)",                "Asia/Baku"                 ),
            new SimPadTimeZone ("Yerevan",  "(GMT+5:00)",                "Asia/Yerevan"              ),
            new SimPadTimeZone ("Islamabad, Karachi",  "(GMT+5:00)",                "Asia/Karachi"              ),
            new SimPadTimeZone ("Sri Lanka",  "(GMT+5:30)",                "Asia/Colombo"              ),
            new SimPadTimeZone ("Kathmandu",  "(GMT+5:45)",                "Asia/Kathmandu"            ),
            new SimPadTimeZone ("Yekaterinburg",  "(GMT+6:00)",                "Asia/Yekaterinburg"        ),
            new SimPadTimeZone ("Astana",  "(GMT+6:00)",                "Asia/Almaty"               ),
            new SimPadTimeZone ("Yangon",  "(GMT+6:30)",                "Asia/Yangon"               ),
            new SimPadTimeZone ("Bangkok",  "(GMT+7:00)",                "Asia/Bangkok"              ),
            new SimPadTimeZone ("Krasnoyarsk",  "(GMT+8:00)",                "Asia/Krasnoyarsk"          ),
            new SimPadTimeZone ("Beijing",  "(GMT+8:00)",                "Asia/Shanghai"             ),
            new SimPadTimeZone ("Hong Kong",  "(GMT+8:00)",                "Asia/Hong_Kong"            ),
            new SimPadTimeZone ("Kuala Lumpur",  "(GMT+8:00)",                "Asia/Kuala_Lumpur"         ),
            new SimPadTimeZone ("Perth",  "(GMT+8:00)",                "Australia/Perth"           ),
            new SimPadTimeZone ("Taipei",  "(GMT+8:00)",                "Asia/Taipei"               ),
            new SimPadTimeZone ("Irkutsk",  "(GMT+9:00)",                "Asia/Irkutsk"              ),
            new SimPadTimeZone ("Seoul",  "(GMT+9:00)",                "Asia/Seoul"                ),
            new SimPadTimeZone ("Tokyo, Osaka",  "(GMT+9:00)",                "Asia/Tokyo"                ),
            new SimPadTimeZone ("Darwin",  "(GMT+9:30)",                "Australia/Darwin"          ),
            new SimPadTimeZone ("Yakutsk",  "(GMT+9:30)",                "Asia/Yakutsk"              ),
            new SimPadTimeZone ("Brisbane",  "(GMT+10:00)",               "Australia/Brisbane"        ),
            new SimPadTimeZone ("Guam",  "(GMT+10:00)",               "Pacific/Guam"              ),
            new SimPadTimeZone ("Adelaide",  "(GMT+10:30)",               "Australia/Adelaide"        ),
            new SimPadTimeZone ("Hobart",  "(GMT+11:00)",               "Australia/Hobart"          ),
            new SimPadTimeZone ("Sydney, Canberra",  "(GMT+11:00)",               "Australia/Sydney"          ),
            new SimPadTimeZone ("Vladivostok",  "(GMT+11:00)",               "Asia/Vladivostok"          ),
            new SimPadTimeZone ("Marshall Islands",  "(GMT+12:00)",               "Pacific/Majuro"            ),
            new SimPadTimeZone ("Magadan",  "(GMT+12:00)",               "Asia/Magadan"              ),
            new SimPadTimeZone ("Fiji",  "(GMT+12:00)",               "Pacific/Fiji"              ),
            new SimPadTimeZone ("Auckland",  "(GMT+12:00)",               "Pacific/Auckland"          ),
            new SimPadTimeZone ("Tonga",  "(GMT+13:00)",               "Pacific/Tongatapu"         ),
        };


    }
}
