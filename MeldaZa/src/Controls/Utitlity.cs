/*
 * Builds a setup-test GET URL from the GlobalSession host, app, client, company and branch values,
 * then appends the DB and common query parts. It sends the request once and waits for the reply.
 * Failures, including a non-success status, are only written to standard error, so callers get no
 * result and no exception. The file also declares a two-value SQL type enum.
 */
using MeldaZa.Controls;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaZa.Controls
{
    public class Utitlity
    {
        /// <summary>
        /// Purpose: Sends the setup test request for the current session to the service
        /// </summary>
        public static void FlushAll()
        {
            // Errors while building the URL from GlobalSession are swallowed here with no output,
            // unlike request errors, which are logged.
            try
            {
                // Create the GET request URL
                string _URL = GlobalSession.ServiceHost + "/SETUP/" + GlobalSession.AppID + "/" + GlobalSession.ClientID + "/" + GlobalSession.CO + "/" + GlobalSession.BRANCH + "/?action=TEST";

                // Both parts are appended as returned, with no separator added, so the DB part
                // always comes before the common part.
                _URL += GlobalSession.GetDBURL();
                _URL += GlobalSession.GetCommonURL();

                // Create an instance of HttpClient
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        // Set a timeout for the request
                        client.Timeout = TimeSpan.FromMilliseconds(900000);
                        CancellationTokenSource cts = new CancellationTokenSource();

                        // Send the GET request
                        try
                        {
                            // Result blocks the calling thread until a response or the timeout;
                            // only the status code is checked and the body is never read.
                            HttpResponseMessage response = client.GetAsync(_URL).Result;

                            // Check if the request was successful
                            if (!response.IsSuccessStatusCode)
                            {
                                Console.Error.WriteLine("Failed to retrieve JSON data. Status code: " + response.StatusCode);
                            }
                        }
                        catch (WebException e)
                        {
                            Console.Error.WriteLine(e.StackTrace);
                        }
                        catch (TaskCanceledException e)
                        {
                            Console.Error.WriteLine(e.StackTrace);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Catches whatever the inner handlers let through, so the method never throws
                    // to its caller.
                    Console.Error.WriteLine(e.StackTrace);
                }



            }
            catch (Exception)
            {
            }
        }
    }

    public enum SQLTYPES
    {
        MYSQL,
        SQL,
    }


}
