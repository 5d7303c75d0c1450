// Stand-in servers, on 127.0.0.1, for what the add-ins reach and this machine cannot have:
// Salesforce (SOAP login/logout/getServerTimestamp, REST sobjects/describe and identity), the admin console
// (licence activation: it always refuses), the update server (a version text, and for that version a placeholder
// file to download) and the blacklist JSON.
// Users and objects come from a data file (org.json beside the program). It also answers as an HTTP proxy,
// so requests for the fixed Salesforce host reach it when the add-in's proxy setting names this server.
// Usage: mono Server.exe [data file] [port]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace Server
{
    public class StandInServer : IDisposable
    {
        static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Sf = "urn:partner.soap.sforce.com";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        const string Json = "application/json; charset=UTF-8";

        readonly JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        readonly Dictionary<string, object> data;
        readonly ConcurrentDictionary<string, Dictionary<string, object>> sessions = new ConcurrentDictionary<string, Dictionary<string, object>>();
        readonly HttpListener listener = new HttpListener();

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port + "/";

        public StandInServer(string dataFile, int port = 0)
        {
            data = (Dictionary<string, object>)serializer.DeserializeObject(File.ReadAllText(dataFile));
            Port = port != 0 ? port : Convert.ToInt32(data["port"]);
            listener.Prefixes.Add("http://*:" + Port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                string path = request.Url.AbsolutePath;
                Console.WriteLine("{0} {1}", request.HttpMethod, request.Url);
                if (path.StartsWith("/services/Soap/"))
                    Soap(context);
                else if (path.StartsWith("/services/data/") || path.StartsWith("/id/"))
                    Rest(context, path);
                else if (path.StartsWith("/admin/"))
                    Send(response, 401, Json, serializer.Serialize(new { errorCode = "ACTIVATION_REFUSED", message = "This admin console refuses every activation." }));
                else if (path.StartsWith("/update/") && path.EndsWith("/version"))
                    Send(response, 200, "text/plain; charset=UTF-8", (string)data["version"] + "\n");
                else if (Regex.IsMatch(path, "^/update/[^/]+/" + Regex.Escape((string)data["version"]) + "/[^/]+$"))
                    Send(response, 200, "application/octet-stream", "Stand-in update file: a placeholder, not an installer.\n");
                else if (path == "/blacklist.json")
                    Send(response, 200, Json, serializer.Serialize(data["blacklist"]));
                else
                    Send(response, 404, Json, serializer.Serialize(new[] { new { errorCode = "NOT_FOUND", message = "The requested resource does not exist" } }));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { Send(response, 500, "text/plain; charset=UTF-8", ex.Message); } catch (Exception) { }
            }
        }

        static void Send(HttpListenerResponse response, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.KeepAlive = false;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        IEnumerable<Dictionary<string, object>> List(string name) => ((object[])data[name]).Cast<Dictionary<string, object>>();

        // ---- Salesforce SOAP (partner API) ----

        void Soap(HttpListenerContext context)
        {
            XDocument envelope;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                envelope = XDocument.Parse(reader.ReadToEnd());
            XElement call = envelope.Root.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
            string Value(XContainer parent, string name) => parent.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
            string version = context.Request.Url.AbsolutePath.Split('/')[4];

            if (call.Name.LocalName == "login")
            {
                string username = Value(call, "username"), password = Value(call, "password");
                // Only the password followed by the security token is accepted here; Salesforce
                // also accepts the bare password from a trusted IP range.
                var user = List("users").FirstOrDefault(u => (string)u["username"] == username
                    && password == (string)u["password"] + (string)u["securityToken"]);
                if (user == null)
                {
                    SoapFault(context.Response, "INVALID_LOGIN", "INVALID_LOGIN: Invalid username, password, security token; or user locked out.");
                    return;
                }
                string sessionId = user["organizationId"] + "!" + Guid.NewGuid().ToString("N");
                // Sessions in this stub never time out and only logout removes them, unlike
                // Salesforce, where sessions expire after the org's timeout.
                sessions[sessionId] = user;
                string server = context.Request.Url.Scheme + "://" + context.Request.Headers["Host"];
                // Several values in this reply are fixed: passwordExpired and sandbox are always
                // false, and sessionSecondsValid is always 7200. Salesforce reports each of these
                // from the user's and org's settings.
                SoapReply(context.Response, null, new XElement(Sf + "loginResponse", new XElement(Sf + "result",
                    new XElement(Sf + "metadataServerUrl", server + "/services/Soap/m/" + version + "/" + user["organizationId"]),
                    new XElement(Sf + "passwordExpired", "false"),
                    new XElement(Sf + "sandbox", "false"),
                    new XElement(Sf + "serverUrl", server + "/services/Soap/u/" + version + "/" + user["organizationId"]),
                    new XElement(Sf + "sessionId", sessionId),
                    new XElement(Sf + "userId", user["userId"]),
                    new XElement(Sf + "userInfo",
                        new XElement(Sf + "organizationId", user["organizationId"]),
                        new XElement(Sf + "organizationName", user["organizationName"]),
                        new XElement(Sf + "sessionSecondsValid", "7200"),
                        new XElement(Sf + "userFullName", user["fullName"]),
                        new XElement(Sf + "userId", user["userId"]),
                        new XElement(Sf + "userName", user["username"])))));
                return;
            }
            string session = Value(envelope.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Header") ?? new XElement("none"), "sessionId");
            if (session == null || !sessions.ContainsKey(session))
            {
                SoapFault(context.Response, "INVALID_SESSION_ID", "INVALID_SESSION_ID: Invalid Session ID found in SessionHeader: Illegal Session");
                return;
            }
            // Current use here is the number of open sessions, measured against a fixed 15000.
            // Salesforce reports API requests counted over a rolling 24 hours against the org's
            // own limit.
            var limits = new XElement(Sf + "LimitInfoHeader", new XElement(Sf + "limitInfo",
                new XElement(Sf + "current", sessions.Count), new XElement(Sf + "limit", 15000), new XElement(Sf + "type", "API REQUESTS")));
            if (call.Name.LocalName == "logout")
            {
                sessions.TryRemove(session, out _);
                SoapReply(context.Response, limits, new XElement(Sf + "logoutResponse"));
            }
            else if (call.Name.LocalName == "getServerTimestamp")
            {
                SoapReply(context.Response, limits, new XElement(Sf + "getServerTimestampResponse", new XElement(Sf + "result",
                    new XElement(Sf + "timestamp", DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'")))));
            }
            else
            {
                SoapFault(context.Response, "INVALID_OPERATION", "INVALID_OPERATION: " + call.Name.LocalName);
            }
        }

        static void SoapReply(HttpListenerResponse response, XElement header, XElement body, int status = 200)
        {
            var envelope = new XElement(Env + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soapenv", Env.NamespaceName), new XAttribute("xmlns", Sf.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi.NamespaceName),
                header == null ? null : new XElement(Env + "Header", header),
                new XElement(Env + "Body", body));
            Send(response, status, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
        }

        // The fault goes without Salesforce's <detail> (sf:LoginFault ...): Mono's WCF client reads any detail
        // as ExceptionDetail and throws SerializationException, while a plain fault becomes a FaultException
        // whose code (sf:INVALID_LOGIN) and faultstring the add-in reads.
        static void SoapFault(HttpListenerResponse response, string code, string message)
        {
            XNamespace fns = "urn:fault.partner.soap.sforce.com";
            SoapReply(response, null, new XElement(Env + "Fault",
                new XAttribute(XNamespace.Xmlns + "sf", fns.NamespaceName),
                new XElement("faultcode", "sf:" + code),
                new XElement("faultstring", message)), 500);
        }

        // ---- Salesforce REST ----

        void Rest(HttpListenerContext context, string path)
        {
            string auth = context.Request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || !sessions.TryGetValue(auth.Substring(7).Trim(), out var user))
            {
                Send(context.Response, 401, Json, serializer.Serialize(new[] { new { errorCode = "INVALID_SESSION_ID", message = "Session expired or invalid" } }));
                return;
            }
            Match describe = Regex.Match(path, "^/services/data/v([0-9.]+)/sobjects/([^/]+)/describe/?$");
            Match sobjects = Regex.Match(path, "^/services/data/v([0-9.]+)/sobjects/?$");
            if (path.StartsWith("/id/"))
            {
                // Only these five fields are returned, while Salesforce's identity URL also gives
                // others such as email, active and urls.
                Send(context.Response, 200, Json, serializer.Serialize(new Dictionary<string, object>
                {
                    ["id"] = context.Request.Url.Scheme + "://" + context.Request.Headers["Host"] + path,
                    ["username"] = user["username"], ["user_id"] = user["userId"], ["organization_id"] = user["organizationId"],
                    ["display_name"] = user["fullName"],
                }));
            }
            else if (sobjects.Success)
            {
                string version = sobjects.Groups[1].Value;
                // Each entry carries only these fields and a single describe URL, where Salesforce
                // lists many more properties and URLs per object.
                var list = List("sobjects").Select(o => new Dictionary<string, object>
                {
                    ["name"] = o["name"], ["label"] = o["label"], ["labelPlural"] = o["labelPlural"], ["queryable"] = o["queryable"],
                    ["urls"] = new Dictionary<string, object> { ["describe"] = "/services/data/v" + version + "/sobjects/" + o["name"] + "/describe" },
                }).ToArray();
                Send(context.Response, 200, Json, serializer.Serialize(new Dictionary<string, object> { ["encoding"] = "UTF-8", ["maxBatchSize"] = 200, ["sobjects"] = list }));
            }
            else if (describe.Success && List("sobjects").FirstOrDefault(o => string.Equals((string)o["name"], describe.Groups[2].Value, StringComparison.OrdinalIgnoreCase)) is Dictionary<string, object> sobject)
            {
                // The object's entry from the data file is sent as it stands, so it holds only
                // what that file gives. Salesforce returns a full description of fields,
                // relationships and URLs.
                Send(context.Response, 200, Json, serializer.Serialize(sobject));
            }
            else
            {
                Send(context.Response, 404, Json, serializer.Serialize(new[] { new { errorCode = "NOT_FOUND", message = "The requested resource does not exist" } }));
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string dataFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "org.json");
            using (var server = new StandInServer(dataFile, args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                Console.WriteLine("Stand-in servers listening on {0}", server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
