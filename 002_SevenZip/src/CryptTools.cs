using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES (CBC, PKCS7) of the socket's messages. The key and the IV are the first 8 bytes of the key
/// text. A request is sent as the encrypted bytes; a reply comes as their Base64 text.
/// </summary>
public static class CryptTools
{
    private static byte[] keyBytes(string pKey)
    {
        byte[] tKey = new byte[8];
        byte[] tText = Encoding.UTF8.GetBytes(pKey);
        Array.Copy(tText, tKey, Math.Min(8, tText.Length));
        return tKey;
    }

    private static DES create(string pKey)
    {
        DES tDes = DES.Create();
        tDes.Key = keyBytes(pKey);
        tDes.IV = keyBytes(pKey);
        tDes.Mode = CipherMode.CBC;
        tDes.Padding = PaddingMode.PKCS7;
        return tDes;
    }

    public static byte[] DesEncrypt(byte[] pData, string pKey)
    {
        using (DES tDes = create(pKey))
        using (ICryptoTransform tTransform = tDes.CreateEncryptor())
        {
            return tTransform.TransformFinalBlock(pData, 0, pData.Length);
        }
    }

    public static byte[] DesDecrypt(byte[] pData, string pKey)
    {
        using (DES tDes = create(pKey))
        using (ICryptoTransform tTransform = tDes.CreateDecryptor())
        {
            return tTransform.TransformFinalBlock(pData, 0, pData.Length);
        }
    }

    public static string DesDecrypt(string pBase64, string pKey)
    {
        return Encoding.UTF8.GetString(DesDecrypt(Convert.FromBase64String(pBase64), pKey));
    }
}
