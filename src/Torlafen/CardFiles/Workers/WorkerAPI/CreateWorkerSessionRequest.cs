/*
 * Shapes for creating a worker session: the request names client, server, worker, creating user, a
 * phone and whether to send an SMS. The typed response's result returns a registration code.
 */
namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    public class CreateWorkerSessionRequest
    {
        public string Client { get; set; }
        public string Server { get; set; }
        public int WorkerId { get; set; }
        public int CreatedByUserId { get; set; }
        public string Phone { get; set; }
        public bool SendSMS { get; set; }
    }

    public class CreateWorkerResult : BradeZaWebApi.Presentation.Http.Shared.AbstractResponse
    {
        public string RegistrationCode { get; set; }
    }

    public class CreateWorkerSessionResponse : BradeZaWebResponse<CreateWorkerResult>
    {
    }
}
