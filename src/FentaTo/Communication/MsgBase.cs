/*
 * Turns message objects into a compact binary form and back, using reflection over their public
 * fields. Initialize scans assemblies for MsgBase subclasses and maps each one's static ClassID to
 * its type. That map is static and shared process-wide, and it must be filled before Deserialize
 * can recognise any message. Serialize writes the ClassID and then every public field whose name
 * starts with "S_", in metadata order, each behind a one-byte null marker. Deserialize reads the
 * ClassID, creates the mapped type and replays the same field walk, and Remove then drops the
 * consumed bytes from the front of a receive buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace FentaTo.Communication
{
    public class MsgBase
    {
        /// <summary>
        /// Maps each ClassID value to the message type that carries it. Only Initialize fills it;
        /// Deserialize and IsInitialized read it.
        /// </summary>
        static Dictionary<uint, Type> CommClassList = new Dictionary<uint, Type>();

        /// <summary>
        /// Registers every MsgBase subclass found in the given assemblies. It can be called more
        /// than once: types already registered hit the duplicate check and are logged and skipped,
        /// not replaced.
        /// </summary>
        public static void Initialize(params Assembly[] asembliesWithMsgClasses)
        {
            // On the first call, while nothing is registered yet, this assembly is appended to the
            // list. That way the built-in messages below (ClassID 1, 2, 16, 17) are registered
            // alongside the caller's.
            if (CommClassList.Count == 0)
            {
                Array.Resize(ref asembliesWithMsgClasses, asembliesWithMsgClasses.Length + 1);
                asembliesWithMsgClasses[asembliesWithMsgClasses.Length - 1] = Assembly.GetAssembly(typeof(MsgBase));
            }

            foreach (var assembly in asembliesWithMsgClasses)
            {
                var types = assembly.GetTypes();
                foreach (var type in types)
                {
                    if (type.IsSubclassOf(typeof(MsgBase)))
                    {
                        // Type.GetField finds only public fields, so a ClassID that is private or
                        // absent lands here and the class is left out of the map.
                        var fInfoClassID = type.GetField("ClassID");
                        if (fInfoClassID == null)
                        {
                            FentaTo.Log.Logs.Log(Log.Logs.LogLevel.Error, "MsgBase.Initialize: No ClassID in class '{0}'", type.Name); continue;
                        }

                        // ClassID is static, hence the null target. The unboxing cast throws
                        // InvalidCastException if the field is declared with any type other than
                        // uint.
                        uint classID = (uint)fInfoClassID.GetValue(null);
                        // The first type seen with a given ClassID wins. Later ones are logged and
                        // not registered, so that id always deserializes as the first type.
                        if (CommClassList.ContainsKey(classID) == true)
                        {
                            FentaTo.Log.Logs.Log(Log.Logs.LogLevel.Error, "MsgBase.Initialize: Duplicate ClassID in class '{0}'", type.Name); continue;
                        }

                        CommClassList.Add(classID, type);

                        var fInfos = type.GetFields();
                    }
                }
            }

            FentaTo.Log.Logs.Log(Log.Logs.LogLevel.Debug, "MsgBase.Initialized: {0} CommunicationClass on list", CommClassList.Count);
        }

        public static bool IsInitialized
        {
            get
            {
                return CommClassList.Count > 0;
            }
        }

        /// <summary>
        /// Writes this message at buff[offset] and returns the number of bytes written. The buffer
        /// is passed by ref because it may be replaced by a larger copy, so callers must keep using
        /// the array they get back. The four ClassID bytes are written before any size check, so at
        /// least four bytes must be free at offset.
        /// </summary>
        public int Serialize(ref byte[] buff, int offset)
        {
            var type = this.GetType();
            var fInfoClassID = type.GetField("ClassID");
            if (fInfoClassID == null)
            {
                throw new Exception("ClassID not set for class: " + type.Name);
            }

            int serIdx = 0;

            serIdx += BitConverterEx.GetBytes((uint)fInfoClassID.GetValue(null), buff, offset + serIdx);

            // Fields are sorted by MetadataToken, which Deserialize also uses, so both sides walk
            // the S_ fields in the same order. Fields without the S_ prefix, such as ClassID, are
            // skipped.
            foreach (var fInfo in type.GetFields().OrderBy(f=>f.MetadataToken).ToArray())
            {
                if (fInfo.Name.IndexOf("S_") == 0)
                {
                    // Ensures at least 30 spare bytes before each field. That is enough for the
                    // marker plus the largest fixed-size value, a DateTime at 1 + 8 + 4 = 13
                    // bytes. Strings and byte arrays grow the buffer again below by their own
                    // length.
                    CheckAndResize(ref buff, offset + serIdx, 30);

                    var valueObj = fInfo.GetValue(this);

                    // Marker byte 0 means a value follows and 1 means null. Value-type fields box
                    // to a non-null object, so only string, array and reference-type fields can
                    // ever take the null marker.
                    if (valueObj != null)
                    {
                        buff[offset + serIdx] = 0;
                        serIdx++;

                        if (fInfo.FieldType == typeof(bool))
                        {
                            serIdx += BitConverterEx.GetBytes((bool)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(byte))
                        {
                            buff[offset + serIdx] = (byte)valueObj;
                            serIdx += 1;
                        }
                        else if (fInfo.FieldType == typeof(short))
                        {
                            serIdx += BitConverterEx.GetBytes((short)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(ushort))
                        {
                            serIdx += BitConverterEx.GetBytes((ushort)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(int))
                        {
                            serIdx += BitConverterEx.GetBytes((int)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(uint))
                        {
                            serIdx += BitConverterEx.GetBytes((uint)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(long))
                        {
                            serIdx += BitConverterEx.GetBytes((long)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(ulong))
                        {
                            serIdx += BitConverterEx.GetBytes((ulong)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(float))
                        {
                            serIdx += BitConverterEx.GetBytes((float)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(double))
                        {
                            serIdx += BitConverterEx.GetBytes((double)valueObj, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(DateTime))
                        {
                            // A DateTime is stored as its 8-byte Ticks followed by its Kind as a
                            // 4-byte int, so local, UTC and unspecified times come back with the
                            // same Kind.
                            serIdx += BitConverterEx.GetBytes(((DateTime)valueObj).Ticks, buff, offset + serIdx);
                            serIdx += BitConverterEx.GetBytes((int)((DateTime)valueObj).Kind, buff, offset + serIdx);
                        }
                        else if (fInfo.FieldType == typeof(string))
                        {
                            // Strings go out as UTF-8 bytes ended by a single zero byte, which is
                            // how Deserialize finds their end; there is no length prefix.
                            var valueString = (string)valueObj;
                            CheckAndResize(ref buff, offset + serIdx, Encoding.UTF8.GetByteCount(valueString) + 30);
                            serIdx += Encoding.UTF8.GetBytes(valueString, 0, valueString.Length, buff, offset + serIdx);
                            buff[offset + serIdx] = 0;
                            serIdx += 1;
                        }
                        else if (fInfo.FieldType == typeof(byte[]))
                        {
                            // Byte arrays get a 4-byte length prefix followed by the raw bytes.
                            // For example, a 3-byte array takes 1 + 4 + 3 = 8 bytes counting its
                            // marker.
                            var valueBytes = (byte[])valueObj;
                            CheckAndResize(ref buff, offset + serIdx, valueBytes.Length + 30);
                            serIdx += BitConverterEx.GetBytes(valueBytes.Length, buff, offset + serIdx);
                            Array.Copy(valueBytes, 0, buff, offset + serIdx, valueBytes.Length);
                            serIdx += valueBytes.Length;
                        }
                        else if (fInfo.FieldType.IsSubclassOf(typeof(MsgBase)))
                        {
                            // A nested message is written in full, including its own ClassID, and
                            // may enlarge buff through the shared ref.
                            serIdx += ((MsgBase)valueObj).Serialize(ref buff, offset + serIdx);
                        }
                        else
                        {
                            // Any other field type must expose a Serialize method shaped like this
                            // one, as MsgList does; it is called by reflection.
                            var FI = fInfo.FieldType.GetMethod("Serialize");
                            if (FI != null)
                            {
                                object[] fiParams = new object[] { buff, offset + serIdx };
                                serIdx += (int)FI.Invoke(valueObj, fiParams);
                                // When a method is invoked by reflection, a ref argument's new
                                // value is written back into the argument array. The possibly
                                // resized buffer is therefore picked up from fiParams[0].
                                buff = (byte[])fiParams[0];
                            }
                            else
                            {
                                throw new Exception("Unexcepted field type: " + fInfo.Name);
                            }
                        }
                    }
                    else
                    {
                        buff[offset + serIdx] = 1;
                        serIdx++;
                    }
                }
            }

            return serIdx;
        }

        /// <summary>
        /// Rebuilds a message from buff[offset]. It reads the ClassID, creates the registered type
        /// with its public parameterless constructor, and fills the S_ fields in the order
        /// Serialize wrote them. objSize returns the bytes consumed, which the caller can pass to
        /// Remove or use to step to the next message.
        /// </summary>
        public static object Deserialize(byte[] buff, int offset, out int objSize)
        {
            // Read in the machine's native byte order, matching BitConverterEx on the writing
            // side.
            uint classID = BitConverter.ToUInt32(buff, offset);

            Type typeToCreate;
            
            if(CommClassList.TryGetValue(classID,out typeToCreate)==false)
            {
                // Any id missing from the map raises this, which is every id if Initialize has not
                // run; the exception carries the id.
                throw new UnknownClassIDException(classID);
            }

            var resultObject = Activator.CreateInstance(typeToCreate);

            int elemSize = 4;//skip ClassID;.

            var fields = resultObject.GetType().GetFields().OrderBy(f => f.MetadataToken).ToArray();
            foreach (var fInfo in fields)
            {
                if (fInfo.Name.IndexOf("S_") == 0)
                {
                    // Marker 1 means the sender had null here. The field keeps whatever the new
                    // instance's constructor gave it, and only the marker byte is consumed.
                    if (buff[offset + elemSize] == 1)
                    {
                        elemSize += 1;
                        continue;
                    }

                    elemSize += 1;

                    if (fInfo.FieldType == typeof(bool))
                    {
                        // BitConverter.ToBoolean treats any non-zero byte as true.
                        fInfo.SetValue(resultObject, BitConverter.ToBoolean(buff, offset + elemSize));
                        elemSize += 1;
                    }
                    else if (fInfo.FieldType == typeof(byte))
                    {
                        fInfo.SetValue(resultObject, buff[offset + elemSize]);
                        elemSize += 1;
                    }
                    else if (fInfo.FieldType == typeof(short))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToInt16(buff, offset + elemSize));
                        elemSize += 2;
                    }
                    else if (fInfo.FieldType == typeof(ushort))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToUInt16(buff, offset + elemSize));
                        elemSize += 2;
                    }
                    else if (fInfo.FieldType == typeof(int))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToInt32(buff, offset + elemSize));
                        elemSize += 4;
                    }
                    else if (fInfo.FieldType == typeof(uint))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToUInt32(buff, offset + elemSize));
                        elemSize += 4;
                    }
                    else if (fInfo.FieldType == typeof(long))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToInt64(buff, offset + elemSize));
                        elemSize += 8;
                    }
                    else if (fInfo.FieldType == typeof(ulong))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToUInt64(buff, offset + elemSize));
                        elemSize += 8;
                    }
                    else if (fInfo.FieldType == typeof(float))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToSingle(buff, offset + elemSize));
                        elemSize += 4;
                    }
                    else if (fInfo.FieldType == typeof(double))
                    {
                        fInfo.SetValue(resultObject, BitConverter.ToDouble(buff, offset + elemSize));
                        elemSize += 8;
                    }
                    else if (fInfo.FieldType == typeof(DateTime))
                    {
                        var _ticks = BitConverter.ToInt64(buff, offset + elemSize);
                        elemSize += 8;
                        var _kind = BitConverter.ToInt32(buff, offset + elemSize);
                        elemSize += 4;
                        fInfo.SetValue(resultObject, new DateTime(_ticks, (DateTimeKind)_kind));
                    }
                    else if (fInfo.FieldType == typeof(string))
                    {
                        int i = 0;
                        // Scans forward to the zero terminator, so i ends as the string's byte
                        // count. The terminator itself is consumed by the + 1 below.
                        for (; buff[offset + elemSize + i] != 0; i++) ;
                        var _str = Encoding.UTF8.GetString(buff, offset + elemSize, i);
                        fInfo.SetValue(resultObject, _str);
                        elemSize += i + 1;
                    }
                    else if (fInfo.FieldType == typeof(byte[]))
                    {
                        var arrayLen = BitConverter.ToInt32(buff, offset + elemSize);
                        // The length must be non-negative and must fit in the bytes after the
                        // 4-byte prefix. Otherwise ArgumentException is thrown before anything is
                        // allocated.
                        if (arrayLen < 0 || arrayLen > buff.Length - (offset + elemSize + 4))
                        {
                            throw new ArgumentException("Invalid byte array length in field: " + fInfo.Name);
                        }
                        byte[] array = new byte[arrayLen];
                        Array.Copy(buff, offset + elemSize + 4, array, 0, arrayLen);
                        fInfo.SetValue(resultObject, array);
                        elemSize += arrayLen + 4;
                    }
                    else if (fInfo.FieldType.IsSubclassOf(typeof(MsgBase)))
                    {
                        int objSz;
                        // Nested messages carry their own ClassID, so the recursive call picks the
                        // type from the map and reports its size in objSz.
                        fInfo.SetValue(resultObject, MsgBase.Deserialize(buff, offset + elemSize, out objSz));
                        elemSize += objSz;
                    }
                    else
                    {
                        // Other types are created with their parameterless constructor and stored
                        // in the field. They are then filled in place by their Deserialize(byte[],
                        // int), which must return the bytes it consumed.
                        var FI = fInfo.FieldType.GetMethod("Deserialize");
                        if (FI != null)
                        {
                            var subElem = Activator.CreateInstance(fInfo.FieldType);
                            fInfo.SetValue(resultObject, subElem);
                            elemSize += (int)FI.Invoke(subElem, new object[] { buff, offset + elemSize });
                        }
                        else
                        {
                            throw new Exception("Unexcepted field type: " + fInfo.Name);
                        }
                    }
                }
            }

            objSize = elemSize;
            return resultObject;
        }

        /// <summary>
        /// Grows buff when fewer than lenNeed bytes remain after acOffset, doubling the needed end
        /// to leave room for later writes. Example: a 100-byte buffer with acOffset 80 and lenNeed
        /// 30 needs 110, so it is resized to 220 with its content kept.
        /// </summary>
        public static void CheckAndResize(ref byte[] buff, int acOffset, int lenNeed)
        {
            if (acOffset + lenNeed < buff.Length)
            {
                return;
            }
            Array.Resize(ref buff, (acOffset + lenNeed) * 2);
        }

        /// <summary>
        /// Drops bytesToRemove bytes from the front of a buffer holding DataCount valid bytes by
        /// shifting the rest down to index 0. Example: with DataCount 50, removing 17 copies 33
        /// bytes from index 17 to 0 and leaves DataCount at 33. Removing all of the data or more
        /// just zeroes DataCount without copying, and zero or negative counts change nothing.
        /// </summary>
        public static void Remove(byte[] buff, ref int DataCount, int bytesToRemove)
        {
            if (bytesToRemove <= 0)
            {
                return;
            }
            if (DataCount - bytesToRemove <= 0)
            {
                DataCount = 0;
                return;
            }
            Array.Copy(buff, bytesToRemove, buff, 0, DataCount - bytesToRemove);
            DataCount -= bytesToRemove;
        }
    }

    /// <summary>
    /// Raised by Deserialize for an id not in the map; ClassID holds the id read from the buffer.
    /// </summary>
    public class UnknownClassIDException : Exception
    {
        public uint ClassID { get; set; }
        
        public UnknownClassIDException(uint classID) : base("Unexcepted ClassID: " + classID.ToString()) 
        {
            this.ClassID = classID;
        }
    }

    /// <summary>
    /// Built-in message types, registered by the first Initialize call. Each ClassID must be a
    /// public static uint that is unique among all registered types, and only the S_ fields travel.
    /// This string goes out UTF-8 encoded and zero-terminated.
    /// </summary>
    public class MSG_RsaPublicKey : MsgBase
    {
        public string S_RsaPublicKey;
        public static uint ClassID = 1;
    }

    /// <summary>
    /// The key bytes travel with a 4-byte length prefix, as every byte array does.
    /// </summary>
    public class MSG_EncryptedSymetricKey : MsgBase
    {
        public byte[] S_EncryptedKey;
        public static uint ClassID = 2;
    }

    /// <summary>
    /// Serialized size is 22 bytes: ClassID 4, the int field 1 + 4, and the DateTime field 1 + 8 +
    /// 4.
    /// </summary>
    public class MSG_Hello : MsgBase
    {
        public int S_SrvVerssion;
        public DateTime S_SrvTime;
        public static uint ClassID = 16;
    }

    /// <summary>
    /// Serialized size is 17 bytes: ClassID 4 plus marker, ticks and Kind (1 + 8 + 4).
    /// </summary>
    public class MSG_Time : MsgBase
    {
        public DateTime S_Time;
        public static uint ClassID = 17;
    }
}
