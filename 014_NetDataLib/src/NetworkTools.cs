using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using NetDataLib;

/**
 * @brief Methods for analyzing and solving network problems.
 * 
 * This namespace is for low-level networking issues, as defined below.
 * For higher levels of abstraction, see for example NetCommonLib.HostNameInfo.
 */
namespace NetDataLib
{
  public static class NetworkTools
  {
    public enum ReachableResult { Reachable = 0, Unreachable, WaitOnRemoteAddress, WaitOnLocalAddress }


    #region Mask and subnet

    /// <summary>
    /// Both addresses are masked the same way, so byte order does not matter as long as all three
    /// use ToInt.
    /// </summary>
    static public bool IsSameSubNet(IPAddress ip1, IPAddress ip2, IPAddress mask)
    {
      uint umask = ToInt(mask);
      uint uip1 = ToInt(ip1);
      uint uip2 = ToInt(ip2);
      uint v1 = uip1 & umask;
      uint v2 = uip2 & umask;

      return v1 == v2;
    }

    /// <summary>
    /// Reads the first four bytes with byte 0 as the lowest, matching how IPAddress(long) takes its
    /// value, so new IPAddress(ToInt(a)) gives back a; an address under four bytes throws.
    /// </summary>
    static public uint ToInt(IPAddress address)
    {
      var bytes = address.GetAddressBytes();

      uint v = (uint) bytes[3] << 24
               | (uint) bytes[2] << 16
               | (uint) bytes[1] << 8
               | bytes[0];

      return v;
    }

    /// <summary>
    /// True for 169.254.x.x; only the first two bytes are checked.
    /// </summary>
    static public bool IsLinkLocal(IPAddress ip)
    {
      var bytes = ip.GetAddressBytes();

      return bytes[0] == 0xa9
             && bytes[1] == 0xfe;
    }

    // 172.26.0.0/16
    static public IPAddress LinkBoxIPv4Mask { get { return new IPAddress(new byte[] { 0xff, 0xff, 0x00, 0x00 }); } }
    static public IPAddress LinkBoxIPv4Network { get { return new IPAddress(new byte[] { 0xac, 0x1a, 0x00, 0x00 }); } }

    /// <summary>
    /// Non-IPv4 addresses are never compatible; only the first two bytes are compared.
    /// </summary>
    static public bool IsLinkBoxCompatible(IPAddress ip)
    {
      if(ip.AddressFamily != AddressFamily.InterNetwork)
        return false;

      byte[] ips = ip.GetAddressBytes();

      bool is172 = (0xac == ips[0]);
      bool is26 = (0x1a == ips[1]);

      return is172 && is26;
    }

    #endregion

    #region Network interface

    /// <summary>
    /// Gives null instead of throwing for a null, down or non-IPv4 adapter, or when the properties
    /// cannot be read.
    /// </summary>
    static public IPv4InterfaceProperties GetIPv4PropFromInterface(NetworkInterface nic)
    {
      if(null == nic)
        return null;

      if (nic.OperationalStatus != OperationalStatus.Up)
        return null;

      if (!nic.Supports(NetworkInterfaceComponent.IPv4))
        return null;

      try
      {
        var prop = nic.GetIPProperties();
        if(null == prop)
          return null;

        return prop.GetIPv4Properties();
      }
      catch (NetworkInformationException)
      {
        return null;
      }
    }

