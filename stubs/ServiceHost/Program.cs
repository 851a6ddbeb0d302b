// Plain stand-in for the maker's web service (GlobalSession.ServiceHost). The real one relays
// push notifications to other machines, so it is not rebuilt: this answers the two requests
// MeldaZa sends from what it is sent, and prints each request it gets.
//   GET  /SETUP/{AppID}/{ClientID}/{CO}/{BRANCH}/?action=TEST&db_host=..&db_port=..&db_name=..
//   POST /{ServiceVersion}/Local-PUT/{APPID}   (form fields as TriggerUtil builds them)
//   dotnet ServiceHost.dll PORT
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

namespace ServiceHostStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: ServiceHost PORT");
            return 2;
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl + (body.Length > 0 ? " " + body : ""));
                (int status, object answer) = Answer(context.Request.HttpMethod, context.Request.Url, body);
                byte[] data = JsonSerializer.SerializeToUtf8Bytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(data);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }

    public static (int, object) Answer(string method, Uri url, string body)
    {
        string[] path = url.AbsolutePath.Trim('/').Split('/');
        if (method == "GET" && path.Length >= 1 && path[0] == "SETUP")
        {
            var query = HttpUtility.ParseQueryString(url.Query);
            string[] missing = new[] { "db_host", "db_port", "db_name" }.Where(k => string.IsNullOrEmpty(query[k])).ToArray();
            if (path.Length != 5 || path.Skip(1).Any(string.IsNullOrEmpty) || query["action"] != "TEST" || missing.Length > 0)
                return (400, new Dictionary<string, string> { { "CODE", "1" }, { "ERROR", "Set-up test needs /SETUP/app/client/co/branch/?action=TEST and " + string.Join(", ", missing.DefaultIfEmpty("the db_ fields")) } });
            return (200, new Dictionary<string, string> { { "CODE", "0" }, { "MESSAGE", "Set-up of " + path[1] + " for client " + path[2] + " (" + path[3] + "/" + path[4] + ") reaches " + query["db_name"] + " at " + query["db_host"] + ":" + query["db_port"] } });
        }
        if (method == "POST" && path.Length == 3 && path[1] == "Local-PUT")
        {
            var form = HttpUtility.ParseQueryString(body);
            string devices = form["devices[]"], title = form["title"];
            if (string.IsNullOrEmpty(devices) || string.IsNullOrEmpty(title))
                return (200, new Dictionary<string, string> { { "CODE", "1" }, { "ERROR", string.IsNullOrEmpty(devices) ? "No device to send to" : "A push needs a title" } });
            return (200, new Dictionary<string, string> { { "CODE", "0" }, { "MESSAGE", "Push '" + title + "' (" + form["body"] + ") from " + path[2] + " sent to device " + devices } });
        }
        return (404, new Dictionary<string, string> { { "CODE", "404" }, { "ERROR", "Unknown request " + method + " " + url.AbsolutePath } });
    }
}
