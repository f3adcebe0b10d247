/*
 * Compresses and decompresses whole files with LZMA through the SevenZip library. Compress writes
 * only the 5-byte coder properties header and then the raw stream, with no size field and no end
 * marker. So Decompress must be given the exact uncompressed length by its caller. The encoder and
 * decoder are instance fields reused by every call on the same object.
 */
using System.IO;
using SevenZip;
using SevenZip.Compression.LZMA;

namespace Torlafen.TorlafenClient.Update.FtpUpdate
{
    public class LzmaCompression
    {
        /// <summary>
        /// 1 &lt;&lt; 23 = 8,388,608 bytes, an 8 MiB dictionary window.
        /// </summary>
        private const int Dictionary = 1 << 23;
        private const int PosStateBits = 2;
        private const int LitContextBitsA = 3;
        private const int LitContextBitsB = 0;
        private const int LitPosBitsA = 0;
        private const int LitPosBitsB = 2;
        private const int Algorithm = 2;
        private const int NumFastBytes = 128;
        private const string MatchFinder = "bt4";
        /// <summary>
        /// With no end-of-stream marker the decoder knows where to stop only from the outSize
        /// passed to Decompress.
        /// </summary>
        private const bool Eos = false;

        private readonly Decoder Decoder = new Decoder();
        private readonly Encoder Encoder = new Encoder();

        /// <summary>
        /// Paired with Properties by index: both arrays hold eight entries, and entry i here
        /// receives value i there, so reordering either array changes the settings.
        /// </summary>
        private static readonly CoderPropID[] PropertyIds = new CoderPropID[] {
        CoderPropID.DictionarySize,
        CoderPropID.PosStateBits,
        CoderPropID.LitContextBits,
        CoderPropID.LitPosBits,
        CoderPropID.Algorithm,
        CoderPropID.NumFastBytes,
        CoderPropID.MatchFinder,
        CoderPropID.EndMarker};

        private static readonly object[] Properties = new object[] {
        Dictionary,
        PosStateBits,
        LitContextBitsA,
        LitContextBitsB,
        Algorithm,
        NumFastBytes,
        MatchFinder,
        Eos};

        public bool Decompress(string fileIn, string fileOut, long outSize)
        {
            // The output file is created or truncated before the header is read, so a false return
            // still leaves an empty output file behind.
            using (FileStream inFs = new FileStream(fileIn, FileMode.Open, FileAccess.Read))
            {
                using (FileStream outFs = new FileStream(fileOut, FileMode.Create))
                {
                    byte[] withInfo = new byte[5];
                    // The first five bytes are the properties header written by Compress; a
                    // shorter file yields false.
                    if (inFs.Read(withInfo, 0, 5) != 5)
                    {
                        return false;
                    }

                    // Counts only the compressed bytes that follow the header, e.g. a 1,005-byte
                    // file gives 1,000.
                    long length = inFs.Length - inFs.Position;

                    Decoder.SetDecoderProperties(withInfo);
                    Decoder.Code(inFs, outFs, length, outSize, null);
                }
            }
            return true;
        }

        public bool Compress(string fileIn, string fileOut)
        {
            using (FileStream inFs = new FileStream(fileIn, FileMode.Open, FileAccess.Read))
            {
                using (FileStream outFs = new FileStream(fileOut, FileMode.Create))
                {
                    Encoder.SetCoderProperties(PropertyIds, Properties);
                    Encoder.WriteCoderProperties(outFs);
                    // Sizes of -1 let the encoder read until the input ends; errors surface as
                    // exceptions, so this method only ever returns true.
                    Encoder.Code(inFs, outFs, -1, -1, null);
                }
            }
            return true;
        }
    }
}
