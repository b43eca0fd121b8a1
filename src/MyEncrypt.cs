using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts a form field for the server with AES, keyed by the SHA-256 of the server's one-time
/// key. The result is Base64 of a random IV followed by the cipher text.
/// </summary>
public class MyEncrypt {
    public static string Encrypt(string data, string key) {
        using (Aes aes = Aes.Create()) {
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(data), aes.IV);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(result, 0);
            cipher.CopyTo(result, aes.IV.Length);
            return Convert.ToBase64String(result);
        }
    }
}
