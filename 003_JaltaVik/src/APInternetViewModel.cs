using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using UnifiedTools;

namespace JaltaVik
{
  /// <summary>
  /// Lets the user specify new network addresses
  /// </summary>
  class APInternetViewModel : WizardStep
  {
    /// <summary>
    /// Set once in the constructor; when false, no static DHCP reservation is ever deleted or added
    /// and the manikin IP is ignored by validation.
    /// </summary>
    private bool isManikinFound;
    private IPAddress currentManikinIP;
    private string currentManikinMacAddress;
    private IPAddress currentRouterIP;

    private List<StaticDhcpEntry> staticDhcpEntries;

    private IRouterData routerData;

    private string staticDhcpMessage;

    private string validationText;
    
    #region Wizardstep overrides
    public override string Title
    {
      get
      {
        return Localization.Translate("Change network addresses");
      }
    }
    #endregion

    #region Segment Ip
    private string segmentIP;
    #endregion

    #region Manikin Ip
    private string manikinIP;
    #endregion

    #region New Ip addresses
    /// <summary>
    /// Always built from the constant fourth quad, so only the segment typed by the user can move
    /// the router address.
    /// </summary>
    private IPAddress NewRouterIP
    {
      get
      {
        return AssembleIPAddress(Constants.RouterIP);
      }
    }

    private IPAddress NewManikinIP
    {
      get
      {
        // Falls back to the constant manikin quad when the typed text is not a byte, e.g. "300" or
        // "".
        return AssembleIPAddress(manikinIP, Constants.ManikinIP);
      }
    }
    #endregion

    #region Will Changes
    public bool IsRouterIPChanged
    {
      get
      {
        // Compared as strings so that two separately built IPAddress instances with the same bytes
        // count as equal.
        return NewRouterIP.ToString() != currentRouterIP.ToString();
      }
    }

    private bool IsManikinIPChanged
    {
      get
      {
        return NewManikinIP.ToString() != currentManikinIP.ToString();
      }
    }
    #endregion

    public APInternetViewModel(IRouterData routerData, bool isManikinFound, IPAddress manikinIPAddress)
    {
      this.routerData = routerData;

      // note: save current. all data is checked further when we need it. only a few datas are checked in this method:
      // RouterIP and segmentIP
      currentRouterIP = routerData.IP;
      currentManikinIP = manikinIPAddress;
      
      this.isManikinFound = isManikinFound;

      // Use the current parameters as default
      byte[] ipBytes = currentRouterIP.GetAddressBytes();
      segmentIP = ipBytes[2].ToString();

      ipBytes = manikinIPAddress.GetAddressBytes();
      // Runs before the static DHCP scan, which may overwrite this quad with the reserved address.
      manikinIP = ipBytes[3].ToString();
      
      Log.Info("ManikinIP: {0}. Will be changed={1}", NewManikinIP, IsManikinIPChanged);
      Log.Info("RouterIP: {0}. Will be changed={1}", NewRouterIP, IsRouterIPChanged);
      // The MAC is what ties the simulator to a reservation; an empty result means no entry can
      // match and no reservation can be added.
      currentManikinMacAddress = NetworkTools.GetMACAddress(currentManikinIP);
      Log.Info("Mac address for the simulator at {0} is {1}", currentManikinIP, currentManikinMacAddress);

      // We set this field to be editable only if these conditions are met:
      // - A simulator already reserves the new IP address
      // - The current IP address is different from the new IP
      staticDhcpMessage = null;

      // Grab static dhcp entries so they can be deleted later
      // Check if patient simulator is at a static dhcp address already and show static dhcp message if that adress does not match the patient simulators current address
      staticDhcpEntries = routerData.StaticDhcpEntries;
      // Every entry is visited; if several carry the simulator MAC, the last one decides the
      // manikin quad and message.
      foreach (StaticDhcpEntry sde in staticDhcpEntries)
      {
        // The rest of code rely on current manikin IP address when assembling new manikin IP address.
        // So keep this logic!
        if (currentManikinMacAddress == sde.MAC)
        {
          // Set before the router check below, which may clear it again.
          isManikinIPFixed = true;

          // A simulator is already at a static dhcp reserved address. Show message if it does not match the current address
          if (sde.IP != manikinIPAddress.ToString())
          {
            byte[] stucIPBytes = IPAddress.Parse(sde.IP).GetAddressBytes();
            manikinIP = stucIPBytes[3].ToString();
            staticDhcpMessage = Localization.Translate("The simulator IP is currently {0}", currentManikinIP);
            Log.Info(staticDhcpMessage);
          }
        }
      }
      Log.Info("IsManikinIPFixed = {0}", isManikinIPFixed);

      // Disable fixed ip, if the router ip is changed
      if (IsRouterIPChanged)
      {
        Log.Info("Changing IsManikinIPFixed to false because the router ip has changed");
        // A reservation in the old segment would not fit the new one, so fixing is turned off and
        // EnableIsManikinIPFixed stays false.
        isManikinIPFixed = false;
      }
    }

