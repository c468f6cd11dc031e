/*
 * Controls speaker mute and volume on two Windows mixer devices, the main output mixer and the AR
 * mixer. The constructor picks each device by comparing a given name with the mixer product names
 * and opens both. It then records the IDs and volume range of the mute and volume controls on each
 * mixer's speaker line. The public methods use those stored IDs to set mute, to set or read the
 * volume clamped to the stored range, or to step the main volume by a tenth of its range. A mixer
 * handle left at IntPtr.Zero makes the methods return false; Dispose closes both handles.
 */
using System; //for IDisposable
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace WaveLib.MixerLib
{
	public class Speaker : IDisposable
	{
		// Private members
		private IntPtr			hOutputMixer;
        /// <summary>
        /// Handle of the AR mixer; every method that takes a master flag uses it when the flag is
        /// false.
        /// </summary>
        private IntPtr hARMixer;

		private string			strMuteControlName;
		private string			strVolumeControlName;

		/// <summary>
		/// These control IDs and bounds are filled only by the lookups the constructor runs after a
		/// successful InitSpeaker; otherwise they stay 0.
		/// </summary>
		private uint			dwMuteControlID;
		private uint			dwVolumeControlID;
		private uint			dwVolumeMin;
		private uint			dwVolumeMax;

        /// <summary>
        /// Set only by MuteSpeaker and UnMuteSpeaker, and only after the mixer call succeeded.
        /// </summary>
        public bool isSpeakerMuted = false;

        private string	strARMuteControlName;
		private string			strARVolumeControlName;

		private uint			dwARMuteControlID;
		private uint			dwARVolumeControlID;
		private uint			dwARVolumeMin;
		private uint dwARVolumeMax;

        public bool isARSpeakerMuted = false;

		// Constructor.
		public Speaker(string outputName = "", string ARName = "")
		{
			this.hOutputMixer = IntPtr.Zero;
            this.hARMixer = IntPtr.Zero;

			// If InitSpeaker fails at any step, none of the four lookups run, so even a mixer that
			// did open keeps zero control IDs and bounds.
			if (InitSpeaker(outputName, ARName))
			{
				// get the particular controls for Mute, Volume
				// all under the Speaker line
				this.GetMasterMuteSpeakerControl(true);
                // Each lookup's bool result is ignored; a failed lookup leaves that mixer's fields
                // unchanged.
                this.GetMasterMuteSpeakerControl(false);

				this.GetMasterVolumeSpeakerControl(true);
                this.GetMasterVolumeSpeakerControl(false);
			}
		}
		
		// Destructor.
		~Speaker()
		{
			this.Dispose();
		}
		
		#region IDisposable Members
		// Method Dispose.
		public void Dispose()
		{
			if(this.hOutputMixer != IntPtr.Zero)
			{
				MixerNative.mixerClose(this.hOutputMixer);
			}
            if (this.hARMixer != IntPtr.Zero)
            {
                MixerNative.mixerClose(this.hARMixer);
            }
		}
		#endregion

		public uint getMaxVolume()
		{
			return this.dwVolumeMax;
		}
		
		public uint getMinVolume()
		{
			return this.dwVolumeMin;
		}

		// Method GetMasterVolumeSpeakerControl();
		private unsafe bool GetMasterVolumeSpeakerControl(bool mainOutputMixer)
		{
			MIXERLINE speakerLine = new MIXERLINE();
			MIXERCONTROL volumeCtrl;
			MIXERLINECONTROLS lineCtrl = new MIXERLINECONTROLS();

			IntPtr pVolumeCtrl = IntPtr.Zero;

            // Starts with the AR mixer and switches to the main one when mainOutputMixer is true.
            var hMixer = hARMixer;

            if (mainOutputMixer)
            {
                hMixer = hOutputMixer;
            }
			if (hMixer == IntPtr.Zero)
			{
				return false;
			}
			
			// try to get the component type : speakers
			speakerLine.cbStruct        = (uint) sizeof(MIXERLINE);
			speakerLine.dwComponentType = (uint) MIXERLINE_COMPONENTTYPES.DST_SPEAKERS;
			
			if (MixerNative.mixerGetLineInfo(hMixer, 
				ref speakerLine, 
				MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINEINFOF_COMPONENTTYPE) != 0)
			{
				// if not, try the destination
				speakerLine.cbStruct        = (uint) sizeof(MIXERLINE);
				// Clearing the component type makes the second query select by the dwDestination
				// index alone.
				speakerLine.dwComponentType = 0;
				speakerLine.dwDestination   = 0;
				
				if (MixerNative.mixerGetLineInfo(hMixer, 
					ref speakerLine, 
					MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINEINFOF_DESTINATION) != 0)
				{
					return false;
				}
			}
			
			// fill the struct lineCtrl
			lineCtrl.cbStruct      = (uint) sizeof(MIXERLINECONTROLS);
			lineCtrl.dwLineID      = speakerLine.dwLineID;
			lineCtrl.dwControlType = MIXERCONTROL_CONTROLTYPE.VOLUME;
			// ONEBYTYPE retrieves one control of dwControlType on dwLineID, so the buffer holds
			// exactly one MIXERCONTROL.
			lineCtrl.cControls     = 1;
			lineCtrl.cbmxctrl      = (uint) Marshal.SizeOf(typeof(MIXERCONTROL));
			
			// allocate memory for the struct to be populated by NT
			pVolumeCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MIXERCONTROL)));
			
			lineCtrl.pamxctrl = pVolumeCtrl;
			
