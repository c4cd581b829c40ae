using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Lorririx.API
{
    /// <summary>
    /// The .epp file format: the paper's XML as GB2312 text, encrypted with DES (CBC, PKCS7),
    /// key and IV both the ASCII bytes of "NetExam8". The exam client reads it.
    /// </summary>
    public class CryptoFile
    {
        private static readonly byte[] desKey = Encoding.ASCII.GetBytes("NetExam8");

        /// <summary>
        /// Saves the whole document encrypted, overwriting path.
        /// </summary>
        public void Write(ref XmlDocument doc, string path)
        {
            MemoryStream plain = new MemoryStream();
            using (StreamWriter writer = new StreamWriter(plain, Encoding.GetEncoding("GB2312")))
            {
                doc.Save(writer);
            }
            byte[] bytes = plain.ToArray();

            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.CBC;
                des.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform encryptor = des.CreateEncryptor(desKey, desKey))
                {
                    File.WriteAllBytes(path, encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
        }
    }
}
