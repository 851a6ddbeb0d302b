/*
 * Sends HTTP requests and returns the response body as a string. doWebRequest posts URL-encoded
 * form fields and lets every error reach the caller. doWebRequestJson and doHttpClient_Onesignal
 * send a dictionary as a JSON object and turn any exception into a one-field ERROR object, so
 * their callers always get a string back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Newtonsoft.Json;

namespace MeldaZa.Controls
{
    public class HttpUtils
    {
        /// <summary>
        /// Joins the entries as key=value pairs with &amp; between them, escaping only the values.
        /// Example: name "a b" and id "7" give name=a%20b&amp;id=7. A null param, a network error
        /// or an HTTP error status throws to the caller.
        /// </summary>
        public static String doWebRequest(String url, String ContentType, String method, Dictionary<String, String> param)
        {
            String retVal = "";

            var httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            if (!String.IsNullOrEmpty(ContentType)) httpWebRequest.ContentType = ContentType;
            else httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                        
            var content = new StringBuilder(); 

            foreach (var entry in param)
            {
                // The body is empty only before the first pair, so & goes in front of every pair
                // but the first.
                if (!String.IsNullOrEmpty(content.ToString())) content.Append("&");
                content.Append(entry.Key + "=" + Uri.EscapeDataString(entry.Value));
            }
            // Escaped values contain only ASCII, so this encoding loses nothing in them.
            var data = Encoding.ASCII.GetBytes(content.ToString());
            httpWebRequest.ContentLength = data.Length;
            httpWebRequest.Method = method;
            using (var stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (StreamReader reader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
            {
                retVal = reader.ReadToEnd();
            }
            return retVal;
        }


        /// <summary>
        /// Sends param serialized as a JSON object in UTF-8, with the authorization header exactly
        /// as given. The content type stays form-urlencoded unless the caller passes one. An HTTP
        /// error status makes GetResponse throw, so it comes back as the ERROR object carrying the
        /// exception message.
        /// </summary>
        public static String doWebRequestJson(String url, String ContentType, String method, String AuthorizationHeader, Dictionary<String, Object> param)
        {
            String retVal = "";
            try
            {
                var httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                if (!String.IsNullOrEmpty(ContentType)) httpWebRequest.ContentType = ContentType;
                else httpWebRequest.ContentType = "application/x-www-form-urlencoded";

                String json = JsonConvert.SerializeObject(param);
                var data = Encoding.UTF8.GetBytes(json);
                httpWebRequest.Method = method;
                httpWebRequest.KeepAlive = true;
                httpWebRequest.Headers.Add("authorization", AuthorizationHeader);
                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                using (StreamReader reader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
                {
                    retVal = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                retVal = "{\"ERROR\":\"" + ex.Message + "\"}";
            }
            return retVal;
        }

        /// <summary>
        /// HTTPCLIENT ONLY
        /// </summary>
        public static String doHttpClient_Onesignal(String url, String AuthorizationHeader, Dictionary<String, Object> param)
        {
            String retVal = "";
            try
            {
                var content = JsonContent.Create(param);
                using (var client = new HttpClient())
                using (var request = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(url),
                    Content = content,
                    Headers = {
                                { "accept", "application/json" },
                                { "Authorization", "Basic " + AuthorizationHeader },
                            }
                })
                using (var response = client.SendAsync(request).Result)
                {
                    retVal = response.Content.ReadAsStringAsync().Result;                 
                }
            }
            catch (Exception ex)
            {
                retVal = "{\"ERROR\":\"" + ex.Message + "\"}";
            }
            return retVal;
        }

    }
}
