/*
 * Stores strings and ints in PlayerPrefs with both the key and the value encrypted. Each key name
 * passes through Encrypt, and because the key and IV never change, the same name always maps to
 * the same stored key; this is what lets HasKey and the getters find what the setters wrote.
 * Values are UTF-8 encoded, encrypted with Rijndael in CBC mode with 256-bit blocks and zero
 * padding, and saved as Base64. Ints are stored as their decimal string. All members are static.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System.Text;

// 文字列暗号化クラス
class Crypt : MonoBehaviour
{
    public static string GetString(string key, string def)
    {
        string ekey = Encrypt(key);
        return PlayerPrefs.HasKey(ekey) ? Decrypt(PlayerPrefs.GetString(ekey)) : def;
    }

    //データ取得
    public static string GetString(string key)
    {
        string ekey = Encrypt(key);
        return Decrypt(PlayerPrefs.GetString(ekey));
    }

    //データ取得
    public static int GetInt(string key)
    {
        string ekey = Encrypt(key);
        // Unlike the two-argument overload, this one has no default when the key is missing, and
        // int.Parse throws on text that is not a whole number.
        return int.Parse(Decrypt(PlayerPrefs.GetString(ekey)));
    }

    public static int GetInt(string key, int def)
    {
        string ekey = Encrypt(key);
        return PlayerPrefs.HasKey(ekey) ? int.Parse(Decrypt(PlayerPrefs.GetString(ekey))) : def;
    }

    public static string GetRaw(string key)
    {
        string ekey = Encrypt(key);
        // Returns the stored Base64 ciphertext without decrypting it, or an empty string if the
        // key is absent.
        return PlayerPrefs.HasKey(ekey) ? PlayerPrefs.GetString(ekey) : string.Empty;
    }

    //データ設定
    public static void SetString(string key, string val)
    {
        string ekey = Encrypt(key);
        PlayerPrefs.SetString(ekey, Encrypt(val));
    }

    //データ設定
    public static void SetInt(string key, int val)
    {
        string ekey = Encrypt(key);
        PlayerPrefs.SetString(ekey, Encrypt(val.ToString()));
    }

    //キーの有無
    public static bool HasKey(string key)
    {
        string ekey = Encrypt(key);
        return PlayerPrefs.HasKey(ekey);
    }

    //------------------------------------------------------------
    // 暗号関数
    //------------------------------------------------------------

    //暗号関数
    public static string Encrypt(string prm_text_to_encrypt)
    {
        string sToEncrypt = prm_text_to_encrypt;

        RijndaelManaged myRijndael = new RijndaelManaged();
        // Zero padding fills the last 32-byte block with zero bytes, so a 5-byte value becomes one
        // block, or 44 Base64 characters; Decrypt strips the zeros again.
        myRijndael.Padding   = PaddingMode.Zeros;
        myRijndael.Mode      = CipherMode.CBC;
        myRijndael.KeySize   = 256;
        myRijndael.BlockSize = 256;

        byte[]  encrypted;
        byte[]  toEncryptArray;
        byte [] keyArray         = new byte[0];
        byte [] ivArray          = new byte[0];

        // CreateEncryptor needs a key of 16, 24 or 32 bytes and an IV of exactly 32 bytes to match
        // the block size, so these UTF-8 strings must encode to those lengths or the call throws.
        keyArray = System.Text.Encoding.UTF8.GetBytes( sKy );
        ivArray  = System.Text.Encoding.UTF8.GetBytes( sIV );

        ICryptoTransform encryptor = myRijndael.CreateEncryptor( keyArray, ivArray );
        MemoryStream    msEncrypt = new MemoryStream();
        CryptoStream    csEncrypt = new CryptoStream( msEncrypt, encryptor, CryptoStreamMode.Write );
        toEncryptArray            = System.Text.Encoding.UTF8.GetBytes( sToEncrypt );

        csEncrypt.Write( toEncryptArray, 0, toEncryptArray.Length );
        csEncrypt.FlushFinalBlock();
        encrypted = msEncrypt.ToArray();
        return ( System.Convert.ToBase64String( encrypted ) );
    }

    //復号関数
    public static string Decrypt(string prm_text_to_decrypt)
    {
        string sEncrypted = prm_text_to_decrypt;

        RijndaelManaged myRijndael = new RijndaelManaged();
        myRijndael.Padding   = PaddingMode.Zeros;
        myRijndael.Mode      = CipherMode.CBC;
        myRijndael.KeySize   = 256;
        myRijndael.BlockSize = 256;

        byte[] decrypted;
        byte[] keyArray       = new byte[0];
        byte[] ivArray        = new byte[0];

        keyArray = System.Text.Encoding.UTF8.GetBytes( sKy );
        ivArray  = System.Text.Encoding.UTF8.GetBytes( sIV );

        ICryptoTransform decryptor = myRijndael.CreateDecryptor(keyArray, ivArray);
        byte[]  toDecryptArray     = System.Convert.FromBase64String( sEncrypted );

        decrypted           = new byte[toDecryptArray.Length];
        MemoryStream msDecrypt = new MemoryStream( toDecryptArray );
        CryptoStream csDecrypt = new CryptoStream( msDecrypt, decryptor, CryptoStreamMode.Read );
        csDecrypt.Read( decrypted, 0, decrypted.Length );
        // The buffer is as long as the ciphertext, so the bytes after the plaintext are zeros;
        // trimming them also drops any NUL characters that ended the original text.
        return System.Text.Encoding.UTF8.GetString(decrypted).TrimEnd('\0');
    }

    static string sKy = "YOUR_32_CHARACTER_ENCRYPTION_KEY"; // 暗号キー

    static string sIV = "YOUR_32_CHARACTER_INIT_VECTOR_IV"; // 初期化ベクトル

}
