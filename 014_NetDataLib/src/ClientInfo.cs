/**
 * @file Class NetDataLib.ClientInfo designated to hold ClientId and ClientType values.
 */

using System;
using System.Diagnostics;
using NetCommonLib;

namespace NetDataLib
{
  /** @class ClientInfo class that holds 'client specific' information. */
  [Serializable]
  public class ClientInfo
  {
    /// <summary>
    /// Plain wrapper; setters do no validation.
    /// </summary>
    private string mClientId;           //!< Client 'name'
    /**
     * Auto-accessor to private mClientId string.
     */
    public string ClientId
    {
      get
      {
        return mClientId;
      }
      set
      {
        mClientId = value;
      }
    }
    private ClientType mClientType;     //!< Client 'kind'
    /**
     * Auto-accessor to private mClientType.
     */
    public ClientType ClientType
    {
      get
      {
        return mClientType;
      }
      set
      {
        mClientType = value;
      }
    }
    /**
     * Constructor specifying the client id and client type.
     */
    public ClientInfo(string clientId, ClientType clientType)
    {
      mClientId = clientId;
      mClientType = clientType;
    }
    /**
     * Constructor specifying only the client type.
     */
    public ClientInfo(ClientType clientType)
    {
      // Uses this process's own id when none is given.
      mClientId = ClientInfo.GetOwnId();
      mClientType = clientType;
    }
    /**
     * Returns the id of this client.
     */
    public static string GetOwnId()
    {
      // Joins app domain name, computer name and process id with '✂', so two processes on one
      // machine get different ids.
      return AppDomain.CurrentDomain.FriendlyName + '✂' + HostNameInfo.GetActualComputerName() + '✂' + Process.GetCurrentProcess().Id;
    }
  }
}
