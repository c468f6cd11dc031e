/*
 * Holds the status of two batteries and works out whether the unit runs on mains or on batteries.
 * FromData parses a 10-byte message, FromString parses the text that ToString writes, and both
 * return an all-zero value for input they reject. ManikinPower uses the all-zero case and
 * HasReceivedBatteryStatus to tell "no data yet" from AC.
 */
using System;

namespace UpdateService
{
	public struct T_BATTERIES_STAT
	{
		public byte Batt1ConnStat;
		public byte Batt2ConnStat;
		public UInt64 Batt1TimeToEmpty;
		public UInt64 Batt2TimeToEmpty;
		public UInt64 Batt1RelativeChargeState;
		public UInt64 Batt2RelativeChargeState;

		/// <summary>
		/// Neither parser sets this, so the caller has to mark that a real status has arrived.
		/// </summary>
		private bool hasReceivedBatteryStatus;
		public bool HasReceivedBatteryStatus
		{
			get
			{
				return hasReceivedBatteryStatus;
			}
			set
			{
				hasReceivedBatteryStatus = value;
			}
		}

		public ManikinPowerEnum ManikinPower
		{
			get
			{
				// With every field zero, the result depends only on whether a status has been
				// received: AC if so, Unknown if not.
				if (Batt1ConnStat == 0 && Batt2ConnStat == 0 &&
					Batt1TimeToEmpty == 0 && Batt2TimeToEmpty == 0 &&
					Batt1RelativeChargeState == 0 && Batt2RelativeChargeState == 0)
				{
					// Battery status is all zero before we have gotten the first value from the manikin.
					// Convert that to unknown/ac based in we have a value or not.
					if (hasReceivedBatteryStatus)
					{
						return ManikinPowerEnum.AC;
					}
					else
					{
						return ManikinPowerEnum.Unknown;
					}
				}

				// For example, FromData bytes 3 and 4 of 0xFF, 0xFF give 0xFFFF for battery 1 and
				// report AC; any other non-zero set of values reports Batteries.
				if (Batt1TimeToEmpty == 0xFFFF || Batt2TimeToEmpty == 0xFFFF)
				{
					return ManikinPowerEnum.AC;
				}

				return ManikinPowerEnum.Batteries;
			}
		}

		public override string ToString()
		{
			// The field order here (both connection states, then both time-to-empty values, then
			// both charge states) is the order FromString reads back.
			return string.Format("T_BATTERIES_STAT({0},{1},{2},{3},{4},{5})", 
				this.Batt1ConnStat,
				this.Batt2ConnStat,
				this.Batt1TimeToEmpty,
				this.Batt2TimeToEmpty,
				this.Batt1RelativeChargeState,
				this.Batt2RelativeChargeState
				);
		}

		const string Prefix = "T_BATTERIES_STAT";

		public static T_BATTERIES_STAT FromData(byte[] data)
		{
			T_BATTERIES_STAT value = new T_BATTERIES_STAT();

			// Any length other than 10 yields the all-zero value, which ManikinPower reads as
			// Unknown or AC.
			if (data.Length != 10)
			{
				return value;
			}

			value.Batt1ConnStat = data[0];
			// Each battery takes 5 bytes: connection state, then big-endian charge, then
			// big-endian time to empty; for example, 0x01, 0x2C gives 300.
			value.Batt1RelativeChargeState = Convert.ToUInt64(data[1] << 8) + data[2];
			value.Batt1TimeToEmpty = Convert.ToUInt64(data[3] << 8) + data[4];
			value.Batt2ConnStat = data[5];
			value.Batt2RelativeChargeState = Convert.ToUInt64(data[6] << 8) + data[7];
			value.Batt2TimeToEmpty = Convert.ToUInt64(data[8] << 8) + data[9];

			return value;
		}

		public static T_BATTERIES_STAT FromString(string data)
		{
			T_BATTERIES_STAT value = new T_BATTERIES_STAT();

			if (data == null || data.Length == 0)
			{
				return value;
			}
			if (!data.StartsWith(Prefix))
			{
				return value;
			}

			// Cuts the prefix, the "(" and the last character, so
			// "T_BATTERIES_STAT(1,0,120,0,85,0)" leaves "1,0,120,0,85,0"; the string must be at
			// least two characters longer than the prefix or Substring throws.
			string[] pars = data.Substring(Prefix.Length + 1, data.Length - Prefix.Length - 2).Split(',');
			if (pars.Length != 6)
			{
				return value;
			}

			// A field that is not a number, or too large for its type, makes Parse throw instead
			// of returning the zero value.
			value.Batt1ConnStat = byte.Parse(pars[0]);
			value.Batt2ConnStat = byte.Parse(pars[1]);
			value.Batt1TimeToEmpty = ulong.Parse(pars[2]);
			value.Batt2TimeToEmpty = ulong.Parse(pars[3]);
			value.Batt1RelativeChargeState = ulong.Parse(pars[4]);
			value.Batt2RelativeChargeState = ulong.Parse(pars[5]);

			return value;
		}

		public enum ManikinPowerEnum
		{
            Unknown = 0,
			AC = 1,
			Batteries = 2
		}
	}
}
