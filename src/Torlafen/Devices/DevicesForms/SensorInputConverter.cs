/*
 * Turns two kinds of device parameter descriptions into flat lists of SensorInputInfo, each
 * carrying a SensorConnectionInfo that says where its value is read. Neither method sets Kind, so
 * every entry keeps the constructor's Extension value; an empty input yields an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Torlafen.Utils.DeviceSharedObj;
using Torlafen.Utils.DeviceSharedObj.ITekV2.TelemetricDataDescription;

namespace Torlafen.Devices.DevicesForms
{
    internal static class SensorInputConverter
    {

        /// <summary>
        /// Emits each parameter followed by one entry per binary sub-parameter; e.g. a parameter
        /// with ID 10 and two bits gives three entries, all with DeviceInIndex 10, the last two
        /// also carrying their bit's mask and their own Id.
        /// </summary>
        public static IList<SensorInputInfo> FromTeltonika2021Parameters(IEnumerable<IParameterInfo> parameterInfos)
        {
            
            // 100 is only the starting capacity; the list grows past it.
            var tlmSensorInputs = new List<SensorInputInfo>(100);

            foreach (var parameterInfo in parameterInfos)
            {
                tlmSensorInputs.Add
                (
                    new SensorInputInfo
                    {
                        Id = parameterInfo.ID
                        , ConnectionInfo = new SensorConnectionInfo
                        {
                            DeviceInIndex = parameterInfo.ID
                        }
                        , Description = parameterInfo.Description
                        , DevSupport = parameterInfo.DevSupport
                        , Name = parameterInfo.Name
                        , Unit = parameterInfo.Unit
                    }
                );
                
                // Bits point at the parent's ID rather than their own, so they read the same input
                // as the parent and differ only by mask.
                tlmSensorInputs.AddRange
                (
                    parameterInfo.GetBinaryParamList().Select
                        (
                            binParameterInfo => new SensorInputInfo
                            {
                                Id = binParameterInfo.ID
                                , ConnectionInfo = new SensorConnectionInfo
                                {
                                    DeviceInIndex = parameterInfo.ID
                                    , BitMask = binParameterInfo.Bitmask 
                                }
                                , Description = binParameterInfo.Description
                                , DevSupport = binParameterInfo.DevSupport
                                , Name = binParameterInfo.Name
                                , Unit = string.Empty
                            }
                        )
                        .ToList()
                );
            }
            
            return tlmSensorInputs;
        }

        /// <summary>
        /// Emits one entry per telemetric value, describing it as a bit field: StartPos is its bit
        /// shift and Length its bit count, so a shift of 0 still writes tlmStartPos while a count
        /// of 0 omits tlmLength.
        /// </summary>
        public static IList<SensorInputInfo> FromITekTelemetry
        (
            IEnumerable<ITelemetricValueInfo> telemetry
        )
        {
            var tlmSensorInputs = new List<SensorInputInfo>(100);

            foreach (var telemetricValueInfo in telemetry)
            {
                tlmSensorInputs.Add
                (
                    new SensorInputInfo
                    {
                        Description = telemetricValueInfo.Description
                        , DevSupport = telemetricValueInfo.DevSupport
                        , Id = telemetricValueInfo.ID
                        , Name = telemetricValueInfo.Name
                        , Unit = telemetricValueInfo.Unit
                        , ConnectionInfo = new SensorConnectionInfo
                        {
                            DeviceInIndex = telemetricValueInfo.ID
                            , StartPos = telemetricValueInfo.BitsShift
                            , Length = telemetricValueInfo.BitsCount
                        }
                    }
                );
            }
            
            return tlmSensorInputs;
        }

    }
}
