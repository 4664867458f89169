/*
 * Client side of a length-framed text protocol over local named pipes. Post serializes a request
 * and Send opens a fresh pipe, writes one frame and reads one frame back, after which the reply is
 * deserialized. The server side also uses Write and Read, so both ends share one framing. IO,
 * timeout and access errors reach the caller as NamedPipeIOException, with the pipe name in the
 * message.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using RentaRo.DpuRPC;
using RentaRo.NamedPipes;

namespace RentaRo.DpuPipe
{
	// Every client posts to the local DPU server's pipe; a manager forwards what it does not answer to the server's pipe.
	public class DpuPipeConnection
	{
		public static string PipeName = "DpuLocalServer";
		public static string ServerPipeName = "DpuServer";
		private const int CONNECT_TIMEOUT = 2000;

		public static DpuRPCXmlReply Post(DpuRPCXmlRequest request)
		{
			DpuRPCXmlReply reply = new DpuRPCXmlReply();
			// Each Post opens its own connection through Send, so a call carries exactly one
			// request and one reply.
			reply.DeSerialize(Send(PipeName, request.Serialize()));
			return reply;
		}

		internal static string Send(string sPipeName, string sText)
		{
			try
			{
				using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", sPipeName, PipeDirection.InOut))
				{
					pipe.Connect(CONNECT_TIMEOUT);
					Write(pipe, sText);
					return Read(pipe);
				}
			}
			catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is UnauthorizedAccessException)
			{
				throw new NamedPipeIOException(string.Format("pipe {0}: {1}", sPipeName, ex.Message), ex);
			}
		}

		// A message is the length of its UTF-8 bytes (4 bytes) followed by the bytes.
		internal static void Write(Stream pipe, string sText)
		{
			byte[] data = Encoding.UTF8.GetBytes(sText);
			byte[] frame = new byte[data.Length + 4];
			// BitConverter writes the length in machine byte order, and Read decodes it the same
			// way; for example, 5 data bytes give a 9-byte frame.
			BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
			data.CopyTo(frame, 4);
			pipe.Write(frame, 0, frame.Length);
			pipe.Flush();
		}

		internal static string Read(Stream pipe)
		{
			// The 4-byte length is read first and then exactly that many bytes; a negative length
			// makes ReadExactly throw.
			byte[] data = ReadExactly(pipe, BitConverter.ToInt32(ReadExactly(pipe, 4), 0));
			return Encoding.UTF8.GetString(data);
		}

		private static byte[] ReadExactly(Stream pipe, int nCount)
		{
			if (nCount < 0)
				throw new IOException("bad message length");
			byte[] data = new byte[nCount];
			for (int n = 0; n < nCount; )
			{
				// Read may return fewer bytes than asked for, so the loop continues until nCount
				// bytes have arrived. A return of zero means the peer closed the pipe.
				int nRead = pipe.Read(data, n, nCount - n);
				if (nRead <= 0)
					throw new IOException("pipe closed");
				n += nRead;
			}
			return data;
		}
	}
}
