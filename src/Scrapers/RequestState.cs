/*
 * Carries one HTTP request's working objects between the thread that starts it and the
 * asynchronous callbacks. These are the request and response, the network stream, a reusable read
 * buffer, a MemoryStream that accumulates the body, the chosen encoding and any exception.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace AltaRio.Core.Scrapers
{
    public class RequestState : IDisposable
    {
        public int BufferSize { get; private set; }

        public StringBuilder ResponseContent { get; set; }
        public byte[] BufferRead { get; set; }
        public HttpWebRequest Request { get; set; }
        public HttpWebResponse Response { get; set; }
        public Stream ResponseStream { get; set; }
        public Exception Exception { get; set; }
        public Encoding Encoding { get; set; }
        public string CharSet { get; set; }
        public MemoryStream Stream { get; set; }

        public RequestState()
        {
            // Each BeginRead fills at most 1024*10 = 10,240 bytes of BufferRead.
            BufferSize = 1024*10; // 10KB;
            BufferRead = new byte[BufferSize];
            ResponseContent = new StringBuilder();
            Stream = new MemoryStream();
            Request = null;
            ResponseStream = null;
            Encoding = null;
            CharSet = null;
        }

        /// <summary>
        /// Releases only the MemoryStream and the StringBuilder; the response and its stream are
        /// closed by the scraper's CloseResponseAndStream.
        /// </summary>
        public void Dispose()
        {
            if (Stream != null)
            {
                Stream.Close();
                Stream.Dispose();
            }

            if (ResponseContent != null)
            {
                ResponseContent.Clear();
                ResponseContent = null;
            }
        }
    }
}
