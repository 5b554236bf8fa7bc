/*
 * Serializes loosely typed object graphs to MessagePack and reads them back as boxed values, using
 * MsgPackWriter and MsgPackReader. Packing picks a branch from the runtime type and recurses into
 * dictionaries and arrays. Null becomes nil, listed primitives become numbers or booleans, and
 * strings and byte arrays are written directly. Dictionaries and KeyValuePair arrays become maps,
 * other arrays become arrays, and any other type throws NotSupportedException. Unpacking reads one
 * token at a time and recurses for containers: integers come back in a few widened groups, raw
 * data as byte[], arrays as object[] and maps as Dictionary<object, object>.
 */
using System;
using System.IO;

namespace MsgPack
{
    /// <summary>
    /// This class is an example implementation for dynamically typed serialization/deserialization.
    /// Users must extend this class for customizing the behavior if needed.
    /// </summary>
    public class BoxingPacker
    {
        /// <summary>
        /// Pack the object to the stream.
        /// </summary>
        /// <param name="strm">The underlying stream to feed the serialized stream.</param>
        /// <param name="o">The object to be packed.</param>
        public void Pack(Stream strm, object o)
        {
            MsgPackWriter packer = new MsgPackWriter(strm);
            this.Pack(packer, o);
        }

        /// <summary>
        /// Pack the object to new byte[].
        /// </summary>
        /// <param name="o">The object to be packed.</param>
        /// <returns>The byte[] containing serialized stream.</returns>
        public byte[] Pack(object o)
        {
            using (MemoryStream strm = new MemoryStream())
            {
                this.Pack(strm, o);
                return strm.ToArray();
            }
        }

        /// <summary>
        /// Holds the open generic KeyValuePair&lt;,&gt; definition, built once in the static
        /// constructor, so an array of any KeyValuePair&lt;K,V&gt; can be matched by comparing
        /// generic definitions.
        /// </summary>
        static Type KeyValuePairDefinitionType;

        static BoxingPacker()
        {
            KeyValuePairDefinitionType = typeof(System.Collections.Generic.KeyValuePair<object, object>).GetGenericTypeDefinition();
        }