#pragma warning disable 168
			if(MixerNative.mixerGetLineControls(hMixer, 
				ref lineCtrl, 
				MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINECONTROLSF_ONEBYTYPE) != 0)
			{
				if(pVolumeCtrl != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(pVolumeCtrl);
					pVolumeCtrl = IntPtr.Zero;
				}
				
				return false;
			}
#pragma warning restore 168

			// The native call wrote the control into unmanaged memory; it is copied into a managed
			// struct before the buffer is freed below.
			volumeCtrl = (MIXERCONTROL)Marshal.PtrToStructure(pVolumeCtrl, typeof(MIXERCONTROL));

            if (mainOutputMixer)
            {
                this.strVolumeControlName = volumeCtrl.szName;
                // The bounds are kept so SetSpeakerVolume can clamp requests and the step methods
                // can size their step.
                this.dwVolumeMin = volumeCtrl.Bounds.dwMinimum;
                this.dwVolumeMax = volumeCtrl.Bounds.dwMaximum;
                this.dwVolumeControlID = volumeCtrl.dwControlID;
            }
            else
            {
                this.strARVolumeControlName = volumeCtrl.szName;
                this.dwARVolumeMin = volumeCtrl.Bounds.dwMinimum;
                this.dwARVolumeMax = volumeCtrl.Bounds.dwMaximum;
                this.dwARVolumeControlID = volumeCtrl.dwControlID;
            }

			if(pVolumeCtrl != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(pVolumeCtrl);
				pVolumeCtrl = IntPtr.Zero;
			}

			return true;
		}
		
		// Method GetMasterMuteSpeakerControl();
		private unsafe bool GetMasterMuteSpeakerControl(bool mainOutputMixer)
		{
			MIXERLINE speakerLine = new MIXERLINE();
			MIXERCONTROL volumeCtrl;
			MIXERLINECONTROLS lineCtrl = new MIXERLINECONTROLS();
			
			IntPtr pVolumeCtrl ;
			
			pVolumeCtrl = IntPtr.Zero;

            var hMixer = hARMixer;

			if (mainOutputMixer)
            {
                hMixer = hOutputMixer;
            }
			if (hMixer == IntPtr.Zero)
			{
				return false;
			}
			
			// try to get the component type : speakers
			speakerLine.cbStruct        = (uint)sizeof(MIXERLINE);
			speakerLine.dwComponentType = (uint)MIXERLINE_COMPONENTTYPES.DST_SPEAKERS;
			
			// Unlike the volume lookup, there is no fallback to destination 0; a mixer without a
			// speakers line gets no mute control ID.
			if (MixerNative.mixerGetLineInfo(hMixer, 
				ref speakerLine, 
				MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINEINFOF_COMPONENTTYPE) != 0)
			{
				return false;
			}
			
			// fill the struct lineCtrl
			lineCtrl.cbStruct      = (uint) sizeof(MIXERLINECONTROLS);
			lineCtrl.dwLineID      = speakerLine.dwLineID;
			lineCtrl.dwControlType = MIXERCONTROL_CONTROLTYPE.MUTE;
			lineCtrl.cControls     = 1;
			lineCtrl.cbmxctrl      = (uint)Marshal.SizeOf(typeof(MIXERCONTROL));
			
			// allocate memory for the struct to be populated by NT
			pVolumeCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MIXERCONTROL)));
			
			lineCtrl.pamxctrl = pVolumeCtrl;
			
