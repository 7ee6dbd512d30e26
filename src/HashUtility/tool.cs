/*
 * File helpers shared through the single Instance: a test whether a file can be opened
 * exclusively, hashing by algorithm name, and a clipboard swap. execHash takes CRC32 from
 * System.IO.Hashing, MD2 and MD4 from BouncyCastle digests, and any other name from
 * HashAlgorithm.Create. Every digest is returned as uppercase hex without separators.
 */
using System;
using System.IO;
using System.IO.Hashing;
using System.Security.Cryptography;
using System.Windows.Forms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;

namespace HashUtility
{
    //异步执行校验算法的委托：文件路径、算法名称，返回校验值
    public delegate string GoHash(string path, string hashname);

    //工具类：文件占用检查、校验值计算、剪贴板操作
    public class tool
    {
        //全局共享的唯一实例
        public static readonly tool Instance = new tool();

        private tool() { }

        //无法独占打开的文件视为被占用
        public bool IsFileInUse(string path)
        {
            try
            {
                // FileShare.None fails while another handle has the file open. A missing file
                // raises FileNotFoundException, which is an IOException, so it also counts as in
                // use.
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None)) { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
        }

        //计算文件的校验值，返回大写十六进制字符串
        public string execHash(string path, string hashname)
        {
            // FileShare.Read lets other readers keep the file open during hashing. A handle
            // already open for writing makes this open fail.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                switch (hashname)
                {
                    case "CRC32":
                        Crc32 crc = new Crc32();
                        crc.Append(fs);
                        // X8 pads to eight hex digits, so a CRC of 0x1A2B becomes 00001A2B.
                        return crc.GetCurrentHashAsUInt32().ToString("X8");
                    case "MD2":
                        return Digest(new MD2Digest(), fs);
                    case "MD4":
                        return Digest(new MD4Digest(), fs);
                    default:
                        // An unknown name gives null here and is turned into
                        // NotSupportedException. The outer using still closes the file.
                        using (HashAlgorithm algorithm = HashAlgorithm.Create(hashname))
                        {
                            if (algorithm == null)
                                throw new NotSupportedException("不支持的校验算法:" + hashname);
                            return ToHex(algorithm.ComputeHash(fs));
                        }
                }
            }
        }

        static string Digest(IDigest digest, Stream stream)
        {
            // Reads in 81920-byte chunks, so a large file is never held in memory whole.
            byte[] buffer = new byte[81920];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                digest.BlockUpdate(buffer, 0, read);
            byte[] result = new byte[digest.GetDigestSize()];
            digest.DoFinal(result, 0);
            return ToHex(result);
        }

        static string ToHex(byte[] hash)
        {
            // BitConverter gives pairs such as 90-01-50; removing the dashes leaves 900150.
            return BitConverter.ToString(hash).Replace("-", "");
        }

        //把文本放入剪贴板，返回放入之前剪贴板中的文本
        public IDataObject SendClip(string text)
        {
            DataObject before = new DataObject();
            // With no text on the clipboard, the returned object is empty. Non-text clipboard
            // formats are not kept.
            if (Clipboard.ContainsText())
                before.SetData(DataFormats.Text, Clipboard.GetText());
            // Passing true keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(text, true);
            return before;
        }
    }
}
