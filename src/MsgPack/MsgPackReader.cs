using System;
using System.IO;

namespace MsgPack
{
    /// <summary>
    /// Reads MessagePack values from a stream one header at a time. Read() takes the type code and
    /// any fixed-size value; for raw, array and map it takes only the length, and the raw bytes or
    /// the elements follow in the stream. The reader never reads ahead of what it returns.
    /// </summary>
    public class MsgPackReader
    {
        Stream _strm;
        byte[] _tmp = new byte[8];

        public MsgPackReader(Stream strm)
        {
            _strm = strm;
        }

        public TypePrefixes Type { get; private set; }

        public int ValueSigned { get; private set; }

        public long ValueSigned64 { get; private set; }

        public uint ValueUnsigned { get; private set; }

        public ulong ValueUnsigned64 { get; private set; }

        public float ValueFloat { get; private set; }

        public double ValueDouble { get; private set; }

        /// <summary>
        /// Byte count of a raw, element count of an array, key/value pair count of a map.
        /// </summary>
        public uint Length { get; private set; }

        /// <summary>
        /// Reads the next header. False at the end of the stream; FormatException when the stream
        /// ends inside the header. An unknown code is kept in Type as it is.
        /// </summary>
        public bool Read()
        {
            int code = _strm.ReadByte();
            if (code < 0)
            {
                return false;
            }

            byte x = (byte)code;
            if (x <= 0x7f)
            {
                Type = TypePrefixes.PositiveFixNum;
                ValueSigned = x;
            }
            else if (x >= 0xe0)
            {
                Type = TypePrefixes.NegativeFixNum;
                ValueSigned = (sbyte)x;
            }
            else if (x <= 0x8f)
            {
                Type = TypePrefixes.FixMap;
                Length = (uint)(x & 0x0f);
            }
            else if (x <= 0x9f)
            {
                Type = TypePrefixes.FixArray;
                Length = (uint)(x & 0x0f);
            }
            else if (x <= 0xbf)
            {
                Type = TypePrefixes.FixRaw;
                Length = (uint)(x & 0x1f);
            }
            else
            {
                Type = (TypePrefixes)x;
                switch (Type)
                {
                    case TypePrefixes.Int8:
                        ValueSigned = (sbyte)ReadValue(1);
                        break;
                    case TypePrefixes.Int16:
                        ValueSigned = (short)ReadValue(2);
                        break;
                    case TypePrefixes.Int32:
                        ValueSigned = (int)ReadValue(4);
                        break;
                    case TypePrefixes.Int64:
                        ValueSigned64 = (long)ReadValue(8);
                        break;
                    case TypePrefixes.UInt8:
                        ValueUnsigned = (uint)ReadValue(1);
                        break;
                    case TypePrefixes.UInt16:
                        ValueUnsigned = (uint)ReadValue(2);
                        break;
                    case TypePrefixes.UInt32:
                        ValueUnsigned = (uint)ReadValue(4);
                        break;
                    case TypePrefixes.UInt64:
                        ValueUnsigned64 = ReadValue(8);
                        break;
                    case TypePrefixes.Float:
                        ValueFloat = BitConverter.Int32BitsToSingle((int)ReadValue(4));
                        break;
                    case TypePrefixes.Double:
                        ValueDouble = BitConverter.Int64BitsToDouble((long)ReadValue(8));
                        break;
                    case TypePrefixes.Raw16:
                    case TypePrefixes.Array16:
                    case TypePrefixes.Map16:
                        Length = (uint)ReadValue(2);
                        break;
                    case TypePrefixes.Raw32:
                    case TypePrefixes.Array32:
                    case TypePrefixes.Map32:
                        Length = (uint)ReadValue(4);
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads count bytes of the current raw into buf; FormatException if the stream ends first.
        /// </summary>
        public void ReadValueRaw(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n = _strm.Read(buf, offset, count);
                if (n <= 0)
                {
                    throw new FormatException();
                }
                offset += n;
                count -= n;
            }
        }

        ulong ReadValue(int size)
        {
            ReadValueRaw(_tmp, 0, size);
            ulong value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | _tmp[i];
            }
            return value;
        }
    }
}
