/*
 * Sends one HTTP request to endPoint and returns the response body as text. MakeRequest takes the
 * verb name from httpMethod, sets the content type, writes postConent as the body only for PUT or
 * POST, then reads the whole response. Any exception while writing the body or while getting and
 * reading the response is logged with its inner exception and turns into a null result, so callers
 * can tell failure from an empty body.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using FentaTo.Log;
using static FentaTo.Log.Logs;

namespace FentaTo.Measurement
{
    /// <summary>
    /// Simple HTTP client sending a single request.
    /// </summary>
    internal class RestClient
    {
        public string endPoint { get; set; }
        public httpVerb httpMethod { get; set; }
        public string postConent{ get; set; }
        public string conentType{ get; set; }

        public RestClient()
        {
            endPoint = string.Empty;
            httpMethod = httpVerb.GET;
        }

        public string MakeRequest()
        {
            var strResponseValue = string.Empty;

            //request creation
            var request = (HttpWebRequest)WebRequest.Create(endPoint);
            // The enum member name is used as the method, so the PUT/POST check below matches only
            // members named exactly that.
            request.Method = httpMethod.ToString();
            // application/text is the default; any non-null conentType, even an empty one,
            // replaces it.
            request.ContentType = "application/text";
            if (conentType != null) {
                request.ContentType = conentType;
            }

            //update destination request content
            if (request.Method == "PUT" || request.Method == "POST")
            {
                try
                {
                    if (!string.IsNullOrEmpty(postConent))
                    {
                        using (var sw = new StreamWriter(request.GetRequestStream()))
                        {
                            sw.Write(postConent);
                            sw.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    Logs.Log(LoggerName.DEFAULT_NAME, LogLevel.Error, e.ToString());
                    if (e.InnerException != null)
                    {
                        Logs.Log(LoggerName.DEFAULT_NAME, LogLevel.Error, e.InnerException.ToString());
                    }
                    return null;
                }
            }

            try {
                //request sending
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // A non-OK status is only logged and the body is still returned;
                    // HttpWebRequest normally throws WebException for error statuses such as 404,
                    // which lands in the catch below.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        Logs.Log(LoggerName.DEFAULT_NAME, LogLevel.Error, "Response status code != HttpStatusCode.OK, =" + response.StatusCode.ToString());
                    }
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        // With no response stream the result stays the empty string.
                        if (responseStream != null)
                            using (StreamReader reader = new StreamReader(responseStream))
                            {
                                strResponseValue = reader.ReadToEnd();
                            }
                    }
                }
            }
            catch (Exception e)
            {
                Logs.Log(LoggerName.DEFAULT_NAME, LogLevel.Error, e.ToString());
                if (e.InnerException != null)
                    Logs.Log(LoggerName.DEFAULT_NAME, LogLevel.Error, e.InnerException.ToString());
                return null;
            }

            return strResponseValue;
        }
    }

}
