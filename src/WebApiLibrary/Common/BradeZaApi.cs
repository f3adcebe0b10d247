/*
 * Holds one process-wide client for the BradeZa web API. Connect authenticates with the data from
 * BradeZaAuthentication and stores an ISession carrying permissions, properties and, when a server
 * session was created, its id. Calls go through SendRequest or TrySendRequest to DoRequest, which
 * sends a JSON HTTP request to the configured endpoint with the session id header and proxy, and
 * wraps transport failures as BradeZaRequestException. A SESSION_DOES_NOT_EXISTS reply triggers
 * one re-authentication and retry. When a server session exists, a timer sends KeepSession after
 * ten idle minutes; each completed request restarts that countdown, and CloseUserSession stops it
 * and ends the session.
 */
using BradeZaWebApi.Application.Shared;
using BradeZaWebApi.Application.Shared.UserPermissions;
using BradeZaWebApi.Presentation.Http.Authentication;
using BradeZaWebApi.Presentation.Http.Shared;
using BradeZaWebApi.Presentation.Http.UserPermissions;
using BradeZaWebApi.Presentation.Http.UserSession;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Timers;
using WebApiLibrary.Authentication;
using WebApiLibrary.Config;
using WebApiLibrary.Exceptions;
using WebApiLibrary.Log;
using WebApiLibrary.Permissions;
using WebApiLibrary.Session;

namespace WebApiLibrary.Common
{
    /// <summary>
    /// Sealed with a private constructor, so the only instance is the one exposed through Instance.
    /// </summary>
    public sealed class BradeZaApi : IBradeZaApi
    {
        /// <summary>
        /// Static, so every Initialize call in the process is serialized on this one object.
        /// </summary>
        private static object Lock = new object();
        /// <summary>
        /// Created eagerly; the explicit static constructor below keeps the type from being marked
        /// beforefieldinit, so this runs on first use of the type.
        /// </summary>
        private static readonly BradeZaApi instance = new BradeZaApi();
        private static bool isInitialized = false;
        /// <summary>
        /// Null until Connect succeeds, set back to null at the start of every Initialize, and
        /// cleared by a successful CloseUserSession; members that read it unchecked need a prior
        /// successful Connect.
        /// </summary>
        private ISession Session;

        private Timer TimerKeepSession;
        /// <summary>
        /// In milliseconds: 600000 ms is ten minutes without any request before a KeepSession call
        /// is sent.
        /// </summary>
        private double KeepSessionInterval = 600000;

        /// <summary>
        /// Both permission getters throw an authentication exception instead of returning an empty
        /// set when nobody is connected, so callers can tell "not logged in" from "no permissions".
        /// </summary>
        public System.Collections.Generic.HashSet<ClientPermission> ModulePermissions
        {
            get
            {
                if (Session == null)
                {
                    throw new BradeZaAuthenticationException(ResultCode.ACCESS_DENIED, "User has not been authenticated");
                }

                return Session.ModulePermissions;
            }
        }

        public System.Collections.Generic.HashSet<UserPermission> UserPermissions
        {
            get
            {
                if (Session == null)
                {
                    throw new BradeZaAuthenticationException(ResultCode.ACCESS_DENIED, "User has not been authenticated");
                }

                return Session.UserPermissions;
            }
        }

        public static IBradeZaApi Instance
        {
            get
            {
                return instance;
            }
        }

        static BradeZaApi()
        {
        }

        private BradeZaApi()
        {
        }

        /// <summary>
        /// Any exception from authentication or the first request passes to the caller, and Session
        /// is left null in that case.
        /// </summary>
        public void Connect()
        {
            
            Initialize();
        }

