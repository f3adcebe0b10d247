/*
 * A common response envelope: each response starts as Ok for both HTTP status and result code, and
 * BradeZaWebResponse<T> adds a typed Result payload.
 */
namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    public class BaseBradeZaWebResponse
    {
        public ResultCode ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public EHttpStatus Status { get; set; }

        public BaseBradeZaWebResponse()
        {
            Status = EHttpStatus.Ok;
            ErrorCode = ResultCode.Ok;
        }
    }

    public class BradeZaWebResponse<T> : BaseBradeZaWebResponse
    {
        public T Result { get; set; }
    }
}
