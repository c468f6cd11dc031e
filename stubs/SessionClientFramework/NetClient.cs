// Stand-in for the network client library (NetClientLib) of the session client framework: one connection
// to a simulation server at a time, and the parameter maker that mirrors the server's parameters.
using System;
using System.Collections.Generic;
using NetDataLib;
using NetParamLib;
using NetParamLibCS;

namespace NetClientLib
{
  public interface INetClient
  {
    string getServerAddress();
  }

  class NetClient : INetClient
  {
    readonly string address;
    public NetClient(string address) { this.address = address; }
    public string getServerAddress() { return address; }
  }

  public class NetClientManager
  {
    static readonly NetClientManager instance = new NetClientManager();
    public static NetClientManager sGet() { return instance; }

    public INetClient Client { get; private set; }

    public void connect(string address)
    {
      Console.WriteLine("Connecting to " + address);
      Client = new NetClient(address);
      Log.Info("Connected to " + address);
    }

    /// <summary>Receive jobs of an earlier connection are added again on a new one.</summary>
    public void addOldJobs() { }
    public void stopClient() { }
    public void terminateClient() { Client = null; }
  }

  public class ParameterMaker
  {
    static readonly ParameterMaker instance = new ParameterMaker();
    public static ParameterMaker sGet() { return instance; }

    /// <summary>The value type the server defines for each parameter name; names not listed are events.</summary>
    static readonly Dictionary<string, Type> serverDefinitions = new Dictionary<string, Type>
    {
      { "LinkboxExecutionMode", typeof(int) },
      { "SAPS_AVS2ServerName", typeof(string) },
      { "SAPS_isAVS2Server", typeof(int) },
      { "SAPS_venousPanels", typeof(int) },
    };

    readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    /// <summary>Returns the one local mirror of a server parameter in the named list.</summary>
    public object createServerMirrorParameter(string listName, string name, ParameterType type, SendBehavior behavior)
    {
      string key = listName + name;
      object parameter;
      if (!parameters.TryGetValue(key, out parameter))
      {
        Type valueType;
        parameter = serverDefinitions.TryGetValue(name, out valueType)
          ? Activator.CreateInstance(typeof(ParameterDocValue<>).MakeGenericType(valueType), name)
          : new ParameterDocEvent(name);
        parameters[key] = parameter;
      }
      return parameter;
    }
  }
}

namespace NetParamLib
{
  public enum ParameterType { CONTINUOUS }
  public enum SendBehavior { IMMEDIATE }
}

namespace NetParamLibCS
{
  using System.ComponentModel;

  public static class CultureConverter
  {
    public static ZalrevelUtil.ZalrevelTranslator ActiveTranslator { get; set; }
  }

  public class ParameterDocEvent
  {
    public string Name { get; private set; }
    event PropertyChangedEventHandler eventListeners;

    public ParameterDocEvent(string name) { Name = name; }
    public void AddEventListener(PropertyChangedEventHandler listener) { eventListeners += listener; }

    public void TriggerEvent(object sender, EventArgs args)
    {
      eventListeners?.Invoke(sender ?? this, new PropertyChangedEventArgs(Name));
    }
  }

  public class ParameterDocValue<T>
  {
    public string Name { get; private set; }
    event PropertyChangedEventHandler valueListeners;
    T value;

    public ParameterDocValue(string name) { Name = name; }
    public void AddValueListener(PropertyChangedEventHandler listener) { valueListeners += listener; }

    /// <summary>Setting a different value notifies the value listeners.</summary>
    public T paramValue
    {
      get { return value; }
      set
      {
        if (EqualityComparer<T>.Default.Equals(this.value, value))
          return;
        this.value = value;
        valueListeners?.Invoke(this, new PropertyChangedEventArgs(Name));
      }
    }
  }
}
