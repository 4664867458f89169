/*
 * Post forwards a request over the shared pipe client and returns the answer as this tool's own
 * reply type. The pipe failure type is also swapped for the local one, so callers in this tool
 * catch only its own types.
 */
namespace DpuRegister.Pipe
{
    // The shared pipe client, answering with 008's own reply and pipe exception types.
    public class DpuPipeConnection : RentaRo.DpuPipe.DpuPipeConnection
    {
        public static DpuRPCXmlReply Post(DpuRPCXmlRequest request)
        {
            try
            {
                DpuRPCXmlReply reply = new DpuRPCXmlReply();
                // The shared reply is copied into the local type by serializing it and reading it
                // back.
                reply.DeSerialize(RentaRo.DpuPipe.DpuPipeConnection.Post(request).Serialize());
                return reply;
            }
            catch (RentaRo.NamedPipes.NamedPipeIOException ex)
            {
                // Only pipe IO failures are rewrapped, keeping the original as inner exception;
                // every other exception passes through unchanged.
                throw new NamedPipeIOException(ex.Message, ex);
            }
        }
    }

    public class NamedPipeIOException : RentaRo.NamedPipes.NamedPipeIOException
    {
        public NamedPipeIOException(string sMessage, System.Exception inner) : base(sMessage, inner)
        {
        }
    }
}
