/*
 * Computes MD5 digests as lowercase hexadecimal text, either of raw bytes or of a string's UTF-8
 * bytes.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public static class md5_s {
    public static string sum(byte[] bytes) {
        MD5CryptoServiceProvider sp = new MD5CryptoServiceProvider();
        byte[] hashBytes = sp.ComputeHash(bytes);

        string _return = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++) {
            // Each byte becomes two hex digits, with PadLeft restoring the leading zero, e.g. 10
            // gives "0a"; the 16-byte digest yields 32 characters.
            _return += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return _return.PadLeft(32, '0');
    }

    public static string sum(string strToEncrypt) {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        return sum(bytes);
    }
}
