/*
 * Builds a memory-card image on disk and reads it back through the static Search of
 * FuelCalibration, which is reached by reflection because the tests get that type only by name
 * from the assembly of FuelMeasure. WriteCard writes the format header and then fixed-length
 * records built by Record. Search then runs over a one-hour window from Start, and Field reads
 * public fields of the result object. Each test instance has its own temporary card file, which
 * Dispose removes.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Torlafen.DataTypes;
using Torlafen.SharedObj.RPK;
using Xunit;

namespace Torlafen.Tests.Devices
{
    /// <summary>
    /// Calibration from a memory card (CanvCalibLinearMMCTeeChart → FuelCalibration.Search), on a
    /// card image file as the card format writes it (RPKMMCHeader.CreateFormatHeader, 16-byte records).
    /// </summary>
    public class MemoryCardCalibrationTests : IDisposable
    {
        const string Serial = "EOFR00000042";
        static readonly DateTime Start = new DateTime(2026, 12, 1, 8, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// A new file name per test instance, so no test reads a card written by another.
        /// </summary>
        readonly string mFile = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N") + ".mmc");

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, so a test that fails before
            // writing still cleans up.
            File.Delete(mFile);
        }

        static byte[] Record(int second, ushort span, byte status, int fuel)
        {
            byte[] r = new byte[RPKRecord.Length];
            // Seconds from the fixed base to Start plus second, written big-endian into bytes 0 to
            // 3. The span goes big-endian into bytes 4 and 5, the status into byte 6, and the low
            // 16 bits of fuel into bytes 8 and 9; all other bytes stay zero. For fuel 1019 that is
            // 0x03, 0xFB.
            uint t = (uint)(Start.AddSeconds(second) - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            r[0] = (byte)(t >> 24); r[1] = (byte)(t >> 16); r[2] = (byte)(t >> 8); r[3] = (byte)t;
            r[4] = (byte)(span >> 8); r[5] = (byte)span;
            r[6] = status;
            r[8] = (byte)(fuel >> 8); r[9] = (byte)fuel;
            return r;
        }

        void WriteCard()
        {
            using (FileStream f = new FileStream(mFile, FileMode.Create))
            {
                byte[] h = RPKMMCHeader.CreateFormatHeader(Serial, 10, false, null);
                f.Write(h, 0, h.Length);
                // Twenty valid records ten seconds apart, each with span 10: seconds 0 to 190,
                // fuel 1000 to 1019.
                for (int i = 0; i < 20; i++)
                    f.Write(Record(i * 10, 10, 0, 1000 + i), 0, RPKRecord.Length);
                f.Write(Record(200, 0, 0, 5000), 0, RPKRecord.Length);   // no time span: skipped
                f.Write(Record(210, 10, 1, 5000), 0, RPKRecord.Length);  // invalid: skipped
                f.Write(Record(220, 10, 0, 1020), 0, RPKRecord.Length);
            }
        }

        object Search(string serial)
        {
            Type t = typeof(Torlafen.Devices.FuelMeasure).Assembly.GetType("Torlafen.Devices.FuelCalibration");
            MethodInfo m = t.GetMethod("Search", new[] { typeof(string), typeof(DateTime), typeof(DateTime), typeof(string), typeof(DeviceType), typeof(int) });
            // The window ends an hour after Start, so every record written (the latest at 220 s)
            // falls inside it.
            return m.Invoke(null, new object[] { mFile, Start, Start.AddHours(1), serial, DeviceType.RPK, 1 });
        }

        static T Field<T>(object o, string name)
        {
            // GetField(name) finds only public instance fields; a wrong name gives null and a
            // NullReferenceException here.
            return (T)o.GetType().GetField(name).GetValue(o);
        }

        [Fact]
        public void MeasuresOfTheChosenInput_AreReadFromTheCardsValidRecords()
        {
            WriteCard();
            object info = Search(Serial);

            Assert.Equal("Ok", Field<object>(info, "Error").ToString());
            IList measures = Field<IList>(info, "Measures");
            // The 20 loop records plus the one at 220 s; the zero-span and status-1 records are
            // not counted, so index 20 is the record at 220 s.
            Assert.Equal(21, measures.Count);
            var last = (Torlafen.Devices.FuelMeasure)measures[20];
            Assert.Equal(Start.AddSeconds(220), last.Stamp);
            Assert.Equal(1020f, last.Fuel);
            // The expected voltage is fuel times 79.25 / 19251.2: 1020 × 79.25 = 80835, and 80835
            // / 19251.2 ≈ 4.1990, compared to four decimals.
            Assert.Equal((float)(1020 * 79.25 / 19251.2), last.Voltage, 4);
        }

        [Fact]
        public void CardOfAnotherSerial_IsRefused()
        {
            WriteCard();
            object info = Search("EOFR00000043");

            // The card header carries Serial, one digit away from the serial asked for, so Search
            // answers with SerialNumberError and an empty, non-null Measures list.
            Assert.Equal("SerialNumberError", Field<object>(info, "Error").ToString());
            Assert.Equal(0, Field<IList>(info, "Measures").Count);
        }
    }
}