    public string StaticDhcpMessage
    {
      get
      {
        return staticDhcpMessage;
      }
    }

    /// <summary>
    /// Is the manikin found?
    /// </summary>
    public bool IsManikinFound
    {
      get
      {
        return isManikinFound;
      }
    }

    /// <summary>
    /// Create an IPAddress based on the whatever is entered in the GUI
    /// </summary>
    /// <param name="fourth">Fourth quad as it was entered in the GUI (or original if nothing was)</param>
    /// <param name="defaultFourth">Default fourth quad in case fourth string does not parse</param>
    /// <returns>Resulting ip address</returns>
    private IPAddress AssembleIPAddress(string fourth, byte defaultFourth)
    {
      byte newFourth;
      if (!byte.TryParse(fourth, out newFourth))
      {
        // The default is still combined with the current segment text, not with the original
        // router segment.
        return AssembleIPAddress(defaultFourth);
      }

      return AssembleIPAddress(newFourth);
    }

    /// <summary>
    /// Create an IPAddress based on the whatever is entered in the GUI
    /// </summary>
    /// <param name="fourth">Fourth quad</param>
    /// <returns>Resulting ip address</returns>
    private IPAddress AssembleIPAddress(byte fourth)
    {
      byte[] ipBytes = new byte[] { Constants.NetworkIP[0], Constants.NetworkIP[1], 0, 0 };

      byte segmentIpByte;
      // An unparsable segment falls back to Constants.SegmentIP, so the built address is always
      // valid even while the input is not.
      if (!byte.TryParse(SegmentIP, out segmentIpByte))
      {
        segmentIpByte = Constants.SegmentIP;
      }

      ipBytes[2] = segmentIpByte;
      ipBytes[3] = fourth;

      return new IPAddress(ipBytes);
    }

    /// <summary>
    /// Create data to apply apply after closing this window
    /// </summary>
    /// <param name="newManikinIP">null the ip address to use after restarting the manikin</param>
    /// <param name="lanString">lan post data</param>
    /// <param name="staticDhcpDeleteString">Delete static dhcp post data</param>
    /// <param name="staticDhcpAddApplyString">Add static dhcp post data</param>
    public void CreateApplyData(out IPAddress newManikinIP, out string lanString, out string staticDhcpDeleteString, out string staticDhcpAddApplyString)
    {
      // IPAddress.Any marks "no simulator"; callers receive it whenever isManikinFound is false.
      newManikinIP = IPAddress.Any;
      if (isManikinFound)
      {
        newManikinIP = NewManikinIP;
      }

      // lan string is the new ip addresses for the router
      lanString = routerData.CreateLanApplyData(NewRouterIP, Constants.SubnetMask, IPAddress.Any, AssembleIPAddress(Constants.DhcpIPStart), AssembleIPAddress(Constants.DhcpIPEnd), DhcpModeEnum.Server);
      Log.Info("Created lan submit string: {0}", lanString);

      // if manikin is not at the manikin fixed address, we must remove it 
      if (isManikinFound)
      {
        if (staticDhcpEntries.Count > 0)
        {
          // Any existing reservation causes a full delete, including reservations belonging to
          // other devices.
          staticDhcpDeleteString = routerData.CreateDeleteStaticDhcpApplyData();
        }
        else
        {
          staticDhcpDeleteString = null;
        }

        if (isManikinIPFixed)
        {
          if (!String.IsNullOrEmpty(currentManikinMacAddress))
          {
            staticDhcpAddApplyString = routerData.CreateAddStaticDhcpApplyData(newManikinIP, currentManikinMacAddress);
          }
          else
          {
            staticDhcpAddApplyString = null;
          }

          // Special case. if the simulator already is at this ip address and there aren't any other devices at the same address, clear both static dhcp apply data
          if ((staticDhcpEntries.Count == 1 && staticDhcpEntries[0].IP == newManikinIP.ToString()) && 
              (staticDhcpEntries[0].MAC == currentManikinMacAddress )
              )
          {
            Log.Info("Clearing static dhcp submit strings because there were no changes");
            staticDhcpAddApplyString = null;
            staticDhcpDeleteString = null;
          }
        }
        else
        {
          // Delete may still be sent here, so unfixing removes existing reservations without
          // adding one.
          staticDhcpAddApplyString = null;
        }
      }
      else
      {
        Log.Info("Simulator was not found, so no static dhcp reservations has been cleared or added");
        staticDhcpDeleteString = null;
        staticDhcpAddApplyString = null;
      }
      Log.Info("Created static dhcp delete submit string: {0}", staticDhcpDeleteString);
      Log.Info("Created static dhcp apply submit string: {0}", staticDhcpAddApplyString);
    }

