/*
 * Sends each distinct error message once to the web API's LogInformation endpoint, after a debug
 * log entry that records whether the API is connected. Send failures are only logged at debug
 * level.
 */
using BradeZaWebApi.Presentation.Http.LogInformations;
using BradeZaWebApi.Presentation.Http.Shared;

namespace Torlafen.Kernel
{
	using System;
	using System.Collections.Generic;
    using FentaTo.Log;
using static FentaTo.Log.Logs;
    using WebApiLibrary.Common;
    using HttpMethod = WebApiLibrary.Common.HttpMethod;

    public static class LoggerWebService
    {
        /// <summary>
        /// Holds message hash codes for the process lifetime; two different messages with equal
        /// hashes count as the same.
        /// </summary>
        private static HashSet<int> ErrorsHashCodes = new HashSet<int>();

        public static void WriteLog(string logMessage)
        {
            if (IsAlreadySendedError(logMessage))
                return;

            var isAlive = BradeZaApiConnector.Instance.IsConnected;
            Logs.Log(LogLevel.Debug, String.Format("LoggerWebService. Web API connected: {0}, LogMessage:{1}", isAlive,
                logMessage));

            if (isAlive == false)
                return;

            LogInformationRequest request = new LogInformationRequest
            {
                Information = logMessage,
                Messagetype = LogMessageType.Error
            };

            try
            {
                BradeZaApi.Instance.SendRequest<EmptyResponse>(request, "LogInformation", HttpMethod.Post);
            }
            catch (Exception ex)
            {
                Logs.Log(LogLevel.Debug, ex);
            }
        }

        private static bool IsAlreadySendedError(string logMessage)
        {
            // The hash is recorded before the connection check, so a repeated message is dropped
            // even if the first one was not sent.
            var isNewError = ErrorsHashCodes.Add(logMessage.GetHashCode());
            return !isNewError;
        }
    }
}
