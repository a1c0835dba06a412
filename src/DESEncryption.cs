/*
 * Encrypts strings with DES under a password-derived key and decrypts them back. Encrypt makes a
 * random 8-byte IV and derives an 8-byte key from the password using PBKDF2 with that IV as salt
 * and 1000 iterations. It returns Base64 of the IV followed by the ciphertext. TryDecrypt reads
 * the first 8 bytes back as IV and salt, derives the same key, and decrypts the rest as text.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class DESEncryption : IEncryption
{
    const int Iterations = 1000;
    public string Encrypt(string plainText, string password)
    {
        if (plainText == null)
        {
            throw new ArgumentNullException("plainText");
        }
        if (string.IsNullOrEmpty(password))
        {
            throw new ArgumentNullException("password");
        }
        DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();

        desCrypto.GenerateIV();

        // The IV doubles as salt, so the same text and password give a different key and output on
        // each call.
        Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(password, desCrypto.IV, Iterations);

        byte[] key = pdb.GetBytes(8);

        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (CryptoStream cryptStream = new CryptoStream(memoryStream, desCrypto.CreateEncryptor(key, desCrypto.IV), CryptoStreamMode.Write))
            {
                // This goes to the memory stream directly, not through the cipher, so the IV sits
                // unencrypted ahead of the ciphertext.
                memoryStream.Write(desCrypto.IV, 0, desCrypto.IV.Length);
                byte[] toEncryptedArray = UTF8Encoding.UTF8.GetBytes(plainText);
                cryptStream.Write(toEncryptedArray, 0, toEncryptedArray.Length);
                cryptStream.FlushFinalBlock();
                return Convert.ToBase64String(memoryStream.ToArray());

            }
        }
    }

    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
        {
            plainText = string.Empty;

            return false;
        }
        try
        {
            byte[] encryptedArray = Convert.FromBase64String(cipherText);

            using (MemoryStream memoryStream = new MemoryStream(encryptedArray))
            {
                DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();

                byte[] iv = new byte[8];

                // Moves the stream past the IV, so the CryptoStream reads only ciphertext.
                memoryStream.Read(iv, 0, iv.Length);

                Rfc2898DeriveBytes pbk = new Rfc2898DeriveBytes(password, iv, Iterations);

                byte[] key = pbk.GetBytes(8);

                using (CryptoStream cryptStream = new CryptoStream(memoryStream, desCrypto.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    using (StreamReader reader = new StreamReader(cryptStream))
                    {
                        plainText = reader.ReadToEnd();

                        return true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Bad Base64, a wrong password or a padding error all end here, returning false with
            // an empty result.
            Console.WriteLine(e);
            plainText = string.Empty;
            return false;
        }
    }
}
