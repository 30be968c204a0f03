/*
 * Encrypts and decrypts byte data with Rijndael using a caller-supplied UTF-8 key and the shared
 * static IV array _key1. Both encrypt overloads pad the input themselves. They append filler bytes
 * so that the content plus one trailing count byte fills whole 16-byte blocks, and store the
 * filler count in that last byte. AESDecrypt reverses this by reading the count from the last
 * decrypted byte and cutting off both the count and the filler. Data therefore comes back intact
 * only when it was produced by one of the encrypt overloads with the same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;


public class AESEncryption
{
    /// <summary>
    /// Serves as the IV in every method here, so encryption and decryption use the same one and the
    /// CBC chains line up.
    /// </summary>
    private static byte[] _key1 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    
    

    //使用传入的key进行AES加密
    public static byte[] AESEncrypt(string plainText, string strKey)
    {
        SymmetricAlgorithm _RijndaelProvider = Rijndael.Create();
        _RijndaelProvider.Padding = PaddingMode.Zeros;
        byte[] byte_content = Encoding.UTF8.GetBytes(plainText);
        // j is how far past a block boundary the content plus the count byte lands, and k fills
        // the rest of that block. For 20 bytes, (20+1)%16=5, so k=11 and the buffer is 32 bytes
        // ending in 11. For 15 bytes, j=0 and k=0, giving a 16-byte buffer ending in 0.
        int j = (byte_content.Length + 1) % 16;
        int k = 0;
        
        if (j != 0)
        {
            k = 16 - j;
        }

        // The buffer length is already a multiple of 16, so Zeros padding adds nothing. The filler
        // bytes between content and count stay zero from array creation.
        byte[] new_content = new byte[byte_content.Length + 1 + k];
        Buffer.BlockCopy(byte_content, 0, new_content, 0, byte_content.Length);
        new_content[new_content.Length - 1] = Convert.ToByte(k);
        // The Key setter needs a valid AES key size, so strKey must encode to 16, 24 or 32 UTF-8
        // bytes.
        _RijndaelProvider.Key = Encoding.UTF8.GetBytes(strKey);
        _RijndaelProvider.IV = _key1;
        _RijndaelProvider.Mode = CipherMode.CBC;
        MemoryStream _MemoryStream = new MemoryStream();
        CryptoStream _AESStream = new CryptoStream(_MemoryStream, _RijndaelProvider.CreateEncryptor(), CryptoStreamMode.Write);
        _AESStream.Write(new_content, 0, new_content.Length);
        _AESStream.FlushFinalBlock();
        // Read only after FlushFinalBlock, so the last encrypted block is in the memory stream.
        byte[] return_content = _MemoryStream.ToArray();
        _AESStream.Close();
        _MemoryStream.Close();
        return return_content;
    }
    //使用传入的key进行AES加密
    public static byte[] AESEncrypt(byte[] inputByteArray, string strKey)
    {
        SymmetricAlgorithm _RijndaelProvider = Rijndael.Create();
        _RijndaelProvider.Padding = PaddingMode.Zeros;
        //计算补码并创建相应byte数组
        int j = (inputByteArray.Length + 1) % 16;
        int k = 0;
        if (j != 0)
        {
            k = 16 - j;
        }

        byte[] new_content = new byte[inputByteArray.Length + 1 + k];
        Buffer.BlockCopy(inputByteArray, 0, new_content, 0, inputByteArray.Length);
        new_content[new_content.Length - 1] = Convert.ToByte(k);

        _RijndaelProvider.Key = Encoding.UTF8.GetBytes(strKey);
        _RijndaelProvider.IV = _key1;
        MemoryStream _MemoryStream = new MemoryStream();
        CryptoStream _AESStream = new CryptoStream(_MemoryStream, _RijndaelProvider.CreateEncryptor(), CryptoStreamMode.Write);
        _AESStream.Write(new_content, 0, new_content.Length);
        _AESStream.FlushFinalBlock();
        byte[] return_content = _MemoryStream.ToArray();
        _AESStream.Close();
        _MemoryStream.Close();
        return return_content;
    }

    //用传入的key进行AES解密
    public static byte[] AESDecrypt(byte[] cipherText, string strKey)
    {
        SymmetricAlgorithm _Rijndael = Rijndael.Create();
        _Rijndael.Key = Encoding.UTF8.GetBytes(strKey);
        _Rijndael.IV = _key1;
        _Rijndael.Padding = PaddingMode.Zeros;
        // Decrypted output is never longer than the ciphertext, so a buffer of the same length can
        // hold it.
        byte[] original_content = new byte[cipherText.Length];

        MemoryStream _MemoryStream = new MemoryStream(cipherText);
        CryptoStream _AESStream = new CryptoStream(_MemoryStream, _Rijndael.CreateDecryptor(), CryptoStreamMode.Read);
        _AESStream.Read(original_content, 0, original_content.Length);

        // The last decrypted byte is the filler count written at encryption. It is clamped to
        // length-1 so the result length cannot go negative, and an empty input gives j=-1 and a
        // 0-byte result. For example, 32 bytes ending in 11 give 32-1-11 = 20 bytes.
        int j = original_content.Length > 0 ? Math.Min(Convert.ToInt32(original_content[original_content.Length - 1]), original_content.Length - 1) : -1;

        byte[] return_content = new byte[original_content.Length - 1 - j];
        Buffer.BlockCopy(original_content, 0, return_content, 0, return_content.Length);
        _AESStream.Close();
        _MemoryStream.Close();
        return return_content;
    }
}
