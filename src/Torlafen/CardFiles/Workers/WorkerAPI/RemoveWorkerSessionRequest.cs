/*
 * Shapes for removing a worker session by client, server and worker id. The typed response's
 * result declares no fields of its own.
 */
namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    public class RemoveWorkerSessionRequest
    {
        public string Client { get; set; }
        public string Server { get; set; }
        public int WorkerId { get; set; }
    }

    public class RemoveWorkerSessionResult : BradeZaWebApi.Presentation.Http.Shared.AbstractResponse
    {
    }

    public class RemoveWorkerSessionResponse : BradeZaWebResponse<RemoveWorkerSessionResult>
    {
    }
}
