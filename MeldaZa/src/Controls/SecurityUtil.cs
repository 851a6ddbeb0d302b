/*
 * Encrypts and decrypts whole files with Rijndael, deriving the key from a password string. Both
 * methods copy one byte at a time through a CryptoStream. EncryptFile catches every error and
 * shows a message box, while DecryptFile lets errors reach the caller.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MeldaZa.Controls
{
    public class SecurityUtil
    {
        public static void EncryptFile(string password, string inputFile, string outputFile)
        {
            try
            {
                UnicodeEncoding UE = new UnicodeEncoding();
                // Each character becomes two UTF-16 bytes, and the same bytes serve as key and IV.
                // With the default 128-bit block the IV must be 16 bytes, so an 8-character
                // password gives the one usable length.
                byte[] key = UE.GetBytes(password);

                RijndaelManaged RMCrypto = new RijndaelManaged();

                // The streams are closed on every path, so a failure leaves no file locked.
                using (FileStream fsCrypt = new FileStream(outputFile, FileMode.Create))
                using (CryptoStream cs = new CryptoStream(fsCrypt,
                    RMCrypto.CreateEncryptor(key, key),
                    CryptoStreamMode.Write))
                using (FileStream fsIn = new FileStream(inputFile, FileMode.Open))
                {
                    int data;
                    while ((data = fsIn.ReadByte()) != -1)
                        cs.WriteByte((byte)data);


                    fsIn.Close();
                    cs.Close();
                    fsCrypt.Close();
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Encryption failed!", "Security", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public static void DecryptFile(string password, string inputFile, string outputFile)
        {
            UnicodeEncoding UE = new UnicodeEncoding();
            // Must derive the key exactly as EncryptFile does. With a different password the
            // padding check at the end of the data typically throws a CryptographicException,
            // which is not caught here.
            byte[] key = UE.GetBytes(password);

            RijndaelManaged RMCrypto = new RijndaelManaged();

            // The streams are closed on every path, so a wrong password leaves no file locked.
            using (FileStream fsCrypt = new FileStream(inputFile, FileMode.Open))
            using (CryptoStream cs = new CryptoStream(fsCrypt,
                RMCrypto.CreateDecryptor(key, key),
                CryptoStreamMode.Read))
            using (FileStream fsOut = new FileStream(outputFile, FileMode.Create))
            {
                int data;
                while ((data = cs.ReadByte()) != -1)
                    fsOut.WriteByte((byte)data);


                fsOut.Close();
                cs.Close();
                fsCrypt.Close();
            }
        }
    }

}
