/*
 * Dialog for the airway type and chest drain. The caller sets AirwayType and ChestDrain before
 * showing it. The Load handler checks the radio buttons that match, and OK copies the checked
 * buttons back into the fields.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace SimBMUpdate
{
	/// <summary>
	/// SimMan options: the airway type and whether a chest drain is fitted. res is Ok when the
	/// user accepted the choice; Done is set once the form is closed either way.
	/// </summary>
	partial class frmSimManOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays UNKNOWN after OK when neither airway button was checked, because Load checks a
		/// button only for a known value.
		/// </summary>
		public globals_Renamed.T_SIMMAN_AIRWAY_TYPE AirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_UNKNOWN;
		public globals_Renamed.T_SIMMAN_CHESTDRAIN ChestDrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_CHESTDRAIN_UNKNOWN;
		/// <summary>
		/// Becomes true on every way of closing, the window's close box included, where res stays
		/// Cancel.
		/// </summary>
		public bool Done = false;
		/// <summary>
		/// Only OK sets Ok; every other way of closing leaves Cancel.
		/// </summary>
		public MsgBoxResult res = MsgBoxResult.Cancel;

		public frmSimManOptions()
		{
			InitializeComponent();
		}

		private void frmSimManOptions_Load(object eventSender, System.EventArgs eventArgs)
		{
			// For an UNKNOWN value both buttons of the group stay unchecked.
			optAirway0.Checked = AirwayType == globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0;
			optAirway1.Checked = AirwayType == globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1;
			optChestdrain.Checked = ChestDrain == globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN;
			optNoChestdrain.Checked = ChestDrain == globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN;
		}

		private void cmdOK_Click(object eventSender, System.EventArgs eventArgs)
		{
			// A group with no checked button keeps the value the caller passed in.
			if (optAirway0.Checked) {
				AirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_0;
			}
			else if (optAirway1.Checked) {
				AirwayType = globals_Renamed.T_SIMMAN_AIRWAY_TYPE.SIMMAN_AIRWAY_TYPE_1;
			}
			if (optChestdrain.Checked) {
				ChestDrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITH_CHESTDRAIN;
			}
			else if (optNoChestdrain.Checked) {
				ChestDrain = globals_Renamed.T_SIMMAN_CHESTDRAIN.SIMMAN_WITHOUT_CHESTDRAIN;
			}
			res = MsgBoxResult.Ok;
			// Close raises FormClosed, which sets Done.
			Close();
		}

		private void cmdCancel_Click(object eventSender, System.EventArgs eventArgs)
		{
			res = MsgBoxResult.Cancel;
			Close();
		}

		private void frmSimManOptions_FormClosed(object eventSender, FormClosedEventArgs eventArgs)
		{
			Done = true;
		}
	}
}
