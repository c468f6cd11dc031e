/*
 * Contract for talking to a router: log in, download its configuration, read a page and report its
 * state, with each operation returning success as a bool.
 */
using System.Threading;

namespace JaltaVik
{
    public interface IRouter
    {
        bool GetConfiguration(out byte[] data);
        bool GetRouterPage(IRouterPage routerPage, out string description);
        bool TryLogin(CancellationToken cancellationToken, out bool hasPassword);
        RouterState RouterState { get; }
    }
}
