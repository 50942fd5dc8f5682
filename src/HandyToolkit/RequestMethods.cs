using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace HandyToolkit
{
    /// <summary>
    /// HTTP requests returning the response body as text; the body of an error status is returned
    /// too, so the caller reads the platform's own message.
    /// </summary>
    public static class RequestMethods
    {
        public static string HttpRequestGetMethod(string url, int timeout, string contentType)
        {
            return Request(url, "GET", timeout, contentType, null, null);
        }

        public static string HttpRequestPostMethod(string url, int timeout, string contentType, string body, Dictionary<string, string> headers = null)
        {
            return Request(url, "POST", timeout, contentType, body ?? string.Empty, headers);
        }

        private static string Request(string url, string method, int timeout, string contentType, string body, Dictionary<string, string> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            request.ContentType = contentType;
            if (headers != null)
            {
                foreach (var item in headers) { request.Headers[item.Key] = item.Value; }
            }
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream()) { stream.Write(data, 0, data.Length); }
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    public static class RequestHelpers
    {
        /// <summary>Milliseconds since 1970-01-01 UTC, the timestamp the platform requests carry.</summary>
        public static long GainTimeStampTotalMilliseconds()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
