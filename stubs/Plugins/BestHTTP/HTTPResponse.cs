// Stand-in for BestHTTP: HTTPResponse (status, headers with case-insensitive names, body) and HTTPRange, the byte
// range a Content-Range header names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        string text;

        internal HTTPResponse(HttpResponseMessage reply, byte[] data)
        {
            StatusCode = (int)reply.StatusCode;
            Message = reply.ReasonPhrase ?? string.Empty;
            Data = data;
            foreach (KeyValuePair<string, HeaderStringValues> header in reply.Headers.NonValidated)
                AddHeader(header.Key, header.Value);
            foreach (KeyValuePair<string, HeaderStringValues> header in reply.Content.Headers.NonValidated)
                AddHeader(header.Key, header.Value);
        }

        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public byte[] Data { get; private set; }

        public bool IsSuccess
        {
            // A 304 status counts as a failure in this stub; BestHTTP's IsSuccess also accepts 304
            // Not Modified alongside the 2xx codes.
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        // The body as UTF-8, without a byte order mark.
        public string DataAsText
        {
            get
            {
                if (text == null)
                {
                    int skip = Data.Length >= 3 && Data[0] == 0xEF && Data[1] == 0xBB && Data[2] == 0xBF ? 3 : 0;
                    text = Encoding.UTF8.GetString(Data, skip, Data.Length - skip);
                }
                return text;
            }
        }

        // Null when the header is absent.
        public List<string> GetHeaderValues(string name)
        {
            List<string> values;
            return headers.TryGetValue(name, out values) ? values : null;
        }

        public bool HasHeaderWithValue(string name, string value)
        {
            List<string> values = GetHeaderValues(name);
            return values != null && values.Exists(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
        }

        // From "Content-Range: bytes first-last/length"; null when the header is absent.
        public HTTPRange GetRange()
        {
            List<string> values = GetHeaderValues("Content-Range");
            if (values == null || values.Count == 0)
                return null;
            return HTTPRange.Parse(values[0]);
        }

        void AddHeader(string name, HeaderStringValues values)
        {
            List<string> list;
            if (!headers.TryGetValue(name, out list))
            {
                list = new List<string>();
                headers[name] = list;
            }
            foreach (string value in values)
                list.Add(value);
        }
    }

    public class HTTPRange
    {
        HTTPRange(int firstBytePos, int lastBytePos, int contentLength, bool isValid)
        {
            FirstBytePos = firstBytePos;
            LastBytePos = lastBytePos;
            ContentLength = contentLength;
            IsValid = isValid;
        }

        public int FirstBytePos { get; private set; }
        public int LastBytePos { get; private set; }
        public int ContentLength { get; private set; }
        public bool IsValid { get; private set; }

        internal static HTTPRange Parse(string value)
        {
            HTTPRange invalid = new HTTPRange(-1, -1, -1, false);
            value = value.Trim();
            if (!value.StartsWith("bytes ", StringComparison.OrdinalIgnoreCase))
                return invalid;
            string[] parts = value.Substring(6).Trim().Split('/');
            if (parts.Length != 2)
                return invalid;
            int length = -1;
            if (parts[1] != "*" && !TryParse(parts[1], out length))
                return invalid;
            string[] ends = parts[0].Split('-');
            int first, last;
            if (ends.Length != 2 || !TryParse(ends[0], out first) || !TryParse(ends[1], out last))
                return new HTTPRange(-1, -1, length, false);
            bool valid = first <= last && (length < 0 || last < length);
            return new HTTPRange(first, last, length, valid);
        }

        static bool TryParse(string s, out int n)
        {
            return int.TryParse(s.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out n);
        }
    }
}