#pragma warning disable 168
			if(MixerNative.mixerGetLineControls(hMixer, 
				ref lineCtrl, 
				MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETLINECONTROLSF_ONEBYTYPE) != 0)
			{
				if(pVolumeCtrl != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(pVolumeCtrl);
					pVolumeCtrl = IntPtr.Zero;
				}
				
				return false;
			}
#pragma warning restore 168
			
			volumeCtrl = (MIXERCONTROL) Marshal.PtrToStructure(pVolumeCtrl,typeof(MIXERCONTROL));

            if (mainOutputMixer)
            {
                // This mute control ID is the one SetMuteSpeaker later writes to for the main
                // mixer.
                this.strMuteControlName = volumeCtrl.szName;
                this.dwMuteControlID = volumeCtrl.dwControlID;
            }
            else
            {
                this.strARMuteControlName = volumeCtrl.szName;
                this.dwARMuteControlID = volumeCtrl.dwControlID;
            }
			
			if(pVolumeCtrl != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(pVolumeCtrl);
			}
			
			return true;
		}
		
		// Method InitSpeaker();
		private bool InitSpeaker(string outputName = "", string ARName = "")
		{
			// step 1: get the number of installed sound cards
			// take the first one
			// based on Query the Set Mixer on the selected Output Device
			int nbSoundCards = MixerNative.mixerGetNumDevs();
            int devIdOutput = 0;
            int devIdAR = 0;

            MIXERCAPS mixerCaps = new MIXERCAPS();
            for (int i = 0; i < nbSoundCards; i++)
            {
                if (MixerNative.mixerGetDevCaps(i, ref mixerCaps, Marshal.SizeOf(mixerCaps)) == MixerNative.MMSYSERR_NOERROR)
                {
                    // Both names are cut to at most 31 characters before comparing, the longest
                    // product name that MIXERCAPS holds. With no match the device ID stays 0; when
                    // several devices match, the last one wins. The default empty name matches
                    // only an empty product name.
                    if (string.Equals(outputName.Substring(0, outputName.Length > 31 ? 31 : outputName.Length), mixerCaps.szPname.Substring(0, mixerCaps.szPname.Length > 31 ? 31 : mixerCaps.szPname.Length)))
                    {
                        devIdOutput = i;
                    }
                    if (string.Equals(ARName.Substring(0, ARName.Length > 31 ? 31 : ARName.Length), mixerCaps.szPname.Substring(0, mixerCaps.szPname.Length > 31 ? 31 : mixerCaps.szPname.Length)))
                    {
                        devIdAR = i;
                    }
                }
            }
			// With no mixer devices the loop never ran, and the method stops before opening
			// anything.
			if (nbSoundCards == 0)
			{
				return false;
			}

            // open the mixer
            if (MixerNative.mixerOpen(out this.hOutputMixer,
                devIdOutput,
                IntPtr.Zero,
                IntPtr.Zero,
                0) != MixerNative.MMSYSERR_NOERROR)
            {
                return false;
            }
			// Get detail to work on.
			if (MixerNative.mixerGetDevCaps((int)this.hOutputMixer, 
				ref mixerCaps,
				Marshal.SizeOf(mixerCaps)) != MixerNative.MMSYSERR_NOERROR)
			{
				// A failure here returns false with hOutputMixer already open; Dispose still
				// closes it because the handle is nonzero.
				return false;
			}

            // open the mixer
            if (MixerNative.mixerOpen(out this.hARMixer,
                devIdAR,
                IntPtr.Zero,
                IntPtr.Zero,
                0) != MixerNative.MMSYSERR_NOERROR)
            {
                // Both handles can refer to the same device, for example when neither name matched
                // and both IDs stayed 0.
                return false;
            }
            // Get detail to work on.
            if (MixerNative.mixerGetDevCaps((int)this.hARMixer,
                ref mixerCaps,
                Marshal.SizeOf(mixerCaps)) != MixerNative.MMSYSERR_NOERROR)
            {
                return false;
            }

            return true;
        }

		private bool SetMuteVoiceSpeaker(uint val)
		{			
			return this.SetMuteSpeaker(val,true);
		}

        private bool SetMuteARSpeaker(uint val)
        {
            return this.SetMuteSpeaker(val, false);
        }

		// Method SetMuteSpeaker();
		private unsafe bool SetMuteSpeaker(uint val,bool master)
		{
			// declare the struct to be filled
			MIXERCONTROLDETAILS mixerControlDetails = new MIXERCONTROLDETAILS();
			MIXERCONTROLDETAILS_BOOLEAN muteStruct	= new MIXERCONTROLDETAILS_BOOLEAN();
			GCHandle gch;

            var hMixer = hARMixer;
            uint controlId = this.dwARMuteControlID;
            if (master)
            {
                hMixer = hOutputMixer;
                controlId = this.dwMuteControlID;
            }

            if (hMixer == IntPtr.Zero)
            {
                return false;
            }
			
			// 1 turns the mute control on and 0 turns it off; the wrappers below pass only these
			// two values.
			muteStruct.fValue = val;

			// Pinning a boxed copy of the struct gives a fixed address for the native call; the
			// handle is freed on both return paths.
			gch = GCHandle.Alloc(muteStruct, GCHandleType.Pinned);

			// Set the values for the MIXERCONTROLDETAILS structure
			mixerControlDetails.cbStruct = (uint) sizeof(MIXERCONTROLDETAILS);
			mixerControlDetails.dwControlID = controlId;
			// One channel and no multiple items means a single value is set for the whole control.
			mixerControlDetails.cChannels = 1;
			mixerControlDetails.cMultipleItems = 0;
			mixerControlDetails.cbDetails = (uint) sizeof(MIXERCONTROLDETAILS_BOOLEAN);
			mixerControlDetails.paDetails = gch.AddrOfPinnedObject();

			if (MixerNative.mixerSetControlDetails(hMixer,
				ref mixerControlDetails,
				MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_SETCONTROLDETAILSF_VALUE) != MixerNative.MMSYSERR_NOERROR)
			{
				if( gch.IsAllocated )
					gch.Free();
				
				return false;
			}

			if( gch.IsAllocated )
				gch.Free();
			
			return true;

		}

		// Method MuteSpeaker();
		public bool MuteSpeaker()
		{
            if (this.SetMuteVoiceSpeaker(1))
            {
                // The flag changes only after the mixer accepted the request.
                this.isSpeakerMuted = true;
                return true;
            }
            return false;
		}

        public bool MuteARSpeaker()
        {
            // Returns the mixer result directly and updates no flag.
            return this.SetMuteARSpeaker(1);
        }

		// Method UnMuteSpeaker();
		public bool UnMuteSpeaker()
		{
            if (this.SetMuteVoiceSpeaker(0))
            {
                this.isSpeakerMuted = false;
                return true;
            }
            return false;
        }

        public bool UnMuteARSpeaker()
        {
            return this.SetMuteARSpeaker(0);
        }

        public bool SetMasterSpeakerVolume(uint volume)
		{
			return this.SetSpeakerVolume(volume,true);
		}

        public bool SetARSpeakerVolume(uint volume)
        {
            return this.SetSpeakerVolume(volume, false);
        }

		public unsafe bool SetSpeakerVolume(uint volume, bool master)
		{
			GCHandle gch;
			MIXERCONTROLDETAILS mixerControlDetails = new MIXERCONTROLDETAILS();
			MIXERCONTROLDETAILS_UNSIGNED uDetails	= new MIXERCONTROLDETAILS_UNSIGNED();

            var hMixer = hARMixer;
            uint maxVol = this.dwARVolumeMax;
            uint minVol = this.dwARVolumeMin;
            uint controlId = this.dwARVolumeControlID;

            if (master)
            {
                hMixer = hOutputMixer;
                maxVol = this.dwVolumeMax;
                minVol = this.dwVolumeMin;
                controlId = this.dwVolumeControlID;
            }

            if (hMixer == IntPtr.Zero)
            {
                return false;
			}
			
			// check for maximum and minimum
			volume = (volume > maxVol) ? maxVol : volume;
			volume = (volume < minVol) ? minVol : volume;
			
			uDetails.dwValue = volume;
			gch = GCHandle.Alloc(uDetails,GCHandleType.Pinned);
			
			// Set the values for the MIXERCONTROLDETAILS structure
			mixerControlDetails.cbStruct			= (uint) sizeof(MIXERCONTROLDETAILS);
			mixerControlDetails.dwControlID			= controlId;
			mixerControlDetails.cChannels			= 1;
			mixerControlDetails.cMultipleItems 		= 0;
			mixerControlDetails.cbDetails			= (uint) sizeof(MIXERCONTROLDETAILS_UNSIGNED);
			mixerControlDetails.paDetails			= gch.AddrOfPinnedObject();

			if (MixerNative.mixerSetControlDetails((IntPtr) hMixer,
				ref mixerControlDetails,
				MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_SETCONTROLDETAILSF_VALUE) != MixerNative.MMSYSERR_NOERROR)
			{
				if( gch.IsAllocated )
						gch.Free();
				
				return false;
			}

			if( gch.IsAllocated )
				gch.Free();
			
			return true;
						
		}

		/// <summary>
		/// Reads the main mixer's volume control only; val is written only on success.
		/// </summary>
		public unsafe bool GetMasterSpeakerVolume(ref uint val)
		{		
			if( hOutputMixer == IntPtr.Zero )
			{
				return false;
			}
			
			IntPtr pDetails = IntPtr.Zero;         
			// The driver writes one MIXERCONTROLDETAILS_UNSIGNED into this unmanaged buffer, which
			// is read back with PtrToStructure and freed on both paths.
			pDetails = Marshal.AllocHGlobal( sizeof(MIXERCONTROLDETAILS_UNSIGNED) );  
			
			MIXERCONTROLDETAILS mixerControlDetails = new MIXERCONTROLDETAILS();

			// Set the values for the MIXERCONTROLDETAILS structure
			mixerControlDetails.cbStruct			= (uint) sizeof(MIXERCONTROLDETAILS);
			mixerControlDetails.dwControlID			= this.dwVolumeControlID;
			mixerControlDetails.cChannels			= 1;
			mixerControlDetails.cMultipleItems		= 0;
			mixerControlDetails.cbDetails			= (uint) sizeof(MIXERCONTROLDETAILS_UNSIGNED);
			mixerControlDetails.paDetails			= pDetails;

			if (MixerNative.mixerGetControlDetails(this.hOutputMixer,
				ref mixerControlDetails,
				MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETCONTROLDETAILSF_VALUE) != MixerNative.MMSYSERR_NOERROR)
			{
				if( pDetails != IntPtr.Zero )
				{
					Marshal.FreeHGlobal(pDetails);
				}
				
				return false;
			}

			MIXERCONTROLDETAILS_UNSIGNED vol = (MIXERCONTROLDETAILS_UNSIGNED) Marshal.PtrToStructure(pDetails, typeof(MIXERCONTROLDETAILS_UNSIGNED));      
			
			val = vol.dwValue;
			
			if( pDetails != IntPtr.Zero )
			{
				Marshal.FreeHGlobal(pDetails);
			}
			
			return true;
		}

		public bool IncreaseMasterSpeakerVol()
		{
			// The step is a tenth of the range, so 0 to 65535 gives 6553. The sum may pass the
			// maximum, but SetMasterSpeakerVolume clamps it.
			uint incVol = (this.dwVolumeMax - this.dwVolumeMin) / 10;
			uint vol = 0;

			if(GetMasterSpeakerVolume(ref vol))
			{
				if(SetMasterSpeakerVolume(vol + incVol))
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return false;
		}

		public bool DecreaseMasterSpeakerVol()
		{
			uint decVol = (this.dwVolumeMax - this.dwVolumeMin) / 10;
			uint vol = 0;

			// get the current volume
			if(GetMasterSpeakerVolume(ref vol))
			{
				// Raising vol to at least the step keeps the unsigned subtraction from wrapping
				// below 0. At 3000 with a step of 6553, vol becomes 6553 and the volume is set to
				// 0.
				vol = (decVol > vol) ? decVol : vol;
				if(SetMasterSpeakerVolume(vol - decVol))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}

        /// <summary>
        /// Same read as GetMasterSpeakerVolume, but for either mixer as selected by master; val is
        /// written only on success.
        /// </summary>
        public unsafe bool GetSpeakerVol(ref uint val, bool master)
        {

            var hMixer = hARMixer;
            uint controlId = this.dwARVolumeControlID;

            if (master)
            {
                hMixer = hOutputMixer;
                controlId = this.dwVolumeControlID;
            }

            if (hMixer == IntPtr.Zero)
            {
                return false;
            }

            IntPtr pDetails = IntPtr.Zero;
            pDetails = Marshal.AllocHGlobal(sizeof(MIXERCONTROLDETAILS_UNSIGNED));

            MIXERCONTROLDETAILS mixerControlDetails = new MIXERCONTROLDETAILS();

            // Set the values for the MIXERCONTROLDETAILS structure
            mixerControlDetails.cbStruct = (uint)sizeof(MIXERCONTROLDETAILS);
            mixerControlDetails.dwControlID = controlId;
            mixerControlDetails.cChannels = 1;
            mixerControlDetails.cMultipleItems = 0;
            mixerControlDetails.cbDetails = (uint)sizeof(MIXERCONTROLDETAILS_UNSIGNED);
            mixerControlDetails.paDetails = pDetails;

            if (MixerNative.mixerGetControlDetails(hMixer,
                ref mixerControlDetails,
                MixerNative.MIXER_OBJECTF_HMIXER | MixerNative.MIXER_GETCONTROLDETAILSF_VALUE) != MixerNative.MMSYSERR_NOERROR)
            {
                if (pDetails != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pDetails);
                }

                return false;
            }

            MIXERCONTROLDETAILS_UNSIGNED vol = (MIXERCONTROLDETAILS_UNSIGNED)Marshal.PtrToStructure(pDetails, typeof(MIXERCONTROLDETAILS_UNSIGNED));

            val = vol.dwValue;

            if (pDetails != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pDetails);
            }

            return true;
        }
    }
}