        /// <summary>
        /// Branch order matters: null, then primitives, then IDictionary, string and byte[], and
        /// only then other arrays. Because byte[] is tested before the general array case, it is
        /// written as one binary value rather than as an array of small numbers.
        /// </summary>
        private void Pack(MsgPackWriter writer, object o)
        {
            if (o == null)
            {
                writer.WriteNil();
                return;
            }

            var type = o.GetType();

            // Only the eleven listed primitive types are handled; char, IntPtr and UIntPtr are
            // primitive but reach the final else and throw. Decimal is not primitive, so it falls
            // through to the exception at the end.
            if (type.IsPrimitive)
            {
                if (type.Equals(typeof(int)))
                {
                    writer.Write((int)o);
                    return;
                }
                else if (type.Equals(typeof(uint)))
                {
                    writer.Write((uint)o);
                    return;
                }
                else if (type.Equals(typeof(float)))
                {
                    writer.Write((float)o);
                    return;
                }
                else if (type.Equals(typeof(double)))
                {
                    writer.Write((double)o);
                    return;
                }
                else if (type.Equals(typeof(long)))
                {
                    writer.Write((long)o);
                    return;
                }
                else if (type.Equals(typeof(ulong)))
                {
                    writer.Write((ulong)o);
                    return;
                }
                else if (type.Equals(typeof(bool)))
                {
                    writer.Write((bool)o);
                    return; 
                }
                else if (type.Equals(typeof(byte)))
                {
                    writer.Write((byte)o);
                    return;
                }
                else if (type.Equals(typeof(sbyte)))
                {
                    writer.Write((sbyte)o);
                    return;
                }
                else if (type.Equals(typeof(short)))
                {
                    writer.Write((short)o);
                    return;
                }
                else if (type.Equals(typeof(ushort)))
                {
                    writer.Write((ushort)o);
                    return;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }

            // Any non-generic IDictionary becomes a map header with its entry count, followed by
            // each key and value packed recursively in enumeration order.
            var asDic = o as System.Collections.IDictionary;
            if (asDic != null)
            {
                writer.WriteMapHeader(asDic.Count);
                foreach (System.Collections.DictionaryEntry entry in asDic)
                {
                    this.Pack(writer, entry.Key);
                    this.Pack(writer, entry.Value);
                }

                return;
            }

            if (o is string)
            {
                writer.Write((string)o);
                return;
            }

            if (o is byte[])
            {
                writer.Write((byte[])o);
                return;
            }

            if (type.IsArray)
            {
                var asArray = (System.Array)o;

                var elementType = type.GetElementType();

                // An array such as KeyValuePair<string,int>[] is written as a map rather than an
                // array. Key and Value are read through reflection, because the element's type
                // arguments are only known at run time.
                if (elementType.IsGenericType && elementType.GetGenericTypeDefinition().Equals(KeyValuePairDefinitionType))
                {
                    var keyProperty = elementType.GetProperty("Key");
                    var valueProperty = elementType.GetProperty("Value");
                    writer.WriteMapHeader(asArray.Length);

                    for (int i = 0; i < asArray.Length; i++)
                    {
                        var item = asArray.GetValue(i);
                        this.Pack(writer, keyProperty.GetValue(item, null));
                        this.Pack(writer, valueProperty.GetValue(item, null));
                    }
                }
                else
                {
                    writer.WriteArrayHeader(asArray.Length);
                    for (int i = 0; i < asArray.Length; i++)
                    {
                        this.Pack(writer, asArray.GetValue(i));
                    }
                }

                return;
            }

            // Types that reach this point, such as List<T> or other collections that are neither
            // arrays nor IDictionary, are rejected.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unpack the object from the stream.
        /// </summary>
        /// <param name="strm">The stream to be deserialized.</param>
        /// <returns>Unpacked object.</returns>
        public object Unpack(Stream strm)
        {
            // The stream is handed on with the reader, so raw lengths can be checked against the
            // bytes that actually remain.
            MsgPackReader unpacker = new MsgPackReader(strm);
            return this.Unpack(unpacker, strm);
        }

        /// <summary>
        /// Unpack the object from the stream.
        /// </summary>
        /// <param name="buf">The buffer containing the object.</param>
        /// <param name="offset">The start position in <paramref name="buf">buf</paramref>.</param>
        /// <param name="size">The size to be loaded.</param>
        /// <returns>Unpacked object.</returns>
        public object Unpack(byte[] buf, int offset, int size)
        {
            // A MemoryStream over just the given segment is seekable, so the raw-length check
            // applies; reading stops within offset..offset+size.
            using (MemoryStream stream = new MemoryStream(buf, offset, size))
            {
                return this.Unpack(stream);
            }
        }

        /// <summary>
        /// Unpack the object from the stream.
        /// </summary>
        /// <param name="buf">The buffer containing the object.</param>
        /// <returns>Unpacked object.</returns>
        public object Unpack(byte[] buf)
        {
            return this.Unpack(buf, 0, buf.Length);
        }

        private object Unpack(MsgPackReader reader)
        {
            // Passes no stream, so the raw-length check below is skipped on this path.
            return this.Unpack(reader, null);
        }

        private object Unpack(MsgPackReader reader, Stream strm)
        {
            // Read returning false means no further token could be read, for example at the end of
            // the stream, and that is reported as malformed input.
            if (!reader.Read())
            {
                throw new FormatException();
            }

            switch (reader.Type)
            {
                // All signed wire widths up to 32 bits share ValueSigned, and the unsigned ones
                // share ValueUnsigned. The caller therefore sees one boxed type per group
                // regardless of how compactly the number was encoded; 64-bit values use their own
                // properties.
                case TypePrefixes.PositiveFixNum:
                case TypePrefixes.NegativeFixNum:
                case TypePrefixes.Int8:
                case TypePrefixes.Int16:
                case TypePrefixes.Int32:
                    return reader.ValueSigned;
                case TypePrefixes.Int64:
                    return reader.ValueSigned64;
                case TypePrefixes.UInt8:
                case TypePrefixes.UInt16:
                case TypePrefixes.UInt32:
                    return reader.ValueUnsigned;
                case TypePrefixes.UInt64:
                    return reader.ValueUnsigned64;
                case TypePrefixes.True:
                    return true;
                case TypePrefixes.False:
                    return false;
                case TypePrefixes.Float:
                    return reader.ValueFloat;
                case TypePrefixes.Double:
                    return reader.ValueDouble;
                case TypePrefixes.Nil:
                    return null;
                case TypePrefixes.FixRaw:
                case TypePrefixes.Raw16:
                case TypePrefixes.Raw32:
                {
                    // On a seekable stream a header that claims more bytes than remain is rejected
                    // before allocating. For example, with 10 bytes left after the header, a
                    // declared length of 1000 throws FormatException instead of creating a
                    // 1000-byte buffer.
                    if (strm != null && strm.CanSeek && reader.Length > strm.Length - strm.Position)
                    {
                        throw new FormatException();
                    }

                    var asBinary = new byte[reader.Length];
                    reader.ReadValueRaw(asBinary, 0, asBinary.Length);
                    return asBinary;
                }
                case TypePrefixes.FixArray:
                case TypePrefixes.Array16:
                case TypePrefixes.Array32:
                {
                    // Each element is unpacked recursively in order, so nested arrays and maps are
                    // consumed fully before the next sibling; the result is a plain object[].
                    var length = (long)reader.Length;
                    var asList = new System.Collections.Generic.List<object>();
                    for (long i = 0; i < length; i++)
                    {
                        asList.Add(this.Unpack(reader, strm));
                    }

                    return asList.ToArray();
                }
                case TypePrefixes.FixMap:
                case TypePrefixes.Map16:
                case TypePrefixes.Map32:
                {
                    // Keys and values alternate in the stream. Dictionary.Add throws if a key
                    // repeats or if a key unpacks as nil (null), so such maps fail rather than
                    // silently merging.
                    var count = (int)reader.Length;
                    var asDic = new System.Collections.Generic.Dictionary<object, object>();
                    for (int i = 0, last = count; i < last; i++)
                    {
                        var key = this.Unpack(reader, strm);
                        var value = this.Unpack(reader, strm);
                        asDic.Add(key, value);
                    }

                    return asDic;
                }
                // Any prefix not listed above, including extension or string types this reader
                // does not name, is treated as malformed.
                default:
                {
                    throw new FormatException();
                }
            }
        }
    }
}
