/*
 * Downloads a URL into memory and writes the bytes to a file, turning native C strings into
 * managed strings and reporting success as a bool. WebClientEx applies its timeout to each request
 * by overriding GetWebRequest, which WebClient calls for every request it makes.
 */
using System;
using System.Net;
using System.IO;

namespace ManagedHTTP
{
    public class HTTPDownloader
    {
        public unsafe static bool DownloadFile(sbyte* url, sbyte* filepath, int timeoutMs, sbyte* user, sbyte* pass)
        {
            try
            {
                WebClient wc = new WebClientEx(timeoutMs); 
                wc.Proxy = null;
                // Credentials are set only when both pointers are non-null; otherwise the request
                // is sent without them.
                if (user != null && pass != null)
                {
                    wc.Credentials = new NetworkCredential(new string(user), new string(pass));
                }
                // The whole body is read before the file is touched, so a failed download leaves
                // an existing file alone; any exception from here on yields false.
                byte[] data = wc.DownloadData(new string(url));
                File.Delete(new string(filepath));
                File.WriteAllBytes(new string(filepath), data);
                wc = null;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}

class WebClientEx : WebClient
{
    public WebClientEx(int timeout)
    {
        _timeout = timeout;
    }

    public WebClientEx()
    {
        // 60000 ms is 60 seconds.
        _timeout = 60000;
    }
    protected override WebRequest GetWebRequest(Uri address)
    {
        var result = base.GetWebRequest(address);
        result.Timeout = _timeout;
        return result;
    }

    private int _timeout;
}
