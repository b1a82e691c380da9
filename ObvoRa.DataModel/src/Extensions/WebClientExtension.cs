/*
 * Posts a form and one text file to a URL as multipart/form-data through WebClient and returns the
 * response decoded as UTF-8. Each form field and the file become a MimePart;
 * GenerateHeaderFooterData builds each part's header bytes, then every header, body and trailing
 * CRLF is copied into one MemoryStream, closed with the final boundary, and sent with UploadData.
 * The boundary must not occur in any value or in the file text.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace ObvoRa.DataModel.Extensions
{
    public static class WebClientExtension
    {
        /// <summary>
        /// One body part: its header lines and a body stream, with Header empty until
        /// GenerateHeaderFooterData runs.
        /// </summary>
        private class MimePart
        {
            // Constructor
            public MimePart()
            {
            }

            // Private data
            private readonly NameValueCollection _headers = new NameValueCollection();
            private byte[] _header;

            // Properties
            public NameValueCollection Headers => _headers;
            public byte[] Header => _header;

            // Calculates length of header
            public long GenerateHeaderFooterData(string boundary)
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.Append("--");
                stringBuilder.Append(boundary);
                stringBuilder.AppendLine();

                foreach (var key in _headers.AllKeys)
                {
                    stringBuilder.Append(key);
                    stringBuilder.Append(": ");
                    stringBuilder.AppendLine(_headers[key]);
                }
                stringBuilder.AppendLine();

                _header = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                // Header bytes plus body plus 2 for the CRLF written after the body: a 60-byte
                // header and 5-byte body give 67; Data must be seekable for Length.
                return (_header.Length + Data.Length) + 2;
            }

            public Stream Data { get; set; }
        }

        // Call this function to upload data via WebClient using multipart/form-data
        public static string UploadFileWithForm(this WebClient client, string address, NameValueCollection data, string file, string boundary)
        {
            // Prepare data
            var mimeParts = new System.Collections.Generic.List<MimePart>();
            foreach (var key in data.AllKeys)
            {
                var part = new MimePart();
                part.Headers["Content-Disposition"] = "form-data; name=\"" + key + "\"";
                part.Data = new MemoryStream(Encoding.UTF8.GetBytes(data[key]));
                mimeParts.Add(part);
            }

            var dataFile = new MimePart();
            // The file part always uses field name "file" and filename "blob", and its body is the
            // UTF-8 bytes of the file string.
            dataFile.Headers["Content-Disposition"] = "form-data; name=\"file\"; filename=\"blob\"";
            dataFile.Headers["Content-Type"] = "application/octet-stream";
            dataFile.Data = new MemoryStream(Encoding.UTF8.GetBytes(file));
            mimeParts.Add(dataFile);

            client.Headers.Add(HttpRequestHeader.ContentType, "multipart/form-data; boundary=" + boundary);

            // Calculate length
            long length = 0;
            var footer = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
            foreach (var part in mimeParts)
            {
                // This loop is what builds each part's Header; the write loop below reads Header
                // and needs it to have run first.
                length += part.GenerateHeaderFooterData(boundary);
            }

            // Dump all into one Memorystream to get bytearray
            var buffer = new byte[8192];
            var crlf = Encoding.UTF8.GetBytes("\r\n");
            using (var memoryStream = new MemoryStream())
            {
                foreach (var part in mimeParts)
                {
                    memoryStream.Write(part.Header, 0, part.Header.Length);
                    
                    int read;
                    while ((read = part.Data.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        memoryStream.Write(buffer, 0, read);
                    }
                    // Each part's stream is read to its end and disposed, so parts are single-use.
                    part.Data.Dispose();
                    memoryStream.Write(crlf, 0, crlf.Length);
                }
                memoryStream.Write(footer, 0, footer.Length);

                // Upload the data
                var result = client.UploadData(address, memoryStream.ToArray());
                return Encoding.UTF8.GetString(result);
            }
        }
    }
}
