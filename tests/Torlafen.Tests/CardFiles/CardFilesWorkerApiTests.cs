using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Torlafen.CardFiles.Workers.WorkerAPI;
using Torlafen.Tests.SqlServer;
using WebApiLibrary.Authentication;
using WebApiLibrary.Common;
using WebApiLibrary.Config;
using Xunit;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// A worker's mobile-app access as the worker card grants, shows and takes it back, through the
    /// signed-in user's web API session against the stand-in on a free local port.
    /// </summary>
    [Collection("SqlServer")]
    public class CardFilesWorkerApiTests : IDisposable
    {
        private const string Data = @"{ ""Users"": [ { ""Login"": ""dispatcher"", ""Password"": ""s3cret"", ""Db"": ""FLEET"",
            ""Clients"": [ ""FLEET"" ], ""Modules"": [ ""Desktop"" ], ""UserRights"": [ ""AppUser"" ], ""Properties"": [] } ] }";

        private readonly string DataFile = Path.GetTempFileName();
        private readonly WebApiServer.WebApiServer Server;

        public CardFilesWorkerApiTests(SqlServerFixture sql)
        {
            // The client and server named in each request are those of the signed-in database.
            Torlafen.Kernel.AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            File.WriteAllText(DataFile, Data);
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Server = new WebApiServer.WebApiServer(port, DataFile);
            Server.Start();
            var config = new Config();
            config.ApiEndpointsList.Add(string.Format("http://127.0.0.1:{0}/", port));
            BradeZaConfig.Instance.Config = config;
            BradeZaAuthentication.Instance.AuthenticateUserByDatabaseName("127.0.0.1", "FLEET", "dispatcher", "s3cret", true, "Linux", "host", "TorlafenClient 1.0");
        }

        public void Dispose()
        {
            BradeZaApi.Instance.CloseUserSession();
            Server.Dispose();
            File.Delete(DataFile);
            Torlafen.Kernel.AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>Runs one asynchronous call and waits for its callback, which comes on this thread (the window's) by its messages.</summary>
        private static T Wait<T>(Action<Action<T, Exception>> call) where T : class
        {
            T reply = null;
            Exception error = null;
            var done = new ManualResetEventSlim();
            call((r, e) => { reply = r; error = e; done.Set(); });
            for (int i = 0; i < 12000 && !done.Wait(10); i++)
                System.Windows.Forms.Application.DoEvents();
            Assert.True(done.IsSet);
            Assert.Null(error);
            return reply;
        }

        [Fact]
        public void AccessIsGrantedShownAndTakenBack()
        {
            var created = Wait<CreateWorkerSessionResponse>(cb => WorkerAPIManager.CreateWorkerAsync(12, "600100200", false, cb));
            Assert.Equal(ResultCode.Ok, created.ErrorCode);
            Assert.False(string.IsNullOrEmpty(created.Result.RegistrationCode));

            var state = Wait<GetWorkerStateResponse>(cb => WorkerAPIManager.GetWorkerStateAsync(12, cb, 10));
            Assert.Equal(WorkerState.Created, state.Result.State);
            Assert.Equal(12, state.Result.WorkerId);
            Assert.Equal(created.Result.RegistrationCode, state.Result.RegistrationCode);

            Assert.Equal(ResultCode.Ok, Wait<RemoveWorkerSessionResponse>(cb => WorkerAPIManager.RemoveWorkerAsync(12, cb)).ErrorCode);
            Assert.Equal(WorkerState.NotCreated, Wait<GetWorkerStateResponse>(cb => WorkerAPIManager.GetWorkerStateAsync(12, cb)).Result.State);
        }

        [Fact]
        public void TakingBackAccessThatIsNotThereReportsNoSession()
        {
            // The worker card counts this reply as success: the worker ends with no access.
            Assert.Equal(ResultCode.NoSessionOrExpired, Wait<RemoveWorkerSessionResponse>(cb => WorkerAPIManager.RemoveWorkerAsync(99, cb)).ErrorCode);
        }
    }
}
