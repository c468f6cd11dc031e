/*
Possible Band Settings:
5G_A - 	Band_5G_A = 5003
5G_N - 	Band_5G_N = 5007
5G_AN - Band_5G_AN = 5011
2G_B - 	Band_2G_B = 2000
2G_G - 	Band_2G_G = 2001
2G_N - 	Band_2G_N = 2007
2G_BG - Band_2G_BG = 2002
2G_GN - Band_2G_GN = 2009
2G_BGN -Band_2G_BGN = 2010
*/

namespace JaltaVik
{
    public static class BandManager
    {
        // Default Values for Selective Mode Config Page
        private const Band Band5G_Default = Band.Band_5G_A;
        private const Band Band2G_Default = Band.Band_2G_G;

        private const int BandOffsetFactor = 1000;

        public const int Band5GOffset = 5000;
        private const int BandBetween2And5G = 4000;
        public const int Band2GOffset = 2000;

        public static Band GetDefaultBand(BandSupportEnum bandSupported, bool clientMode)
        {
            // Client mode defaults to the widest mode per radio (5G AN, 2G BGN); selective mode
            // uses A or G, matching Band5G_Default and Band2G_Default.
            if(clientMode)
                return (Band) (bandSupported == BandSupportEnum.Band5G ? 5011 : 2010);
            return (Band)(bandSupported == BandSupportEnum.Band5G ? 5003 : 2001);
        }

        /// <summary>
        /// The band number is the value without its radio offset, e.g. Band_2G_GN 2009 gives 9 and
        /// Band_5G_AN 5011 gives 11.
        /// </summary>
        public static int GetBandNumber(Band band)
        {
            return (int) band % BandOffsetFactor;
        }

        public static BandSupportEnum GetBandSupport(Band band)
        {
            // Any value above 4000 is a 5G band (5003..5011) and anything else is 2G (2000..2010);
            // 2 and 1 are the BandSupportEnum values.
            return (BandSupportEnum) ((int) band > BandBetween2And5G ? 2 : 1);
        }

        // INPUT: A bandstring
        // INPUT: A bandsupport
        // OUTPUT: a band
        // RETURN: a boolean if input is parseable
        public static bool TryParseBand(string bandString, BandSupportEnum bandSupport, ref Band band)
        {
            int offset;
            if (!int.TryParse(bandString, out offset))
                return false;

            // The offset is added to the band number, so "3" with Band5G gives 5003. An unknown
            // bandSupport adds nothing, and the raw number then fails the defined-value check.
            if (bandSupport == BandSupportEnum.Band5G)
                offset += Band5GOffset;
            else if (bandSupport == BandSupportEnum.Band2G)
                offset += Band2GOffset;

            // Enum_TryParse also rejects numbers that are not a declared Band value, so "4" with
            // Band2G (2004) fails and band is left unchanged.
            if (!Tools.Enum_TryParse(offset.ToString(), ref band))
                return false;
            return true;
        }
    }
}
