using System;
using System.IO;
using SevenZip;
using SevenZip.Compression.LZMA;

namespace Torlafen.Compression
{
    /// <summary>
    /// LZMA packing of the memory-card data the client uploads (MSG_DataMMCPacket.S_Data with
    /// S_Compressed) and the collector unpacks. Form of a packed block (the .lzma form): coder
    /// properties (5), unpacked length (8, little-endian), LZMA stream.
    /// </summary>
    public class CompressionLZMA
    {
        static readonly CoderPropID[] PropertyIds = { CoderPropID.DictionarySize, CoderPropID.EndMarker };
        static readonly object[] Properties = { 1 << 20, false };

        public byte[] Compress(byte[] data)
        {
            Encoder encoder = new Encoder();
            encoder.SetCoderProperties(PropertyIds, Properties);
            using (MemoryStream inStream = new MemoryStream(data))
            using (MemoryStream outStream = new MemoryStream())
            {
                encoder.WriteCoderProperties(outStream);
                outStream.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
                encoder.Code(inStream, outStream, data.Length, -1, null);
                return outStream.ToArray();
            }
        }

        public byte[] Decompress(byte[] data)
        {
            byte[] props = new byte[5];
            Array.Copy(data, props, 5);
            long outSize = BitConverter.ToInt64(data, 5);
            Decoder decoder = new Decoder();
            decoder.SetDecoderProperties(props);
            using (MemoryStream inStream = new MemoryStream(data, 13, data.Length - 13))
            using (MemoryStream outStream = new MemoryStream())
            {
                decoder.Code(inStream, outStream, data.Length - 13, outSize, null);
                return outStream.ToArray();
            }
        }
    }
}
