/*
 * Shapes for querying a worker's state: the request identifies client, server and worker, and the
 * typed response's result returns the state, worker id, worker code and registration code.
 */
namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    public class GetWorkerStateRequest
    {
        public string Client { get; set; }
        public string Server { get; set; }
        public int WorkerId { get; set; }
    }

    public class GetWorkerStateResult : BradeZaWebApi.Presentation.Http.Shared.AbstractResponse
    {
        public WorkerState State { get; set; }
        public int WorkerId { get; set; }
        public string WorkerCode { get; set; }
        public string RegistrationCode { get; set; }
    }

    public class GetWorkerStateResponse : BradeZaWebResponse<GetWorkerStateResult>
    {
    }
}
