using System;
using System.Threading;

namespace FentaTo.Measurement
{
    /// <summary>
    /// Hands measurement hits to the collecting endpoint, one request per hit, off the caller's thread.
    /// With no endpoint set the hits are dropped.
    /// </summary>
    public class MeasurementSender : Measurement
    {
        private static readonly MeasurementSender Instance = new MeasurementSender();

        public string EndPoint { get; set; }

        public static MeasurementSender getInstance()
        {
            return Instance;
        }

        public void PickMeasure(MeasurementElement value)
        {
            if (string.IsNullOrEmpty(EndPoint) || value == null) return;
            var client = new RestClient { endPoint = EndPoint, httpMethod = httpVerb.POST, postConent = value.payload() };
            ThreadPool.QueueUserWorkItem(_ => client.MakeRequest());
        }
    }
}
