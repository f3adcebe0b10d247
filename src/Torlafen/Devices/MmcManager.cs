/*
 * Enums for MMC manager tasks: task kind, task status, and read activity, where Scan equals
 * Reading.
 */
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Windows.Forms;
using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.Devices
{
    enum MMCMngrTaskType { CheckDisks, ReadDisk, PrepareSend, SendFile}
    enum MMCMngrTaskStatus { Waiting, Process, Ok, Error}
    enum MMCMngrReadTaskActivity { Reading, Deleting, Scan = Reading }


}
