/*
 * Reads the binary table files that the generated DataConfig classes deserialize. A file starts
 * with the magic bytes "TBIN" and an int32 version, followed by fields up to the end of the stream.
 * Each field is an int32 tag, (kind << 16) + field index, then its value: int32, int64, float and
 * enum as 4, 8, 4 and 4 little-endian bytes, a string as an int32 byte count and UTF-8 bytes, a
 * struct as an int32 byte count and the struct's own fields. ReadTag answers -1 at the end of the
 * struct being read, or at the end of the stream outside any struct.
 */
using System;
using System.IO;
using System.Text;

namespace tabtoy
{
    public class DataReader
    {
        const string Magic = "TBIN";
        const int Version = 1;

        BinaryReader _reader;

        // End position of the range being read: the stream's length, or the end of the current
        // struct while ReadStruct runs.
        long _end;

        public DataReader()
        {

        }

        public DataReader(Stream stream)
        {
            _reader = new BinaryReader(stream, Encoding.UTF8);
            _end = stream.Length;
        }

        /// <summary>
        /// Checks the magic bytes and the version. A stream that is too short or holds anything
        /// else returns false.
        /// </summary>
        public bool ReadHeader()
        {
            if (_reader == null)
                return false;

            if (_reader.BaseStream.Length - _reader.BaseStream.Position < Magic.Length + 4)
                return false;

            var magic = Encoding.ASCII.GetString(_reader.ReadBytes(Magic.Length));
            if (magic != Magic)
                return false;

            return _reader.ReadInt32() == Version;
        }

        /// <summary>
        /// Returns the next field's tag, or -1 when the current range is used up.
        /// </summary>
        public int ReadTag()
        {
            if (_reader.BaseStream.Position >= _end)
                return -1;

            return _reader.ReadInt32();
        }

        public int ReadInt32()
        {
            return _reader.ReadInt32();
        }

        public long ReadInt64()
        {
            return _reader.ReadInt64();
        }

        public float ReadFloat()
        {
            return _reader.ReadSingle();
        }

        public string ReadString()
        {
            int len = _reader.ReadInt32();
            return Encoding.UTF8.GetString(_reader.ReadBytes(len));
        }

        /// <summary>
        /// Enums are stored as their int32 value.
        /// </summary>
        public T ReadEnum<T>()
        {
            return (T)Enum.ToObject(typeof(T), _reader.ReadInt32());
        }

        /// <summary>
        /// Reads a length-prefixed struct into a new T through its handler. The handler sees -1 from
        /// ReadTag at the struct's end, and whatever it leaves unread is skipped, so the outer
        /// range goes on right after the struct.
        /// </summary>
        public T ReadStruct<T>(DeserializeHandler<T> handler) where T : new()
        {
            int len = _reader.ReadInt32();

            long outerEnd = _end;
            long structEnd = _reader.BaseStream.Position + len;
            if (structEnd > outerEnd)
                throw new EndOfStreamException("tabtoy struct runs past its range");

            _end = structEnd;

            var ins = new T();
            try
            {
                handler(ins, this);
            }
            finally
            {
                _reader.BaseStream.Position = structEnd;
                _end = outerEnd;
            }

            return ins;
        }
    }
}