    /// <summary>
    /// Compares against every unicast address on every given adapter, whatever its state.
    /// </summary>
    static public bool IsLocalHost(NetworkInterface[] nifs, IPAddress address)
    {
      foreach (NetworkInterface nic in nifs)
      {
        var props = nic.GetIPProperties();
        if (null != props)
        {
          foreach (var unicast in props.UnicastAddresses)
          {
            if (unicast.Address.Equals(address))
              return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Matches on the IPv4 interface index; adapters that are down or lack IPv4 are skipped, so
    /// null can mean either no match or not usable.
    /// </summary>
    static public NetworkInterface FindNetworkInterface(NetworkInterface[] networkInterfaces, int networkInterfaceIndex)
    {
      foreach (NetworkInterface nic in networkInterfaces)
      {
        IPv4InterfaceProperties v4prop = GetIPv4PropFromInterface(nic);
        if (null != v4prop && networkInterfaceIndex == v4prop.Index)
          return nic;
      }


      return null;
    }

    #endregion




    /// <summary>
    /// True only if the registry lists "Alternate_" plus this id among ActiveConfigurations; a
    /// missing key or value gives false.
    /// </summary>
    private static bool HasAlternate(string nicid)
    {
      bool res = false;
      var hklm = Registry.LocalMachine;

      // Opened read-only; the key path depends on the adapter id.
      var subkey = hklm.OpenSubKey(
        @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\" + nicid, false);
      if (null != subkey)
      {
        var temp = subkey.GetValue("ActiveConfigurations", null);
        subkey.Close();

        if (null == temp)
          return false;

        // Different builds return different types ...
        string[] actives = (temp is string) ? new string[] {temp as string} : temp as string[];
        if (null == actives)
          return false;

        foreach (string active in actives)
        {
          if (null != active && "Alternate_" + nicid == active)
          {
            res = true;
          }
        }
      }

      // Closes the LocalMachine root handle too, on every path that reaches here.
      hklm.Close();

      return res;
    }

    #region Subnet mask utilities

    /// <summary>
    /// http://tools.ietf.org/html/rfc790 section "Specification of Interconnection System Layout: Internet Addresses"
    /// </summary>
    static private IPAddress GetDefaultSubnetMaskFromIPv4(IPAddress address)
    {
      // If the high order bit is zero, the internet address is in Class A.
      // If the high order bits are 10, the internet address is in Class B.
      // If the high order bits are 110, the internet address is in Class C                
      byte firstByte = address.GetAddressBytes()[0];

      // Class A.
      if ((firstByte & (byte)0x80) == 0)
      {
        return new IPAddress(new byte[] { 0xff, 0x00, 0x00, 0x00 });
      }

      // Class B.
      if ((firstByte & (byte)0xc0) == 0x80)
      {
        return new IPAddress(new byte[] { 0xff, 0xff, 0x00, 0x00 });
      }

      // Every other first byte, including the class D and E ranges, gets 255.255.255.0.
      return new IPAddress(new byte[] { 0xff, 0xff, 0xff, 0x00 });
    }

    #endregion

    #region Subnet and other address utilities

    /// <summary>
    /// Checks whether remoteAddress sits on a subnet of networkInterface; the out values are only
    /// meaningful for the cases that set them.
    /// </summary>
    public static ReachableResult IsReachable(
      NetworkInterface networkInterface,
      IPAddress remoteAddress,
      out IPAddress adapterAddress,
      out IPAddress suggestedMask,
      out IPAddress suggestedAddress)
    {
      // The outputs start as IPAddress.Any, and the suggestions stay that way unless Unreachable
      // is returned.
      adapterAddress = IPAddress.Any;
      suggestedMask = IPAddress.Any;
      suggestedAddress = IPAddress.Any;

      // Loopback is taken as reachable without looking at the adapter.
      if (IPAddress.IsLoopback(remoteAddress))
      {
        Log.Info("{0} is always reachable", remoteAddress);
        return ReachableResult.Reachable;
      }

      var properties = networkInterface.GetIPProperties();
      if (null == properties)
      {
        throw new ApplicationException(
          string.Format("Unable to get network properties for interface {0}", networkInterface.Name));
      }

      foreach (var uni in properties.UnicastAddresses)
      {
        var address = uni.Address;

        // only consider ipv4 addresses
        if (address.AddressFamily != AddressFamily.InterNetwork)
          continue;

        // Should have a valid mask
        var mask = uni.IPv4Mask;

        // Ends as the last IPv4 address tried, which the link-local tests below use.
        adapterAddress = address;

        var sameSubnet = IsSameSubNet(address, remoteAddress, mask);
        Log.Info("Is {0} on same subnet as {1} with mask {2} ? : {3}", address, remoteAddress, mask, sameSubnet);
        if (sameSubnet)
        {
          return ReachableResult.Reachable;
        }
      }


      Log.Info("Detected address {0} was not on same subnet as network interface {1}", remoteAddress, networkInterface.Name);

      // The remote device is not reachable on any of the subnets of networkInterface.
      // There are two additional special cases which are expensive / hard to find out so we just assume:
      // 1. The remote address is a link local address (169.254.x.x) which currently has no dhcp
      //    We assume it will get dhcp soon and then be reachable (since we found a networkInterface which is on the right network)
      //    We don't test for special cases otherwise since we have no other way of trying them reliably as they don't depend
      //    on subnet mask.
      // 2. Our local networkInterface has a "custum configured" address in the 169.254.x.x range.
      //    Then we don't even need a mask, so we just assume (abd hope) that it will resolve the issue when the correct mask
      //    is detected later

      bool isRemoteLinkLocal = IsLinkLocal(remoteAddress);
      // When the adapter has no IPv4 address this tests IPAddress.Any, which is not link-local.
      bool isAdapterAddressLinkLocal = IsLinkLocal(adapterAddress);
      // Read from the registry only after the subnet check failed.
      bool hasAlternate = HasAlternate(networkInterface.Id);
  
      Log.Info("Detected address {0} is a link local address = {1}", remoteAddress, isRemoteLinkLocal);
      Log.Info("Local adapter address {0} is a link local address = {1}", adapterAddress, isAdapterAddressLinkLocal);
      Log.Info("Local adapter has an alternate configuration = {0}", hasAlternate);

      // Checked before the local-address case, so a link-local remote without an alternate config
      // always wins.
      if (isRemoteLinkLocal && !hasAlternate)
      {
        Log.Info("Detected address {0} is a link-local address, and our network interface {1} does not have an alternate configuration, so we assume the remote address will soon get its DHCP address", remoteAddress, networkInterface.Name);
        return ReachableResult.WaitOnRemoteAddress;
      }

      if (isAdapterAddressLinkLocal && hasAlternate)
      {
        Log.Info("Detected that our network interface {0} has a link local address {1} and has an alternate configuration, so we need to wait until the network interface has obtained the alternate configuration", networkInterface.Name, adapterAddress);
        return ReachableResult.WaitOnLocalAddress;
      }


      // if we reach this point we have tried everything but this method

      suggestedMask = GetDefaultSubnetMaskFromIPv4(remoteAddress);
      // The suggestion keeps the remote network part with the default class mask and randomizes
      // the host part.
      suggestedAddress = SuggestAddress(remoteAddress, suggestedMask);

      Log.Info("Not reachable, suggesting address {0} instead", suggestedAddress);

      return ReachableResult.Unreachable;
    }

    /// <summary>
    /// Keeps the network bits of address and fills the host bits at random, retrying until the
    /// result differs from address.
    /// </summary>
    public static IPAddress SuggestAddress(IPAddress address, IPAddress mask)
    {
      // IPAddress.Any and Broadcast are compared by reference, so equal values held in other
      // instances pass this check.
      if(IPAddress.Any == mask || IPAddress.Broadcast == mask || AddressFamily.InterNetwork != mask.AddressFamily)
        throw new ArgumentOutOfRangeException("mask");

      if(IPAddress.Any == address || IPAddress.Broadcast == address || AddressFamily.InterNetwork != address.AddressFamily)
        throw new ArgumentOutOfRangeException("address");

      var rnd = new Random();
      uint suggestedAddress = ToInt(address);
      uint fmask = ToInt(mask);
      IPAddress ret = IPAddress.Any;

      for (;;)
      {
        // Random.Next is never negative, so the top bit of test is always 0; with ToInt's byte
        // order that bit falls in the last byte.
        uint test = (uint)rnd.Next();
        uint v = (suggestedAddress & fmask) | (test & ~fmask);

        // Keep generating until the new address does not match the old one
        if (v != suggestedAddress)
        {
          ret = new IPAddress(v);
          break;
        }
      }

      return ret;
    }

    /// <summary>
    /// Pings all addresses at once and returns the first that answers, or null when none does.
    /// </summary>
    public static IPAddress PingToFindBestIP(int timeout, List<IPAddress> list)
    {
      if (null == list || 0 == list.Count)
        throw new ApplicationException("PingToFindBestIP called with null/empty argument");

      Log.Info("Ping to find best address among: {0}", string.Join(", ", list.ConvertAll((i) => i.ToString()).ToArray()));

      // Loopback in the list wins without pinging.
      if (list.Contains(IPAddress.Loopback))
      {
        Log.Info("Ping skipped since loopback is preferred");
        return IPAddress.Loopback;
      }


      var count = list.Count;
      // Signalled once every ping has completed or failed to start.
      AutoResetEvent ev = new AutoResetEvent(false);
      IPAddress best = null;

      var w = new Stopwatch();
      w.Start();

      foreach (var addr in list)
      {
        var pinger = new Ping();

        // Completions may run on other threads; count and best are changed here without locking.
        pinger.PingCompleted += (o, args) =>
      {
        var localAddr = args.UserState as IPAddress;
        var status = null == args.Reply ? IPStatus.Unknown : args.Reply.Status;

        Log.Info("Ping returned from {0} at time {1} with status {2}", localAddr, (int)w.ElapsedMilliseconds, status.ToString());

        // Only the first success is kept; later ones are ignored.
        if (null == best && IPStatus.Success == status)
        {
          best = localAddr;
        }

        if (--count <= 0)
          ev.Set();
      };

        try
        {
          pinger.SendAsync(addr, timeout, addr);
        }
        catch (Exception ex)
        {
          Log.Info("Ping failed with exception {0}", ex.ToString());

          // A ping that fails to start still counts down so the wait can end early.
          if (--count <= 0)
            ev.Set();
        }
      }

      // Waits at most five times the ping timeout; pings still running then are not waited for.
      ev.WaitOne(5 * timeout);

      Log.Info("Best address is: {0}", best);

      return best;
    }


    /// <summary>
    /// Non-blocking connect: WSAEWOULDBLOCK means the attempt is under way, and Poll waits up to
    /// timeout milliseconds for it to finish.
    /// </summary>
    public static bool IsPortOpen(IPAddress address, int port, int timeout)
    {
      Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

      try
      {
        socket.Blocking = false;
        socket.Connect(address, port);
        socket.Close();

        return true;
      }
      catch (SocketException e)
      {
        // 10035 is WSAEWOULDBLOCK; every other socket error counts as closed.
        if (e.ErrorCode == 10035) // WSAEWOULDBLOCK
        {
          // Use Select to determine if the socket is still connecting
          // A refused connect also makes the socket writable on some stacks; its error option
          // tells it apart.
          if (!socket.Poll(timeout * 1000, SelectMode.SelectWrite)
              || 0 != (int)socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error))
          {
            socket.Close();
            return false;
          }
          else
          {
            socket.Close();
            return true;
          }
        }
        else
        {
          socket.Close();
          return false;
        }
      }
    }

    #endregion
    /// <summary>
    /// Treats "localhost", this host's alias, loopback addresses and any local unicast address as
    /// local; a null name throws.
    /// </summary>
    public static bool IsLocalNameOrIP(string name)
    {
      // Special case 1: "localhost" is an alias for 127.0.0.1
      if ("localhost" == name.ToLower())
      {
        return true;
      }

      // Special case 2: HostNameInfo.GetBonjourAndAliveDataName() is an alias for 127.0.0.1
      if (name.Equals(HostNameInfo.GetBonjourAndAliveDataName(), StringComparison.InvariantCultureIgnoreCase))
      {
        return true;
      }

      // Otherwise only an IP address works
      IPAddress address;
      if (!IPAddress.TryParse(name, out address))
      {
        return false;
      }

      // Might be the loopback address
      if (IPAddress.IsLoopback(address))
      {
        return true;
      }

      // Also compare it against local interfaces
      var interfaces = NetworkInterface.GetAllNetworkInterfaces();
      foreach (var nic in interfaces)
      {
        var prop = nic.GetIPProperties();
        if (null != prop)
        {
          foreach (var unicast in prop.UnicastAddresses)
          {
            if (unicast.Address.Equals(address))
            {
              return true;
            }
          }
        }
      }

      return false;
    }


  }
}
