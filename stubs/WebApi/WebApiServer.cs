// Stands in for the BradeZa web API server (BradeZaWebAPIsrv) that WebApiLibrary (part 041) calls:
// POST {name} with a JSON request, reply {ErrorCode, ErrorDescription, Status, Result} as
// BradeZaWebResponse<T> (parts 030/031). Users, their modules, rights, clients and properties,
// e-toll balances, vehicle roaming risk, road-card costs, road cards and their approval tasks and the
// permissions a database user may be given come from a JSON data file (a login it doesn't list signs in
// as its database's user when it signs in to that SQL database); sessions, logged messages,
// CRM first-login dates, costs, approvals, worker sessions and the database users' permissions
// change in memory.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebApiServer
{
    public class WebApiServer : IDisposable
    {
        // ResultCode and HttpStatus values of part 031 that the server answers with.
        private const int Ok = 0, NotValidCredentials = 2, NoSessionOrExpired = 4, InvalidInputData = 37,
            RoadCardCostWithNumberExists = 39, VehicleNotFound = 43;
        private const int HttpOk = 200, HttpBadRequest = 400, HttpUnauthorized = 401, HttpNotFound = 404;

        private readonly HttpListener Listener = new HttpListener();
        private readonly object Lock = new object();
        private readonly JObject Data;
        private readonly Dictionary<string, JObject> Sessions = new Dictionary<string, JObject>();

        /// <summary>Messages sent by LogInformation, as received.</summary>
        public readonly List<JObject> LoggedMessages = new List<JObject>();
        /// <summary>First login date per "login/AppType", set by AddFirstLoginDateToCrm.</summary>
        public readonly Dictionary<string, DateTime> FirstLoginDates = new Dictionary<string, DateTime>();
        private readonly Dictionary<int, string> WorkerCodes = new Dictionary<int, string>();
        /// <summary>Permission ids granted per "client/idDbUser", by UpdateUserPermissions.</summary>
        private readonly Dictionary<string, HashSet<int>> UserPermissions = new Dictionary<string, HashSet<int>>();

        public WebApiServer(int port, string dataFile)
        {
            Data = JObject.Parse(File.ReadAllText(dataFile));
            Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public int SessionCount { get { lock (Lock) return Sessions.Count; } }

        public void Start()
        {
            Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            Listener.Close();
        }

        private void Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = Listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception ex) { Write(ctx, Reply(1, 500, ex.Message, null)); }
                ctx.Response.Close();
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            string[] path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            lock (Lock)
            {
                if (path[0] == "importCosts")
                {
                    // An upload (WebClient.UploadFile) reads no reply: a failure is an HTTP error.
                    JObject reply = ImportCosts(ctx.Request.Headers["SessionId"], ctx.Request.Headers["ColumnOrder"], body);
                    if ((int)reply["ErrorCode"] != Ok)
                        ctx.Response.StatusCode = (int)reply["Status"];
                    Write(ctx, reply);
                    return;
                }
                JObject req = body.Trim().StartsWith("{") ? JObject.Parse(body) : new JObject();
                Write(ctx, Call(path[0], path.Length > 1 ? path[1] : null, ctx.Request.Headers["SessionId"], req));
            }
        }

        private JObject Call(string name, string arg, string sessionId, JObject req)
        {
            switch (name)
            {
                case "AuthenticateUser":
                case "GetUserPermissions":
                    JObject user = FindUser(req);
                    if (user == null)
                        return Reply(NotValidCredentials, HttpUnauthorized, "Invalid login or password", null);
                    JObject permissions = Permissions(user);
                    if (name == "GetUserPermissions")
                        return Reply(Ok, HttpOk, null, new JObject { ["Permissions"] = permissions });
                    string id = Guid.NewGuid().ToString("N");
                    Sessions[id] = user;
                    permissions["SessionId"] = id;
                    return Reply(Ok, HttpOk, null, new JObject { ["Token"] = permissions });
                case "CloseUserSession":
                    sessionId = (string)req["SessionId"] ?? sessionId;
                    if (sessionId == null || !Sessions.Remove(sessionId))
                        return NoSession();
                    return Reply(Ok, HttpOk, null, new JObject());
            }

            // Everything else needs a live session.
            JObject u;
            if (sessionId == null || !Sessions.TryGetValue(sessionId, out u))
                return NoSession();
            string client = (string)u["Clients"]?.First ?? "";

            switch (name)
            {
                case "KeepSession":
                    return Reply(Ok, HttpOk, null, new JObject());
                case "LogInformation":
                    LoggedMessages.Add(new JObject { ["Login"] = u["Login"], ["Information"] = req["Information"], ["Messagetype"] = req["Messagetype"] });
                    return Reply(Ok, HttpOk, null, new JObject());
                case "AddFirstLoginDateToCrm":
                    string key = (string)u["Login"] + "/" + (int?)req["AppType"];
                    if (!FirstLoginDates.ContainsKey(key))
                        FirstLoginDates[key] = DateTime.UtcNow;
                    return Reply(Ok, HttpOk, null, new JObject());
                case "GetETollBalance":
                    return Reply(Ok, HttpOk, null, new JObject { ["Result"] = Data["ETollBalances"]?[client] ?? new JArray() });
                case "GetVehicleRoamingInfo":
                    JToken risk = Data["VehicleRoaming"]?[arg ?? ""];
                    if (risk == null)
                        return Reply(VehicleNotFound, HttpNotFound, "Vehicle not found", null);
                    return Reply(Ok, HttpOk, null, new JObject { ["RiskCategory"] = risk });
                case "GetCosts":
                    return Reply(Ok, HttpOk, null, new JObject { ["Costs"] = Costs(client) });
                case "GetFilteredCosts":
                    string number = (string)req["Filter"]?["Number"] ?? "";
                    int? type = (int?)req["Filter"]?["CostType"];
                    return Reply(Ok, HttpOk, null, new JObject { ["Costs"] = new JArray(Costs(client).Where(c =>
                        ((string)c["N"]).IndexOf(number, StringComparison.OrdinalIgnoreCase) >= 0 && (type == null || (int)c["C"] == type))) });
                case "GetCostWithNumber":
                    return Reply(Ok, HttpOk, null, new JObject { ["Cost"] = Costs(client).FirstOrDefault(c => (string)c["N"] == (string)req["Number"]) });
                case "GetCostNumbers":
                    return Reply(Ok, HttpOk, null, new JObject { ["CostNumbers"] = new JArray(Costs(client).Select(c => c["N"]).Distinct()) });
                case "AddCost":
                    JObject cost = req["Cost"] as JObject;
                    if (cost == null || string.IsNullOrEmpty((string)cost["N"]))
                        return Reply(InvalidInputData, HttpBadRequest, "No cost number", null);
                    if (Costs(client).Any(c => (string)c["N"] == (string)cost["N"]))
                        return Reply(RoadCardCostWithNumberExists, HttpBadRequest, "Cost number exists", null);
                    cost.Remove("$type");
                    cost["I"] = DateTime.UtcNow;
                    Costs(client).Add(cost);
                    return Reply(Ok, HttpOk, null, new JObject());
                case "DeleteCost":
                    var numbers = new HashSet<string>((req["CostNumbers"] ?? new JArray()).Select(n => (string)n));
                    foreach (JToken c in Costs(client).Where(c => numbers.Contains((string)c["N"])).ToList())
                        c.Remove();
                    return Reply(Ok, HttpOk, null, new JObject());
                case "ExportCosts":
                    int exportType = (int?)req["CostType"] ?? 0;
                    return Reply(Ok, HttpOk, null, new JObject { ["Costs"] = string.Join("\r\n", Costs(client)
                        .Where(c => (int)c["C"] == exportType).Select(c => string.Join(";", (string)c["N"], (string)c["S"], (string)c["F"]))) });
                case "GetRoadCardsByBillingCycle":
                    return Reply(Ok, HttpOk, null, new JObject { ["RoadCards"] = new JArray(InCycle(client, "RoadCards", "DateFrom", req)) });
                case "GetApprovalTasksByBillingCycle":
                    return Reply(Ok, HttpOk, null, new JObject { ["ApprovalTasks"] = new JArray(InCycle(client, "ApprovalTasks", "CardDateFrom", req)) });
                case "ApproveRoadCardsTasks":
                    // ApprovedState: 0 approved now, 1 approved before (the first approver stays).
                    var states = new JArray();
                    foreach (JToken id in req["RoadCardTaskIds"] ?? new JArray())
                    {
                        JObject task = Listed(client, "ApprovalTasks").OfType<JObject>().FirstOrDefault(t => (int)t["TaskId"] == (int)id);
                        if (task == null)
                            continue;
                        bool approved = task["ApprovedDate"] != null && task["ApprovedDate"].Type != JTokenType.Null;
                        if (!approved)
                        {
                            task["ApproverName"] = u["Login"];
                            task["ApproverId"] = u["Id"];
                            task["ApprovedDate"] = DateTime.UtcNow;
                        }
                        states.Add(new JObject { ["TaskId"] = task["TaskId"], ["State"] = approved ? 1 : 0, ["ApproverName"] = task["ApproverName"], ["ApproverId"] = task["ApproverId"], ["ApprovedDate"] = task["ApprovedDate"] });
                    }
                    return Reply(Ok, HttpOk, null, new JObject { ["ResultList"] = states });
                case "CreateWorkerSession":
                    int worker = (int?)req["WorkerId"] ?? 0;
                    WorkerCodes[worker] = new Random().Next(100000, 999999).ToString();
                    return Reply(Ok, HttpOk, null, new JObject { ["RegistrationCode"] = WorkerCodes[worker] });
                case "GetWorkerState":
                    int w = (int?)req["WorkerId"] ?? 0;
                    string code;
                    bool created = WorkerCodes.TryGetValue(w, out code);
                    return Reply(Ok, HttpOk, null, new JObject { ["WorkerId"] = w, ["State"] = created ? "Created" : "NotCreated", ["RegistrationCode"] = code });
                case "RemoveWorkerSession":
                    if (!WorkerCodes.Remove((int?)req["WorkerId"] ?? 0))
                        return NoSession();
                    return Reply(Ok, HttpOk, null, new JObject());
                case "GetAvailablePermissionsForUser":
                    // The data file's PermissionsGroups, each permission ticked when the user holds it.
                    HashSet<int> held = Held(client, req);
                    JArray groups = (JArray)(Data["PermissionsGroups"] ?? new JArray()).DeepClone();
                    foreach (JObject p in groups.SelectMany(g => g["Permissions"] ?? new JArray()).OfType<JObject>())
                        p["IsGranted"] = held.Contains((int)p["Id"]);
                    return Reply(Ok, HttpOk, null, new JObject { ["PermissionsGroups"] = groups });
                case "UpdateUserPermissions":
                    HashSet<int> permissions = Held(client, req);
                    foreach (JToken p in req["PermissionsToAdd"] ?? new JArray())
                        permissions.Add((int)p["Id"]);
                    foreach (JToken p in req["PermissionsToRemove"] ?? new JArray())
                        permissions.Remove((int)p["Id"]);
                    return Reply(Ok, HttpOk, null, new JObject());
                default:
                    return Reply(InvalidInputData, HttpNotFound, "Unknown function " + name, null);
            }
        }

        /// <summary>
        /// The user whose login and password match; DB / DatabaseName, when sent, must be the
        /// user's database. A login the data file doesn't list that signs in with its password to
        /// the request's database on the request's Server (a user made in the program) is the data
        /// file's user of that database under its own login.
        /// </summary>
        private JObject FindUser(JObject req)
        {
            string db = (string)req["DB"] ?? (string)req["DatabaseName"], server = (string)req["Server"];
            Func<JObject, bool> named = u => string.Equals((string)u["Login"], (string)req["Login"], StringComparison.OrdinalIgnoreCase);
            Func<JObject, bool> ofDb = u => string.IsNullOrEmpty(db) || string.Equals((string)u["Db"], db, StringComparison.OrdinalIgnoreCase);
            JObject[] users = Data["Users"].OfType<JObject>().ToArray();
            JObject user = users.FirstOrDefault(u => named(u) && (string)u["Password"] == (string)req["Password"] && ofDb(u));
            JObject like = users.Any(named) || string.IsNullOrEmpty(server) || string.IsNullOrEmpty(db) ? null : users.FirstOrDefault(ofDb);
            if (like == null)
                return user;
            var login = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = db, UserID = (string)req["Login"], Password = (string)req["Password"], Pooling = false, ConnectTimeout = 5 };
            try { using (var c = new SqlConnection(login.ConnectionString)) c.Open(); }
            catch (SqlException) { return null; }
            user = (JObject)like.DeepClone();
            user["Login"] = req["Login"];
            return user;
        }

        /// <summary>BradeZaUserPermissionsDto of a user (TokenDto without the session id).</summary>
        private static JObject Permissions(JObject user)
        {
            return new JObject
            {
                ["UserRights"] = user["UserRights"] ?? new JArray(),
                ["Clients"] = user["Clients"] ?? new JArray(),
                ["Modules"] = user["Modules"] ?? new JArray(),
                ["Properties"] = user["Properties"] ?? new JArray(),
                ["PackageName"] = user["PackageName"],
            };
        }

        private HashSet<int> Held(string client, JObject req)
        {
            string key = client + "/" + ((int?)req["IdDbUser"] ?? 0);
            HashSet<int> held;
            if (!UserPermissions.TryGetValue(key, out held))
                UserPermissions[key] = held = new HashSet<int>();
            return held;
        }

        private JArray Costs(string client)
        {
            JObject all = Data["Costs"] as JObject ?? (JObject)(Data["Costs"] = new JObject());
            return all[client] as JArray ?? (JArray)(all[client] = new JArray());
        }

        /// <summary>Rows of a client's list in the data file ("RoadCards", "ApprovalTasks").</summary>
        private JArray Listed(string client, string list)
        {
            return Data[list]?[client] as JArray ?? new JArray();
        }

        /// <summary>The rows whose date field falls in the request's Cycle (Month, Year).</summary>
        private IEnumerable<JToken> InCycle(string client, string list, string dateField, JObject req)
        {
            int month = (int?)req["Cycle"]?["Month"] ?? 0, year = (int?)req["Cycle"]?["Year"] ?? 0;
            return Listed(client, list).Where(r => ((DateTime)r[dateField]).Month == month && ((DateTime)r[dateField]).Year == year);
        }

        /// <summary>
        /// importCosts: a CSV file posted as multipart/form-data; ColumnOrder names the columns
        /// (Number, SapDescription, FkAccount, Type) and Type holds MPK, PSP or Zlecenie.
        /// </summary>
        private JObject ImportCosts(string sessionId, string columnOrder, string body)
        {
            JObject u;
            if (sessionId == null || !Sessions.TryGetValue(sessionId, out u))
                return NoSession();
            string[] columns = (columnOrder ?? "").Split(',').Select(c => c.Trim().ToLowerInvariant()).ToArray();
            int start = body.IndexOf("\r\n\r\n");
            int end = body.LastIndexOf("\r\n--");
            if (start < 0 || end <= start)
                return Reply(InvalidInputData, HttpBadRequest, "No file", null);
            JArray costs = Costs((string)u["Clients"]?.First ?? "");
            foreach (string line in body.Substring(start + 4, end - start - 4).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string[] f = line.Split(line.Contains(';') ? ';' : ',');
                Func<string, string> col = n => Array.IndexOf(columns, n) is int i && i >= 0 && i < f.Length ? f[i].Trim() : null;
                string type = (col("type") ?? "").ToUpperInvariant();
                int c = type == "PSP" ? 1 : type == "ZLECENIE" ? 2 : type == "MPK" ? 3 : 0;
                if (c == 0 || string.IsNullOrEmpty(col("number")))
                    return Reply(InvalidInputData, HttpBadRequest, "Bad row: " + line, null);
                foreach (JToken old in costs.Where(x => (string)x["N"] == col("number")).ToList())
                    old.Remove();
                costs.Add(new JObject { ["N"] = col("number"), ["I"] = DateTime.UtcNow, ["S"] = col("sapdescription"), ["F"] = col("fkaccount"), ["C"] = c });
            }
            return Reply(Ok, HttpOk, null, new JObject());
        }

        private static JObject NoSession()
        {
            return Reply(NoSessionOrExpired, HttpUnauthorized, "No session or session expired", null);
        }

        private static JObject Reply(int code, int status, string description, JObject result)
        {
            return new JObject { ["ErrorCode"] = code, ["ErrorDescription"] = description, ["Status"] = status, ["Result"] = result };
        }

        private static void Write(HttpListenerContext ctx, JObject reply)
        {
            byte[] data = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }

        /// <summary>WebApiServer.exe port [data.json]</summary>
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("WebApiServer.exe port [data.json]");
                return;
            }
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "webapi-data.json");
            using (var server = new WebApiServer(int.Parse(args[0]), data))
            {
                server.Start();
                Console.WriteLine("BradeZa web API stand-in on http://127.0.0.1:{0}/", args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