    public override void Start(CancellationToken cancellationToken)
    {
      // Runs once on entry so Next reflects the defaults computed in the constructor.
      IsReadyForNext = Validate();
    }
    /// <summary>
    /// Warning if new IP addresses are overlapping with the old router
    /// </summary>
    public string ValidationText
    {
      get
      {
        return validationText;
      }
      set
      {
        if (validationText == value)
        {
          return;
        }

        validationText = value;
        NotifyPropertyChanged(() => ValidationText);
      }
    }

    private bool Validate()
    {
      // Cleared first so the messages below are rebuilt from scratch on each call.
      ValidationText = null;

      byte ipByte;
      if (!NetworkTools.ParseIPByte(segmentIP, out ipByte, 0, 255))
      {
        ValidationText = Localization.Translate("Router IP must be a number between 0 and 255");
        return false;
      }

      // The manikin quad is only range-checked when it will actually be reserved.
      if ((isManikinFound == true) && (IsManikinIPFixed == true) && !NetworkTools.ParseIPByte(manikinIP, out ipByte, Constants.ManikinIPStart, Constants.ManikinIPEnd))
      {
        ValidationText = Localization.Translate("Patient simulator IP must be a number between {0} and {1}", Constants.ManikinIPStart, Constants.ManikinIPEnd);
        return false;
      }

      // The messages from here on are warnings only; the method returns true after them.
      if (IsRouterIPChanged)
      {
        ValidationText = Localization.Translate("Current router address is {0}.", currentRouterIP);
      }

      // Generate further warning messages, if necessary
      if (isManikinFound && IsManikinIPFixed && IsManikinIPChanged)
      {
        if (ValidationText != null)
        {
          ValidationText += Environment.NewLine;
        }

        ValidationText += Localization.Translate("Current simulator address is {0}.", currentManikinIP);
      }

      if (IsRouterIPChanged && isManikinFound)
      {
        if (ValidationText != null)
        {
          ValidationText += Environment.NewLine;
        }

        ValidationText += Localization.Translate("Patient simulator address cannot be specified when the router IP is about to change.");
      }
      return true;
    }


    /// <summary>
    /// The third quad in the ip address
    /// </summary>
    public string SegmentIP
    {
      get
      {
        return segmentIP;
      }
      set
      {
        if (segmentIP == value)
        {
          return;
        }

        segmentIP = value;

        // Once the segment differs from the router's current one, fixing is forced off; reverting
        // the segment does not turn it back on.
        if (IsRouterIPChanged)
        {
          isManikinIPFixed = false;
        }

        IsReadyForNext = Validate();

        // EnableIsManikinIPFixed depends on the segment, so the view is notified of it as well.
        NotifyPropertyChanged(() => IsManikinIPFixed);
        NotifyPropertyChanged(() => EnableIsManikinIPFixed);
        NotifyPropertyChanged(() => SegmentIP);
      }
    }

    /// <summary>
    /// The fourth quad in the ip address
    /// </summary>
    public string ManikinIP
    {
      get
      {
        return manikinIP;
      }
      set
      {
        if (manikinIP == value)
        {
          return;
        }

        manikinIP = value;

        IsReadyForNext = Validate();
        NotifyPropertyChanged(() => ManikinIP);
      }
    }

    /// <summary>
    /// Enable changing wether ip is fixed or not
    /// </summary>
    public bool EnableIsManikinIPFixed
    {
      get
      {
        return !IsRouterIPChanged;
      }
    }
    private bool isManikinIPFixed;
    /// <summary>
    /// Is the patient simulator IP address fixed - that is if we should set static dhcp
    /// </summary>
    public bool IsManikinIPFixed
    {
      get
      {
        return isManikinIPFixed;
      }
      set
      {
        if (isManikinIPFixed == value)
        {
          return;
        }

        isManikinIPFixed = value;
        IsReadyForNext = Validate();
        NotifyPropertyChanged(() => IsManikinIPFixed);
      }
    }
  }
}
