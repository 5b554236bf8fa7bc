using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    /// <summary>
    /// Unpacks the script assemblies the server delivers: LZMA-alone files (5 property bytes, the
    /// 8-byte unpacked length, the data) whose content starts with the code head of ITools.AddFileHead.
    /// </summary>
    public class LzmaManager
    {
        private static LzmaManager _instance;
        public static LzmaManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LzmaManager();
                }
                return _instance;
            }
        }

        public static void DecompressFileLZMA(string inFile, string outFile)
        {
            using (FileStream input = new FileStream(inFile, FileMode.Open, FileAccess.Read))
            using (FileStream output = new FileStream(outFile, FileMode.Create))
            {
                byte[] properties = new byte[5];
                byte[] length = new byte[8];
                if (input.Read(properties, 0, 5) != 5 || input.Read(length, 0, 8) != 8)
                {
                    throw new InvalidDataException("Not an LZMA file: " + inFile);
                }
                long outSize = BitConverter.ToInt64(length, 0);
                using (LzmaStream lzma = new LzmaStream(properties, input, input.Length - input.Position, outSize))
                {
                    lzma.CopyTo(output);
                }
            }
        }

        /// <summary>
        /// Strips the code head; bytes without this build's head come back as they are.
        /// </summary>
        public byte[] DeCodeFile(byte[] data)
        {
            string code = System.Text.Encoding.UTF8.GetString(zenlanix_SystemConst.CodeStream);
            return ITools.Ins.ReMoveHead(data, code);
        }
    }
}
