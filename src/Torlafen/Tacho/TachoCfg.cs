using Torlafen.Utils;

namespace Torlafen.Tacho
{
    /// <summary>
    /// Tachograph settings kept in the global configuration: after how many days since the last
    /// download a vehicle's memory and a driver's card are shown as due.
    /// </summary>
    public class TachoCfg
    {
        public int TachoMemReadDays = 28;
        public int DriverCardReadDays = 28;

        public void FromXml(string xml)
        {
            XMLDocSupport doc = new XMLDocSupport("TachoCfg");
            doc.LoadXML(xml);
            TachoMemReadDays = doc.GetValue("/TachoMemReadDays", TachoMemReadDays);
            DriverCardReadDays = doc.GetValue("/DriverCardReadDays", DriverCardReadDays);
        }
    }
}
