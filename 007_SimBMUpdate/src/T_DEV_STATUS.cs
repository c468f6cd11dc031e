/*
 * Mutable record with no behaviour of its own, holding one device's type, version bytes, file
 * location, update flag, COM port and SimMan and monitor settings.
 */
using Microsoft.VisualBasic;
using System.IO.Ports;
using System.Windows.Forms;

namespace SimBMUpdate {
    internal class T_DEV_STATUS {
        public globals_Renamed.T_DEVICES Device;
        /// <summary>
        /// Device and file software versions are each split into high and low bytes, while the
        /// hardware version is a single byte.
        /// </summary>
        public byte DevSWverH; public byte DevSWverL; public byte FileSWverH; public byte FileSWverL; public byte HWver;
        public string fileName; public string FilePath;
        public bool Update;
        public string comPort;
        public globals_Renamed.T_SIMMAN_AIRWAY_TYPE SMAirwayType;
        public globals_Renamed.T_SIMMAN_CHESTDRAIN SMChestdrain;
        public bool SMAirwayChanged;
        public globals_Renamed.T_MON_UPDATE_MODE MonUpdateMode;
    }
}
