/*
 * Decrypts base64 text with AES in ECB mode with PKCS7 padding, using the key bytes kept by
 * SetAESKey. SetAESKey must run before any decryption. AES accepts only 16-, 24- or 32-byte keys,
 * so key text with any other UTF-8 length fails when it is assigned to aes.Key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 数据表的AES解密：密文是base64，AES ECB PKCS7，密钥是aesKey的UTF-8字节
/// </summary>
public class CCEncryptAndDecrypt
{
    private static CCEncryptAndDecrypt instance;
    public static CCEncryptAndDecrypt Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CCEncryptAndDecrypt();
            }
            return instance;
        }
    }

    private byte[] aesKey;

    public void SetAESKey(string key)
    {
        aesKey = Encoding.UTF8.GetBytes(key);
    }

    public string AESDecrypt(string encryData)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = aesKey;
            byte[] data = Convert.FromBase64String(encryData);
            return Encoding.UTF8.GetString(aes.DecryptEcb(data, PaddingMode.PKCS7));
        }
    }
}
