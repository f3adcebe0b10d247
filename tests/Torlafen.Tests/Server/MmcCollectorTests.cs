/*
 * Runs the memory-card collector on a free loopback port with a temporary repository. The test
 * sends one card file as init, data and end packets and checks the bytes stored on disk.
 */
using System;
using System.IO;
using System.Linq;
using Torlafen.ASMMCCollector;
using Torlafen.CliSrvComm;
using Torlafen.Compression;
using Torlafen.SharedObj.RPK;
using TorlafenServer;
using Xunit;

namespace Torlafen.Tests.Server
{
    /// <summary>The memory-card collector (MMCSrv) on loopback, behind HelloNew's licence check.</summary>
    public class MmcCollectorTests
    {
        [Fact]
        public void MmcFile_UploadedPackedToTheCollector_LandsInTheRepository()
        {
            int port = ServerClientsTests.FreePort();
            string repo = Path.Combine(Path.GetTempPath(), "mmcrepo-" + Guid.NewGuid().ToString("N"));
            // Writes the configuration holding the collector's port and repository; Reconfigure
            // reads it, so it must run before Start.
            ServerClientsTests.WriteConfig("6000", port.ToString(), "6001", repo);
            MMCSrv srv = new MMCSrv(new MsgRouter(), new LicenceMngr());
            srv.Reconfigure();
            srv.Start();
            try
            {
                using (ServerClientsTests.PacketLink c = new ServerClientsTests.PacketLink(port))
                {
                    c.KeyExchange();
                    ServerClientsTests.AuthorizeBehindLicence(srv, 1, NetPacketMngrBase.Status.Authorized);

                    // A card of RPK recorder EOFR00000042: its header, then its records, sent packed
                    // as the client's MMCSender2 sends them.
                    byte[] header = RPKMMCHeader.CreateFormatHeader("EOFR00000042", 10, false, null);
                    // The records are 1600 bytes counting 0 to 15 over and over: 0, 1, …, 15, 0,
                    // 1, and so on.
                    byte[] records = Enumerable.Range(0, 1600).Select(i => (byte)(i % 16)).ToArray();
                    c.Send(new InitMMCPacket { FileName = "card1", FileSize = header.Length + records.Length, Header = header });
                    Assert.Equal(InitMMCStatus.Ok, c.Receive<InitMMCReply>().Status);
                    // The records start at the header's length, because the header went with the
                    // init packet. DataLen is the unpacked length, while Data carries the
                    // LZMA-packed bytes.
                    c.Send(new DataMMCPacket { DataPos = header.Length, DataLen = records.Length, Compressed = true, Data = new CompressionLZMA().Compress(records) });
                    Assert.Equal(DataMMCStatus.Ok, c.Receive<DataMMCReply>().Status);
                    c.Send(new EndMMCPacket { FileSize = header.Length + records.Length });
                    Assert.Equal(EndMMCStatus.Ok, c.Receive<EndMMCReply>().Status);

                    // The card lands in a folder named after the recorder in its header, as
                    // card1.mmc, holding the header followed by the unpacked records.
                    Assert.Equal(header.Concat(records).ToArray(), File.ReadAllBytes(Path.Combine(repo, "EOFR00000042", "card1.mmc")));
                }
            }
            finally
            {
                srv.Stop();
                // Deleting the repository may fail with IOException, and that failure is ignored.
                try { Directory.Delete(repo, true); } catch (IOException) { }
            }
        }
    }
}
