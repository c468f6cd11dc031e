/*
 * Holds a pan setting as the name of a Pan value and, on each change, persists and applies it
 * through two overridable hooks. The two subclasses choose the registry key and the player method,
 * one for the main output and one for the audio route; the base hooks do nothing.
 */
using System;

namespace VoiceConf
{
    public class DevicePan
    {
        private ConfigManager cm;
        /// <summary>
        /// VoiceManager is fetched once when the object is created; PanString later uses it to
        /// reach the player.
        /// </summary>
        private VoiceManager vm = VoiceManager.sGet();
        private string panString = Pan.Center.ToString();

        public DevicePan(ConfigManager configMngr)
        {
            this.cm = configMngr;
        }
        public virtual void writeRegistry(ConfigManager cm, string panStr)
        {
        }
        public virtual void setPan(VoiceManager vm, string panStr)
        { }

        public string PanString
        {
            get { return panString; }
            // Order is store, save, then apply; the apply step is skipped while no player exists.
            set
            {
                this.panString = value;
                this.writeRegistry(this.cm, this.panString);
                if (this.vm.player != null) this.setPan(this.vm, this.panString);
            }
        }

        public enum Pan
        {
            /// <summary>
            /// These match the DirectSound pan range, from -10000 (full left) to 10000 (full
            /// right).
            /// </summary>
            Right = 10000 /* right */,
            Center = 0 /* center */,
            Left = -10000 /* left */
        }

        /// <summary>
        /// Maps the stored name back to its Pan value; any unrecognised string yields Center.
        /// </summary>
        public Pan DirectSoundPanValue
        {
            get
            {
                foreach (DevicePan.Pan p in Enum.GetValues(typeof(Pan)))
                {
                    if (this.panString == p.ToString()) return p;
                }
                return Pan.Center;
            }
        }
        /// <summary>
        /// Text is the translated label for display; Value is the enum name that PanString expects.
        /// </summary>
        public DevicePan.PanItem[] getPanEnumData()
        {
            return new DevicePan.PanItem[]{
            new DevicePan.PanItem(StringTranslations.Left, DevicePan.Pan.Left.ToString()),
            new DevicePan.PanItem(StringTranslations.Center, DevicePan.Pan.Center.ToString()),
            new DevicePan.PanItem(StringTranslations.Right, DevicePan.Pan.Right.ToString())
            };
        }
        public class PanItem
        {
            public String Text { get; set; }
            public String Value { get; set; }
            public PanItem(String aText, String aValue)
            {
                this.Text = aText;
                this.Value = aValue;
            }
        }
    }

    public class AudioRouteDevicePan : DevicePan
    {
        public AudioRouteDevicePan(ConfigManager cm) : base(cm) { }
        public override void writeRegistry(ConfigManager cm, string panStr)
        {
            cm.writeRegistry("AudioRoutePan", panStr);
        }
        public override void setPan(VoiceManager vm, string panStr)
        {
            if (vm.player != null) vm.player.setAudioRoutePan(panStr);
        }
    }

    public class OutputDevicePan : DevicePan
    {
        public OutputDevicePan(ConfigManager cm) : base(cm) { }
        public override void writeRegistry(ConfigManager cm, string panStr)
        {
            cm.writeRegistry("OutputPan", panStr);
        }
        public override void setPan(VoiceManager vm, string panStr)
        {
            if (vm.player != null) vm.player.setOutputPan(panStr);
        }
    }
}