        /// <summary>
        /// Called from TrySendRequest when the server reports the session is gone; it repeats the
        /// full Connect sequence.
        /// </summary>
        private void Reconnect()
        {           
            Initialize();
        }
        private void Initialize()
        {
            System.Console.WriteLine("Initialize() - Start");
            // The lock keeps two concurrent reconnects from interleaving the reset, the login
            // request and the timer start.
            lock (Lock)
            {
                // Clearing the session and stopping the old timer first means a failed login
                // leaves no stale session and no timer still sending KeepSession.
                Session = null;
                StopTimerKeepSession();

                // Login data must already be stored in BradeZaAuthentication; without it nothing
                // is sent and the call throws AUTHENTICATION_FAILED.
                BradeZaUserAuthenticationData authData = BradeZaAuthentication.Instance.UserAuthenticationData;
                if (authData == null)
                {
                    System.Console.WriteLine("Initialize() - authData==null");
                    throw new BradeZaAuthenticationException(ResultCode.AUTHENTICATION_FAILED, "User has not been authenticated");
                }

                // Only the server-session path starts the keep-alive timer; the permissions-only
                // path gives a Session whose Id is null, so nothing needs to be kept alive.
                if (authData.CreateSession)
                {
                    Session = CreateSession(authData);
                    System.Console.WriteLine("Initialize() - CreateSession, SessionID: {0}", Session.Id);
                    StartKeepSession();
                }
                else
                {
                    Session = GetUserPermissions(authData);
                    System.Console.WriteLine("Initialize() - NO-CreateSession, SessionID: {0}", Session.Id);;
                }


            }
        }

        /// <summary>
        /// Fetches permissions without opening a server session; SendRequest throws on any non-OK
        /// result, so the response used here is always a successful one.
        /// </summary>
        private ISession GetUserPermissions(BradeZaUserAuthenticationData authData)
        {
            var request = new GetUserPermissionsRequest(authData);
            var response = SendRequest<GetUserPermissionsResponse>(request, "GetUserPermissions", HttpMethod.POST);

            return new Session.Session(response.Result.Permissions);
        }

        private ISession CreateSession(BradeZaUserAuthenticationData authData)
        {
            // If authData is not an AuthenticateUserRequest, request is null and DoRequest throws
            // ArgumentNullException before anything is sent.
            AuthenticateUserRequest request = authData as AuthenticateUserRequest;
            var response = SendRequest<AuthenticateUserResponse>(request, "AuthenticateUser", HttpMethod.POST);

            return new Session.Session(response.Result.Token);
        }

        /// <summary>
        /// Returns null when the name is not among the session's properties; it dereferences
        /// Session, so it needs a prior successful Connect.
        /// </summary>
        private IProperty GetProperty(string propertyName)
        {
            PropertyDto property = null;
            this.Session.Properties.TryGetValue(propertyName, out property);
            return property;
        }

        /// <summary>
        /// False for a missing property or a null or empty value; a value of only spaces counts as
        /// set.
        /// </summary>
        public bool IsAnyPropertyValueSet(string propertyName)
        {
            var prop = GetProperty(propertyName);
            return prop != null && !string.IsNullOrEmpty(prop.ValueString);

        }

