/*
 * Tracks the selected DirectSound output, capture and audio-route output devices, persists their
 * GUIDs and related flags through ConfigManager's registry methods, and notifies registered
 * handlers when a selection changes. The constructor restores its settings by assigning through
 * the property setters, so restoring also runs the setters' logic, including registry writes. A
 * background thread, started when automatic switching is enabled, polls the device lists every
 * second. It switches to a newly appeared device, or to the first device when the selected one
 * disappears. The AudioDevice classes wrap DirectSound device information and compare devices by
 * driver GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SlimDX.DirectSound;
using System.Windows.Forms;
using System.Threading;
using SlimDX.Multimedia;


namespace VoiceConf {
    public class DeviceConf
    { 
        /// <summary>
        /// The monitor thread is created here but not started; the useNewDeviceAutomatically setter
        /// starts it.
        /// </summary>
        private ThreadStart deviceMonitor;
        private Thread deviceMonitorThread;
        
        private AudioOutputDevice OutputDevice;
        private AudioInputDevice InputDevice;
        private List<DeviceChangedHandler> 
            outputDevChangeHandlers = new List<DeviceChangedHandler>();
        private List<DeviceChangedHandler> 
            inputDevChangeHandlers = new List<DeviceChangedHandler>();
        /// <summary>
        /// Backing field read as the monitor loop condition; clearing it, as Stop does, ends the
        /// loop after its current pass.
        /// </summary>
        private bool UseNewDeviceAutomatically = true;                  // this param can be set to <true> if the
        // new device should be used automatically

        public AudioRouteDevicePan audioRouteDevicePan;
        public OutputDevicePan outputDevicePan;

        /*
         * Constructor of the DeviceConf.
         * Do some basic initialisation
         */
        public DeviceConf()
        {
            deviceMonitor = new ThreadStart(DeviceMonitor);

            deviceMonitorThread = new Thread(deviceMonitor);
            deviceMonitorThread.Name = "DeviceMonitorConstructor";
            deviceMonitorThread.IsBackground = true;
            
            // configMngr must be set before the setters below run, since they write back to the
            // registry.
            configMngr = ConfigManager.sGet();

            //gets useNewDeviceAutomatically from registry

            this.useNewDeviceAutomatically= configMngr.readRegistryBool("UseNewDeviceAutomatically", this.useNewDeviceAutomatically);

            
            //gets outputDevice from registry
            this.outputDevice = this.getOutputDeviceByGuid(configMngr.readRegistry("OutputDevice"));

            //gets inputDevice from registry
            this.inputDevice = this.getInputDeviceByGuid(configMngr.readRegistry("InputDevice"));

            // Assigning PanString runs its setter, which writes the value back to the registry and
            // applies it to the player if one exists.
            this.outputDevicePan = new OutputDevicePan(configMngr);            
            this.outputDevicePan.PanString = configMngr.readRegistryString("OutputPan", this.outputDevicePan.PanString);

            this.audioRouteDevicePan = new AudioRouteDevicePan(configMngr);
            // The audio route pan defaults to Right when no registry value is stored, while the
            // output pan defaults to its current PanString (Center).
            this.audioRouteDevicePan.PanString = configMngr.readRegistryString("AudioRoutePan", DevicePan.Pan.Right.ToString());
            this.audioRouteOutputDevice = this.getAudioRouteOutputDeviceByGuid(configMngr.readRegistry("AudioRouteOutputDevice"));
            // The current value, after any ConfigManager override applied by the getter, is the
            // default when the registry entry is missing.
            this.EnableAudioRoute = configMngr.readRegistryBool("EnableAudioRoute", this.EnableAudioRoute);
        }

        private ConfigManager configMngr;

        // option to set a output component change handler
        public void addOutputDeviceChangeHandler(DeviceChangedHandler dh)
        {
            // Duplicates are ignored, so a handler is called only once per change.
            if (!outputDevChangeHandlers.Contains(dh))
            {
                outputDevChangeHandlers.Add(dh);

            }
        }

        // option to set a audio route output component change handler
        private List<DeviceChangedHandler> audioRouteOutputDevChangeHandlers = new List<DeviceChangedHandler>();
        public void addAudioRouteOutputDeviceChangeHandler(DeviceChangedHandler dh)
        {
            if (!audioRouteOutputDevChangeHandlers.Contains(dh))
            {
                audioRouteOutputDevChangeHandlers.Add(dh);

            }
        }
        // Event handler
        private AudioRouteEnabledChangedHandler audioRouteEnabledChangeHandler;        
        /// <summary>
        /// Unlike the device handler lists, only one handler is kept here; a new call replaces the
        /// previous one.
        /// </summary>
        public void addAudioRouteEnabledChangeHandler(AudioRouteEnabledChangedHandler arh)
        {            
            this.audioRouteEnabledChangeHandler=arh;                    
        }
        private VirtualManikinEnabledChangedHandler virtualManikinEnabledChangeHandler;
        public void addVirtualManikinEnabledChangeHandler(VirtualManikinEnabledChangedHandler handler)
        {
            this.virtualManikinEnabledChangeHandler = handler;
        }

        private AudioRouteOutputDevice AudioRouteOutputDevice;

        // option to set a input component change handler
        public void addInputDeviceChangeHandler(DeviceChangedHandler dh)
        {
            if (!inputDevChangeHandlers.Contains(dh))
            {
                inputDevChangeHandlers.Add(dh);

            }
        }

        public AudioOutputDevice outputDevice
        {

            get {
                return this.OutputDevice;
            }
            set
            {
             
                {
                    // A change counts only when the driver GUID differs (see AudioDevice.Equals);
                    // then every handler is called in registration order before the new GUID is
                    // saved.
                    if (this.OutputDevice == null || !OutputDevice.Equals(value))        // something has been changed
                    { 
                        this.OutputDevice = value;
                        // do a callback to... of IT HAS BEEN CHANGED
                        foreach (DeviceChangedHandler dch in outputDevChangeHandlers)
                        {                            
                            dch(OutputDevice);
                        }
                        // save to registry
                        this.configMngr.writeRegistry("OutputDevice", OutputDevice.GuidString()); 
                    }
               
                }
            }
        }

        /// <summary>
        /// ConfigManager.enableAudioRouting acts as an override: -1 leaves the stored flag alone, 0
        /// forces it false and 1 forces it true, writing the forced value into the backing field so
        /// later setter comparisons see it.
        /// </summary>
        public bool EnableAudioRoute{get
        {
            if(ConfigManager.enableAudioRouting!=-1){
                if(ConfigManager.enableAudioRouting==0)
                    this.enableAudioRoute=false;
                if(ConfigManager.enableAudioRouting==1)
                    this.enableAudioRoute=true;
            }
            return this.enableAudioRoute;
        }
        set
        {
            // Only a real change is saved and applied; assigning the current value does nothing.
            if (!this.enableAudioRoute.Equals(value))        // something has been changed
            {
                    this.enableAudioRoute = value;
                    // save to registry
                    this.configMngr.writeRegistry("EnableAudioRoute", value==true?"TRUE":"FALSE");
                    


                    // Player changes are made only when a VoiceManager with a player exists;
                    // otherwise only the flag and registry are updated.
                    VoiceManager v = VoiceManager.sGet();
                    if (v != null && v.player != null)
                    {
                        if (this.enableAudioRoute)
                        {
                            if (!v.RecordingStatus.IsRecording)
                            {
                                v.player.SetAudioRouteDevice(this.audioRouteOutputDevice);
                            }
                            else
                            {
                                // While recording, the route device is switched between stopping
                                // and restarting, and the clone keeps which sources (mic, WAV,
                                // remote) were recording so the same set is restarted.
                                RecordingStatus saveStatus = v.RecordingStatus.GetClone();
                                v.stopRecording(true, true, true);
                                v.player.SetAudioRouteDevice(this.audioRouteOutputDevice);
                                v.startRecording(saveStatus.IsRecordingFromMic,
                                                 saveStatus.IsRecordingFromWav,
                                                 saveStatus.IsRecordingFromRemote);
                            }

                        }
                        else
                        {
                            v.player.StopPlayingAudioRoute();
                        }
                        // This call follows both branches, so it also runs after
                        // StopPlayingAudioRoute when disabling; the registered enabled-change
                        // handler is called afterwards.
                        v.player.StartPlayingAudioRoute();
                        // do a callback
                        this.audioRouteEnabledChangeHandler(this.enableAudioRoute);

                    }                    

            }
        }
        }
        private bool enableAudioRoute=false;
        

        /// <summary>
        /// Only stores the flag; no handler call or registry write happens here.
        /// </summary>
        public bool IsVirtualManikin
        {
            get
            {
                return this.isVirtualManikin;                
            }
            set
            {
                if (!this.isVirtualManikin.Equals(value))        // something has been changed
                {
                    this.isVirtualManikin = value;    
                }
            }
        }
        /*
         * return the option of automaticly updating to a new device for input and output*/

        public bool useNewDeviceAutomatically {
            get {
                return this.UseNewDeviceAutomatically;
            }
            // Saves the flag and, when true, makes sure a monitor is running. A background thread
            // that has stopped is replaced by a fresh one, since a finished thread cannot be
            // restarted, and a thread that was never started is started. Setting false leaves the
            // thread to exit at its next loop check.
            set {
                this.UseNewDeviceAutomatically = value;
                this.configMngr.writeRegistry("UseNewDeviceAutomatically", (value)?"TRUE":"FALSE");
                if (value)
                {
                    // ThreadState is a flags value, so a finished background thread reads exactly
                    // Background | Stopped and a fresh one Background | Unstarted.
                    if (deviceMonitorThread.ThreadState.Equals(ThreadState.Background | ThreadState.Stopped))
                    {
                        deviceMonitorThread = new Thread(deviceMonitor);
                        deviceMonitorThread.Name = "DeviceMonitorSetter";
                        deviceMonitorThread.IsBackground = true;
                    }

                    if (deviceMonitorThread.ThreadState.Equals(ThreadState.Background | ThreadState.Unstarted))
                        deviceMonitorThread.Start();

                }
            }
        }

        public AudioRouteOutputDevice audioRouteOutputDevice{get {
                return this.AudioRouteOutputDevice;
            }
            set
            {

                {
                    // Same rule as outputDevice: GUID change, then handlers, then the GUID is
                    // saved under AudioRouteOutputDevice.
                    if (this.AudioRouteOutputDevice == null || !AudioRouteOutputDevice.Equals(value))        // something has been changed
                    {
                        this.AudioRouteOutputDevice = value;
                        // do a callback to... of IT HAS BEEN CHANGED
                        foreach (DeviceChangedHandler dch in this.audioRouteOutputDevChangeHandlers)
                        {
                            dch(this.AudioRouteOutputDevice);
                        }
                        // save to registry
                        this.configMngr.writeRegistry("AudioRouteOutputDevice", this.AudioRouteOutputDevice.GuidString());
                    }

                }
            }}
        public AudioInputDevice inputDevice {
            get {
                return this.InputDevice;
            }
            set
            {

                {
                    // Same rule as outputDevice, saving the GUID under InputDevice.
                    if (this.InputDevice == null || !InputDevice.Equals(value))        // something has been changed
                    {
                        this.InputDevice = value;
                        // do a callback to... of IT HAS BEEN CHANGED
                        foreach (DeviceChangedHandler dch in inputDevChangeHandlers)
                        {
                            dch(InputDevice);
                        }
                        this.configMngr.writeRegistry("InputDevice", InputDevice.GuidString());
                    }

                } 
            }
        }
        private bool isVirtualManikin=false;

        /*
         * this returns the output device with the given GUID, or the first one
         */ 
        private AudioOutputDevice getOutputDeviceByGuid(string guid)
        {
            // The stored GUID string is compared with each device's GUID text; a missing or stale
            // registry entry matches nothing and falls through to the default.
            List<AudioOutputDevice> devList = getAvailableOutputDevices();
            foreach (AudioOutputDevice device in devList)
            {
                if (device.GuidString().Equals(guid)) return device;
            }

            // Falls back to the first device; with no devices at all there is none.
            return devList.Count > 0 ? devList[0] : null;
        }

        /*
         * this returns the audio route output device with the given GUID, or the first one
         */ 
        private AudioRouteOutputDevice getAudioRouteOutputDeviceByGuid(string guid)
        {
            List<AudioRouteOutputDevice> devList = getAvailableAudioRouteOutputDevices();
            foreach (AudioRouteOutputDevice device in devList)
            {
                if (device.GuidString().Equals(guid)) return device;
            }

            return devList.Count > 0 ? devList[0] : null;
        }

        /*
         * this returns the input device with the given GUID, or the first one */
        private AudioInputDevice getInputDeviceByGuid(string guid)
        {
            List<AudioInputDevice> devList = getAvailableInputDevices();
            foreach (AudioInputDevice device in devList)
            {
                if (device.GuidString().Equals(guid)) return device;
            }

            return devList.Count > 0 ? devList[0] : null;
        }

        /*
         * Method to return a list of AudioOutputDevice that is available.
         */
        public List<AudioOutputDevice> getAvailableOutputDevices()
        {
            List<AudioOutputDevice> retList = new List<AudioOutputDevice>();
            // Each call queries DirectSound again, so the list holds the devices present at that
            // moment.
            DeviceCollection dCA = SlimDX.DirectSound.DirectSound.GetDevices();

            for (int i = 0; i < dCA.Count; i++)
            {
                retList.Add(new AudioOutputDevice(dCA[i]));

            }

            return retList;
        }

        /*
         * Method to return a list of AudioRouteOutputDevice that is available.
         */
        public List<AudioRouteOutputDevice> getAvailableAudioRouteOutputDevices()
        {
            List<AudioRouteOutputDevice> retList = new List<AudioRouteOutputDevice>();
            DeviceCollection dCA = SlimDX.DirectSound.DirectSound.GetDevices();

            for (int i = 0; i < dCA.Count; i++)
            {
                retList.Add(new AudioRouteOutputDevice(dCA[i]));

            }

            return retList;

        }

        /*
         * Method to return a list of AudioInputDevice that is available.
         */
        public List<AudioInputDevice> getAvailableInputDevices()
        {
            List<AudioInputDevice> retList = new List<AudioInputDevice>();
            // Capture devices come from DirectSoundCapture, not DirectSound, so this list differs
            // from the two output lists.
            DeviceCollection dCA = SlimDX.DirectSound.DirectSoundCapture.GetDevices();

            for (int i = 0; i < dCA.Count; i++)
            {
                retList.Add(new AudioInputDevice(dCA[i]));

            }

            return retList;
        }

        /// <summary>
        /// Runs on the monitor thread. Each pass waits one second, then compares the current output
        /// and capture device lists with those of the previous pass. The loop runs at least once
        /// and repeats while UseNewDeviceAutomatically is true.
        /// </summary>
        private void DeviceMonitor()
        {
            DeviceCollection dCOutOld = SlimDX.DirectSound.DirectSound.GetDevices();
            DeviceCollection dCInOld = SlimDX.DirectSound.DirectSoundCapture.GetDevices();

            do
            {
                Thread.Sleep(1000);
                    DeviceCollection dCOutNew = SlimDX.DirectSound.DirectSound.GetDevices();
                    bool missingOld = true;
                    bool stillThere = false;
                    int i = 0;
                    // Scans the new list until it reaches a device whose GUID was absent from the
                    // old list; missingOld stays true only while none of the scanned devices is
                    // the selected one. Example: old {A, B}, new {A, B, C} stops at i = 2 with
                    // stillThere false, so C becomes the output; old {A, B} with B selected and
                    // new {A} finds nothing new and missingOld true, so A is chosen.
                    for (; i < dCOutNew.Count; i++)
                    {
                        missingOld = missingOld && !outputDevice.Guid().Equals(dCOutNew[i].DriverGuid);
                        stillThere = false;
                        for (int j = 0; j < dCOutOld.Count && !stillThere; j++)
                        {
                            stillThere = dCOutOld[j].DriverGuid.Equals(dCOutNew[i].DriverGuid);
                        }
                        if (!stillThere) break;
                    }
                    dCOutOld = dCOutNew;

                    // A newly appeared device takes precedence over the fallback; assigning
                    // through the property fires the handlers and saves the GUID before the master
                    // speaker is reinitialised.
                    if (!stillThere && i < dCOutNew.Count)
                    {
                        outputDevice = new AudioOutputDevice(dCOutNew[i]);
                        VoiceManager.sGet().reinitiateMasterSpeaker();
                    }
                    else if ((missingOld || outputDevice == null) && dCOutNew.Count > 0)
                    {
                        // Fallback: the selected device is gone or none was selected, so the first
                        // device is used; with an empty list nothing changes.
                        outputDevice = new AudioOutputDevice(dCOutNew[0]);
                        VoiceManager.sGet().reinitiateMasterSpeaker();
                    }

                    DeviceCollection dCInNew = SlimDX.DirectSound.DirectSoundCapture.GetDevices();
                    // stillThere is not reset here, but on an empty list the loop never runs and i
                    // < Count fails, so its leftover value cannot select a device.
                    missingOld = true;
                    i = 0;
                    for (; i < dCInNew.Count; i++)
                    {
                        missingOld = missingOld && !inputDevice.Guid().Equals(dCInNew[i].DriverGuid);
                        stillThere = false;
                        for (int j = 0; j < dCInOld.Count && !stillThere; j++)
                        {
                            stillThere = dCInOld[j].DriverGuid.Equals(dCInNew[i].DriverGuid);
                        }
                        if (!stillThere) break;
                    }
                    dCInOld = dCInNew;

                    // Same decision for capture devices, reinitialising the microphone instead of
                    // the master speaker.
                    if (!stillThere && i < dCInNew.Count)
                    {
                        inputDevice = new AudioInputDevice(dCInNew[i]);
                        VoiceManager.sGet().reinitiateMic();
                    }
                    else if ((missingOld || inputDevice == null) && dCInNew.Count > 0)
                    {
                        inputDevice = new AudioInputDevice(dCInNew[0]);
                        VoiceManager.sGet().reinitiateMic();
                    }

            } while (UseNewDeviceAutomatically);
        }

        /// <summary>
        /// Only clears the flag; the thread ends after its current sleep and checks, and it is not
        /// joined.
        /// </summary>
        internal void Stop()
        {
            UseNewDeviceAutomatically = false;
        }
    }

    /// <summary>
    /// The three device classes differ only in type, which gives each device role its own type.
    /// </summary>
    public class AudioInputDevice : AudioDevice
    {
        /*
         * Constructor of the AudioDevice.        
         */
        public AudioInputDevice(DeviceInformation device)
        {
            devInfo = device;
            
        }
    }

    public class AudioOutputDevice : AudioDevice
    {
        /*
         * Constructor of the AudioDevice.        
         */
        public AudioOutputDevice(DeviceInformation device)
        {
            
            devInfo = device;

        }
    }

    public class AudioRouteOutputDevice : AudioDevice
    {
        /*
         * Constructor of the AudioDevice.        
         */
        public AudioRouteOutputDevice(DeviceInformation device)
        {
            devInfo = device;
        }
    }
   
    /// <summary>
    /// Wraps a DirectSound DeviceInformation; a device's identity is its driver GUID.
    /// </summary>
    public abstract class AudioDevice
    {
        protected DeviceInformation devInfo;

        public override string ToString()
        {
            return devInfo.Description;
        }

        public String GuidString()
        {
            return devInfo.DriverGuid.ToString();
        }

        /// <summary>
        /// Equal to another AudioDevice or a raw DeviceInformation with the same driver GUID,
        /// whatever the subclass; e.g. an input and an output wrapper around the same GUID compare
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is AudioDevice)
            {
               return this.devInfo.DriverGuid.Equals(((AudioDevice)obj).devInfo.DriverGuid);
            }
            if (obj is DeviceInformation)
            {
               return this.devInfo.DriverGuid.Equals(((DeviceInformation)obj).DriverGuid);
             }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return devInfo.GetHashCode();
        }
        public Guid Guid()
        {
            return this.devInfo.DriverGuid;
        }
    }
}
