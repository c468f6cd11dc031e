/*
 * A SocketTransportation subclass whose constructor passes the delegate to the base class, and
 * whose send method and both Connect overloads throw a general Exception on every call.
 */
using System;
using System.Net;

namespace NetDataLib
{
    public class HttpTransportation : SocketTransportation 
    {
        public HttpTransportation(ByteArrayFromDelegate aByteArrayFromDelegate)
            : base(aByteArrayFromDelegate)
        {
        }

        public override long SendMessageTo(byte[] aBuffer, Uri aUri)
        {
            // This is a plain System.Exception, not NotImplementedException, so a caller must
            // catch Exception to handle it.
            throw new Exception("The method or operation is not implemented.");
        }

        public override int Connect(Uri aUri, IPAddress aLocalEndpoint)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override int Connect(Uri aUri)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