        /// <summary>
        /// The stored text must parse as an int: with value 5, "5" gives true, while "abc" or a
        /// missing property gives false.
        /// </summary>
        public bool IsPropertyValueSet(string propertyName, int value)
        {
            var prop = GetProperty(propertyName);
            int intResult = 0;
            if (prop != null && int.TryParse(prop.ValueString, out intResult))
            {
                return intResult == value;
            }
            return false;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison; a property whose value is null matches a null
        /// argument.
        /// </summary>
        public bool IsPropertyValueSet(string propertyName, string value)
        {
            var prop = GetProperty(propertyName);
            return prop != null && prop.ValueString == value;
        }

        /// <summary>
        /// Uploads the file with WebClient instead of DoRequest, so there is no reconnect retry, no
        /// timer reset and no error wrapping; WebClient exceptions reach the caller unchanged.
        /// </summary>
        public void ImportRoadCardCosts(string path, string[] columnOrder)
        {
            var client = new WebClient();          
            // Without a session the method returns without uploading and without reporting
            // anything.
            if (this.Session != null)
            {
                client.Headers.Add("SessionId", this.Session.Id);
                // Columns travel as one comma-joined header: {"A","B","C"} becomes "A,B,C".
                client.Headers.Add("ColumnOrder", string.Join(",", columnOrder));
                client.UploadFile(CombineUrl(BradeZaConfig.Instance.Config.ApiEndpoint, "/importCosts"), path);
            }
        }

        /// <summary>
        /// Returns the first client id from the session's permission data, or null if it has none;
        /// throws if Connect has not succeeded.
        /// </summary>
        public string GetClientId()
        {
            return Session.GetClientId();
        }

        /// <summary>
        /// Called only from Initialize after a server session is created; AutoReset makes the timer
        /// fire every interval until it is stopped.
        /// </summary>
        private void StartKeepSession()
        {
            System.Console.WriteLine("StartKeepSession()");
            TimerKeepSession = new Timer();
            TimerKeepSession.Interval = KeepSessionInterval;
            TimerKeepSession.Elapsed += OnTimer;
            TimerKeepSession.AutoReset = true;
            TimerKeepSession.Enabled = true;
        }

        /// <summary>
        /// Stop followed by Start restarts the countdown, so KeepSession fires only after a full
        /// interval with no request; a stopped or missing timer is left as it is.
        /// </summary>
        private void ResetTimerKeepSession()
        {
            if (this.TimerKeepSession == null)
                return;

            System.Console.WriteLine("ResetTimerKeepSession()");

            if (this.TimerKeepSession.Enabled)
            {
                TimerKeepSession.Stop();
                TimerKeepSession.Start();
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so KeepSession runs
        /// concurrently with the caller's own requests.
        /// </summary>
        private void OnTimer(Object sender, ElapsedEventArgs e)
        {
            KeepSession();
        }

        /// <summary>
        /// Disposes the timer and drops the reference so a later StartKeepSession creates a fresh
        /// one and ResetTimerKeepSession sees null.
        /// </summary>
        private void StopTimerKeepSession()
        {
            if (TimerKeepSession == null)
                return;

            TimerKeepSession.Stop();
            TimerKeepSession.Dispose();
            TimerKeepSession = null;
        }

        /// <summary>
        /// A missing session also stops the timer, so it stops firing once nothing is connected.
        /// </summary>
        private void KeepSession()
        {
            if (Session == null)
            {
                StopTimerKeepSession();
                 System.Console.WriteLine("KeepSession - SessionID:null ");
                 return;
            }

            // The request body is empty; the session is identified only by the SessionId header
            // that DoRequest adds.
            DefaultRequest request = new DefaultRequest();
            var response = SendRequest<KeepSessionResponse>(request, "KeepSession", HttpMethod.POST);
            if (response.ErrorCode != ResultCode.OK)
            {
                 System.Console.WriteLine("KeepSession - response.Error");
                return;
            }  
           System.Console.WriteLine("KeepSession - SessionID: {0},  Time: {1}", Session.Id, DateTime.Now);            
        }

        /// <summary>
        /// The timer is stopped before the close request so no keep-alive can be sent during or
        /// after closing.
        /// </summary>
        public void CloseUserSession()
        {
            StopTimerKeepSession();
            if (Session == null)
            {
                System.Console.WriteLine("CloseUserSession - SessionID:null ");
                return;
            }

            CloseUserSessionRequest request = new CloseUserSessionRequest();
            request.SessionId = Session.Id;
            System.Console.WriteLine("Closing User Session - SessionID: {0} ", Session.Id);

            BradeZaWebResponse<CloseUserSessionResponse> response =null;
            // Send failures are swallowed because the session is being closed anyway; response
            // stays null and the check below covers that case.
            try
            {
                 response = SendRequest<CloseUserSessionResponse>(request, "CloseUserSession", HttpMethod.POST);
            }
            catch (System.Exception)
            {
                //Nothing to do when closing session
            }
           
            // Session is cleared only on an OK reply; after a failed close it stays set and a
            // later call can try again.
            if (response == null || response.ErrorCode != ResultCode.OK)
            {
                System.Console.WriteLine("CloseUserSession - response.Error");
                return;
            }
            
            System.Console.WriteLine("CloseUserSession - response.OK");
            Session = null;
        }

        /// <summary>
        /// Throws BradeZaRequestException for any non-OK result code.
        /// </summary>
        public BradeZaWebResponse<T> SendRequest<T>(object request, string functionName, HttpMethod method) where T : AbstractResponse, new()
        {
            return SendRequest<T>(request, functionName, method, null);
        }

        /// <summary>
        /// POST, as most calls are.
        /// </summary>
        public BradeZaWebResponse<T> SendRequest<T>(object request, string functionName) where T : AbstractResponse, new()
        {
            return SendRequest<T>(request, functionName, HttpMethod.POST, null);
        }

        /// <summary>
        /// Adds the strict rule to TrySendRequest: any non-OK result code is turned into a typed
        /// exception by FromResultCode.
        /// </summary>
        private BradeZaWebResponse<T> SendRequest<T>(object request, string functionName, HttpMethod method, ISession session) where T : AbstractResponse, new()
        {
            BradeZaWebResponse<T> response = TrySendRequest<T>(request, functionName, method, session);
            if (response.ErrorCode != ResultCode.OK)
            {
                throw BradeZaRequestException.FromResultCode(response.ErrorCode, response.ErrorDescription);
            }

            return response;
        }

        public BradeZaWebResponse<T> TrySendRequest<T>(object request, string functionName, HttpMethod method)
            where T : AbstractResponse, new()
        {
            return TrySendRequest<T>(request, functionName, method, null);
        }

        /// <summary>
        /// Wraps DoRequest with one automatic re-login and retry, and counts every completed
        /// request as activity for the keep-alive timer.
        /// </summary>
        private BradeZaWebResponse<T> TrySendRequest<T>(object request, string functionName, HttpMethod method, ISession session)
            where T : AbstractResponse, new()
        {

            var response = this.DoRequest<T>(request, functionName, method, session);

            // Only this code triggers the retry, and only once; if the second attempt fails too,
            // its result is returned as it is.
            if (response.ErrorCode == ResultCode.SESSION_DOES_NOT_EXISTS)
            {
                // Reconnect replaces Session; when session was passed as null, DoRequest picks up
                // the new Session on the retry.
                instance.Reconnect();
                response = this.DoRequest<T>(request, functionName, method, session);
            }

            // During Initialize the timer has already been cleared, so the login request itself
            // does not restart anything.
            ResetTimerKeepSession();
            return response;
        }

        /// <summary>
        /// Builds and sends the HTTP request and decodes the reply; it does not check the result
        /// code, which is left to its callers.
        /// </summary>
        private BradeZaWebResponse<T> DoRequest<T>(object request, string functionName, HttpMethod method, ISession session = null) where T : AbstractResponse, new()
        {

            // An explicit session argument wins; otherwise the current Session is used, and with
            // neither the request goes without a SessionId header.
            if (session == null && this.Session != null)
            {
                session = this.Session;
            }

            // The argument checks and CombineUrl run before the try, so their exceptions reach the
            // caller unwrapped rather than as BradeZaRequestException.
            if (request == null)
            {
                throw new ArgumentNullException("req");
            }

            if (string.IsNullOrEmpty(functionName))
            {
                throw new ArgumentException("Request name is null or empty");
            }

            // An empty endpoint list yields "", which makes CombineUrl throw
            // BradeZaConfigException.
            string functionEndpoint = CombineUrl(BradeZaConfig.Instance.Config.ApiEndpoint, functionName);
            BradeZaLog.Instance.Log(new LogRecord()
            {
                Level = LogLevel.Information,
                ClassName = GetType().ToString(),
                Message = string.Format("DoRequest: {0}", functionEndpoint)
            });

            BradeZaWebResponse<T> response;
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(functionEndpoint);
                // The enum member name becomes the HTTP verb, so HttpMethod.POST sends "POST".
                req.Method = Enum.GetName(typeof(HttpMethod), method).ToUpperInvariant();
                req.ContentType = "application/json";

                // HttpWebRequest's default timeout is 100000 ms, so doubling it allows 200000 ms
                // for the whole request.
                int timeout_multiplier = 2;
                req.Timeout = req.Timeout * timeout_multiplier;

                if (session != null)
                {
                    req.Headers.Add("SessionId", session.Id);
                }

                // A null Proxy leaves the request to the default proxy settings; Address must
                // parse as an absolute URI, or the Uri constructor throws and the error is wrapped
                // below.
                Proxy proxy = BradeZaConfig.Instance.Config.Proxy;
                if (proxy != null)
                {
                    System.Uri proxyUri = new System.Uri(proxy.Address);
                    req.Proxy = new WebProxy
                    {
                        Address = proxyUri,
                        BypassProxyOnLocal = proxy.BypassProxyOnLocal,
                        UseDefaultCredentials = proxy.UseDefaultCredentials                    
                    };

                }


                // Only POST and PUT carry a body; for other verbs the request object is checked
                // for null but never serialized.
                if (method == HttpMethod.POST || method == HttpMethod.PUT)
                {
                    // TypeNameHandling.Auto writes $type metadata where a value's runtime type
                    // differs from its declared type, so derived DTOs keep their type on the wire.
                    var payload = JsonConvert.SerializeObject(request, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
                    byte[] content = Encoding.UTF8.GetBytes(payload);
                    req.ContentLength = content.Length;
                    using (var stream = req.GetRequestStream())
                    {
                        stream.Write(content, 0, content.Length);
                    }
                }

                using (var webResponse = req.GetResponse())
                {
                    using (var stream = webResponse.GetResponseStream())
                    {
                        // Limits each read of the reply to 5000 ms, separately from the request
                        // timeout set above.
                        if(stream.CanTimeout)
                        {
                            stream.ReadTimeout =5000;
                        }
                        using (var reader = new StreamReader(stream))
                        {
                            var rawData = reader.ReadToEnd();
                            // TypeNameHandling.None ignores any $type in the reply, and
                            // NullValueHandling.Ignore leaves properties at their constructed
                            // defaults when the JSON holds null.
                            response = JsonConvert.DeserializeObject<BradeZaWebResponse<T>>(rawData, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.None,
                                                                                                                                 NullValueHandling = NullValueHandling.Ignore});
                            reader.Close();
                        }
                        stream.Flush();
                        stream.Close();
                    }
                    webResponse.Close();
                }

            }
            catch (Exception ex)
            {
                // Every failure, including HTTP errors and bad JSON, comes out as
                // BradeZaRequestException with code ERROR.
                throw new BradeZaRequestException(ResultCode.ERROR, string.Format("Function={0}, Request={1}\r\n{2}", functionName, request.ToString(), ex.Message), ex);
            }

            // Only result codes reported inside the JSON reach callers here; an HTTP error status
            // makes GetResponse throw and ends up in the ERROR wrapper above.
            return response;
        }

        /// <summary>
        /// Joins with exactly one slash: "a/b/" and "/importCosts" give "a/b/importCosts". Null,
        /// empty or whitespace-only bases throw.
        /// </summary>
        private static string CombineUrl(string baseUrl, string requestName)
        {
            if (string.IsNullOrEmpty(baseUrl) || baseUrl.Trim() == "")
            {
                throw new BradeZaConfigException(ResultCode.ERROR, "Invalid endpoint address");
            }

            return baseUrl.TrimEnd(new[] { '/' }) + "/" + requestName.TrimStart(new[] { '/' });
        }

        /// <summary>
        /// Runs DoRequest on a BackgroundWorker and reports through completed; there is no
        /// reconnect retry or timer reset on this path.
        /// </summary>
        private void SendRequestAsync<T>(object req, string funcName, HttpMethod method, Action<BradeZaWebResponse<T>, Exception> completed, int? delay = null) where T : AbstractResponse, new()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
            {
                BradeZaWebResponse<T> response = null;

                // The optional delay is in milliseconds and blocks only the worker thread.
                if (delay.HasValue)
                {
                    System.Threading.Thread.Sleep(delay.Value);
                }
                try
                {
                    // Library exceptions are passed on as they are; any other exception is wrapped
                    // as ERROR with its original kept as the inner exception.
                    response = DoRequest<T>(req, funcName, method);
                }
                catch (BradeZaException mex)
                {
                    e.Result = new RequestResult<T>(mex);
                    return;
                }
                catch (Exception ex)
                {
                    BradeZaException result = new BradeZaRequestException(ResultCode.ERROR, "Request failed", ex);
                    e.Result = new RequestResult<T>(result);
                    return;
                }

                // A non-OK reply is turned into the same typed exceptions the synchronous
                // SendRequest throws.
                if (response.ErrorCode != ResultCode.OK)
                {
                    BradeZaException result = BradeZaRequestException.FromResultCode(response.ErrorCode, response.ErrorDescription);
                    e.Result = new RequestResult<T>(result);
                    return;
                }

                e.Result = new RequestResult<T>(response);
            };

            // BackgroundWorker raises this event on the synchronization context captured when
            // RunWorkerAsync was called, if there is one, so completed can touch UI objects.
            worker.RunWorkerCompleted += (sender, e) =>
            {
                RequestResult<T> result = (RequestResult<T>)e.Result;
                completed(result.Response, result.Error);
            };

            worker.RunWorkerAsync();
        }

    }
}
