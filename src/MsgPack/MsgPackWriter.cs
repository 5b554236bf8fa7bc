/*
 * Encodes values as MessagePack, choosing for each value the shortest code it fits. Every integer
 * overload funnels into Write(int) or Write(uint), or into the 64-bit pair, which pick the code.
 * WriteValue then emits the prefix byte and the value big-endian in a single stream write, reusing
 * the shared _tmp buffer. Raws, arrays and maps share WriteHeader for their length. Array and map
 * headers only announce a count, so the caller must follow with that many elements, or that many
 * key/value pairs for a map.
 */
using System;
using System.IO;

namespace MsgPack
{
    /// <summary>
    /// Writes MessagePack values to a stream, big-endian, each in its smallest encoding.
    /// Non-negative signed values are written as unsigned ones.
    /// </summary>
    public class MsgPackWriter
    {
        Stream _strm;
        /// <summary>
        /// Holds the prefix plus up to 8 value bytes.
        /// </summary>
        byte[] _tmp = new byte[9];

        public MsgPackWriter(Stream strm)
        {
            _strm = strm;
        }

        public void WriteNil()
        {
            _strm.WriteByte((byte)TypePrefixes.Nil);
        }

        public void Write(bool x)
        {
            _strm.WriteByte((byte)(x ? TypePrefixes.True : TypePrefixes.False));
        }

        public void Write(byte x)
        {
            Write((uint)x);
        }

        public void Write(sbyte x)
        {
            Write((int)x);
        }

        public void Write(short x)
        {
            Write((int)x);
        }

        public void Write(ushort x)
        {
            Write((uint)x);
        }

        public void Write(int x)
        {
            if (x >= 0)
            {
                Write((uint)x);
            }
            else if (x >= -32)
            {
                // Values from -32 to -1 fit in one byte: (byte)-1 is 0xff and (byte)-32 is 0xe0,
                // the negative fixnum range.
                _strm.WriteByte((byte)x);
            }
            else if (x >= sbyte.MinValue)
            {
                // (ulong)x sign-extends, and WriteValue keeps only the low bytes. For example,
                // -100 becomes d0 9c, and -200 under Int16 becomes d1 ff 38.
                WriteValue(TypePrefixes.Int8, (ulong)x, 1);
            }
            else if (x >= short.MinValue)
            {
                WriteValue(TypePrefixes.Int16, (ulong)x, 2);
            }
            else
            {
                WriteValue(TypePrefixes.Int32, (ulong)x, 4);
            }
        }

        /// <summary>
        /// For example, 200 becomes cc c8 and 300 becomes cd 01 2c.
        /// </summary>
        public void Write(uint x)
        {
            if (x <= 0x7f)
            {
                _strm.WriteByte((byte)x);
            }
            else if (x <= byte.MaxValue)
            {
                WriteValue(TypePrefixes.UInt8, x, 1);
            }
            else if (x <= ushort.MaxValue)
            {
                WriteValue(TypePrefixes.UInt16, x, 2);
            }
            else
            {
                WriteValue(TypePrefixes.UInt32, x, 4);
            }
        }

        public void Write(long x)
        {
            if (x >= 0)
            {
                Write((ulong)x);
            }
            else if (x >= int.MinValue)
            {
                // Negative longs that fit in an int take the int path, so -5L is written as the
                // single byte 0xfb.
                Write((int)x);
            }
            else
            {
                WriteValue(TypePrefixes.Int64, (ulong)x, 8);
            }
        }

        public void Write(ulong x)
        {
            if (x <= uint.MaxValue)
            {
                Write((uint)x);
            }
            else
            {
                WriteValue(TypePrefixes.UInt64, x, 8);
            }
        }

        public void Write(float x)
        {
            // The float's bit pattern is written unchanged; 1.0f becomes ca 3f 80 00 00.
            WriteValue(TypePrefixes.Float, (uint)BitConverter.SingleToInt32Bits(x), 4);
        }

        public void Write(double x)
        {
            WriteValue(TypePrefixes.Double, (ulong)BitConverter.DoubleToInt64Bits(x), 8);
        }

        public void Write(byte[] x)
        {
            // Raw lengths up to 31 fit in the prefix's five low bits, and arrays and maps allow up
            // to 15. A null array throws NullReferenceException.
            WriteHeader(TypePrefixes.FixRaw, 31, TypePrefixes.Raw16, TypePrefixes.Raw32, (uint)x.Length);
            _strm.Write(x, 0, x.Length);
        }

        public void Write(string x)
        {
            // Strings are written as UTF-8 raws; the length counts bytes, not characters.
            Write(System.Text.Encoding.UTF8.GetBytes(x));
        }

        public void WriteArrayHeader(int count)
        {
            WriteHeader(TypePrefixes.FixArray, 15, TypePrefixes.Array16, TypePrefixes.Array32, (uint)count);
        }

        public void WriteMapHeader(int count)
        {
            WriteHeader(TypePrefixes.FixMap, 15, TypePrefixes.Map16, TypePrefixes.Map32, (uint)count);
        }

        void WriteHeader(TypePrefixes fix, uint fixMax, TypePrefixes prefix16, TypePrefixes prefix32, uint length)
        {
            if (length <= fixMax)
            {
                // For example, an array of 10 becomes 0x90|10 = 0x9a, and a 40-byte raw becomes da
                // 00 28.
                _strm.WriteByte((byte)((byte)fix | length));
            }
            else if (length <= ushort.MaxValue)
            {
                WriteValue(prefix16, length, 2);
            }
            else
            {
                WriteValue(prefix32, length, 4);
            }
        }

        void WriteValue(TypePrefixes prefix, ulong value, int size)
        {
            _tmp[0] = (byte)prefix;
            // Fills _tmp from index size down to 1, taking the low byte each time, which yields
            // big-endian order. For 0x012c with size 2, _tmp[1] is 0x01 and _tmp[2] is 0x2c.
            for (int i = size; i > 0; i--)
            {
                _tmp[i] = (byte)value;
                value >>= 8;
            }
            _strm.Write(_tmp, 0, size + 1);
        }
    }
}
