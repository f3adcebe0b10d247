using System;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Kernel;
using Torlafen.LangTools;
using WebApiLibrary.Common;
using Http = BradeZaWebApi.Presentation.Http.Shared;

namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    /// <summary>
    /// The worker mobile-app session calls of the BradeZa web API (CreateWorkerSession,
    /// GetWorkerState, RemoveWorkerSession), sent through the user's web API session. Each call runs
    /// off the caller's thread and calls back on the thread that started it (the window's), with the
    /// reply or the exception.
    /// </summary>
    public static class WorkerAPIManager
    {
        public static void CreateWorkerAsync(int workerId, string phone, bool sendSMS, Action<CreateWorkerSessionResponse, Exception> callback)
        {
            Run<CreateWorkerResult, CreateWorkerSessionResponse>(new CreateWorkerSessionRequest
            {
                Client = ClientId(), Server = ServerName(), WorkerId = workerId,
                CreatedByUserId = AGS.Glob.User != null ? AGS.Glob.User.IdUser : 0, Phone = phone, SendSMS = sendSMS
            }, "CreateWorkerSession", null, callback);
        }

        /// <summary>delayMs, when given, waits that long before asking (the selection may change meanwhile).</summary>
        public static void GetWorkerStateAsync(int workerId, Action<GetWorkerStateResponse, Exception> callback, int? delayMs = null)
        {
            Run<GetWorkerStateResult, GetWorkerStateResponse>(new GetWorkerStateRequest
            {
                Client = ClientId(), Server = ServerName(), WorkerId = workerId
            }, "GetWorkerState", delayMs, callback);
        }

        public static void RemoveWorkerAsync(int workerId, Action<RemoveWorkerSessionResponse, Exception> callback)
        {
            Run<RemoveWorkerSessionResult, RemoveWorkerSessionResponse>(new RemoveWorkerSessionRequest
            {
                Client = ClientId(), Server = ServerName(), WorkerId = workerId
            }, "RemoveWorkerSession", null, callback);
        }

        /// <summary>The text shown for a failed call: the localized "CardFiles.WorkerAPI.[code]".</summary>
        public static string GetErrorMessage(ResultCode code)
        {
            return LC.Localizer != null ? LC.Localizer["CardFiles.WorkerAPI." + code] : code.ToString();
        }

        private static string ClientId()
        {
            return FromSqlConn(c => c.Database);
        }

        private static string ServerName()
        {
            return FromSqlConn(c => c.DataSource);
        }

        /// <summary>A value of the program's SQL connection, which is given back to the pool at once.</summary>
        private static string FromSqlConn(Func<System.Data.SqlClient.SqlConnection, string> value)
        {
            System.Data.SqlClient.SqlConnection conn = AGS.SqlConn;
            if (conn == null)
                return null;
            try
            {
                return value(conn);
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        private static void Run<TResult, TResponse>(object request, string function, int? delayMs, Action<TResponse, Exception> callback)
            where TResult : Http.AbstractResponse, new()
            where TResponse : BradeZaWebResponse<TResult>, new()
        {
            SynchronizationContext ctx = SynchronizationContext.Current;
            Task.Run(() =>
            {
                TResponse response = null;
                Exception error = null;
                try
                {
                    if (delayMs.HasValue && delayMs.Value > 0)
                        Thread.Sleep(delayMs.Value);
                    Http.BradeZaWebResponse<TResult> r = BradeZaApi.Instance.TrySendRequest<TResult>(request, function, HttpMethod.POST);
                    response = new TResponse
                    {
                        ErrorCode = (ResultCode)(int)r.ErrorCode,
                        ErrorDescription = r.ErrorDescription,
                        Status = (EHttpStatus)(int)r.Status,
                        Result = r.Result
                    };
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (ctx != null)
                    ctx.Post(_ => callback(response, error), null);
                else
                    callback(response, error);
            });
        }
    }
}
