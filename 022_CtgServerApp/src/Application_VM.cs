/*
 * View model that creates one CtgServer when it is constructed and exposes it for binding. Dispose
 * passes disposal on to that server. ProductVersion combines the product major and minor parts, so
 * 2 and 3 give 2.3.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using System.Diagnostics;
using System.Reflection;

namespace CtgServerApp
{
  class Application_VM : PropertyChangedBase, IDisposable
  {
    public void Dispose()
    {
      _server.Dispose();
      _server = null;
    }

    public CtgServer Server { get { return _server; } }
    static double ProductVersion { get
    {
      FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
      return fvi.ProductMajorPart + 0.1 * fvi.ProductMinorPart;
    } }

    CtgServer _server = new CtgServer();
  }
}
