/*
 * Raises an alert when a device has sent no frame for more than a configured number of hours, and
 * keeps it on while the silence lasts. SetParams reads hours from the XML Params block, and the
 * default is 0. Check uses only the first connection entry of an OffDevices message and compares
 * its last frame time with the current UTC time. It keeps the first alert start across repeated
 * true results and records the last frame time as the stop whenever the gap is within the limit.
 */
using System;
using Torlafen.SrvTools;
using System.Xml;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// Алерт фиксирует отсутствие данных по устройству в течении X часов
    /// </summary>
    class OffDeviceParams : AlertParams
    {
        #region Variables
        // часов до тревоги об отсутствии связи
        private int mHours = 0;
        #endregion

        #region CTR
        public OffDeviceParams()
        {
        }
        #endregion

        #region Methods
        public override bool Check(AlertMessage msg)
        {
            if (msg.Type != AlertMessageTypes.OffDevices)
                return false;

            OffDevicesMessage offMsg = (OffDevicesMessage)msg;
            LastDevConnection conn = offMsg.Data[0];

            // Example: with hours 4, a last frame 5.5 hours ago gives 5.5 > 4 and alerts, while a
            // gap of exactly 4 hours does not.
            if ((DateTime.UtcNow - conn.LastFrame).TotalHours > mHours)
            {
                if (!mAlertStart.HasValue)
                {
                    // Only the first frame time of an outage becomes the start.
                    mAlertStart = conn.LastFrame;
                }

                return true;
            }
            else
            {
                mAlertStop = conn.LastFrame;

                return false;
            }
        }

        public override void SetParams(String par)
        {
            base.SetParams(par);

            XmlDocument dom = new XmlDocument();
            dom.XmlResolver = null;
            dom.LoadXml(par);
            XmlNode root = dom["Params"];

            foreach (XmlNode Param in root.ChildNodes)
            {
                if ((Param.Name != "Param") || (Param.Attributes["Key"] == null))
                    continue;

                if (Param.Attributes["Key"].Value == "hours")
                {
                    mHours = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
            }
        }
        #endregion
    }
}
