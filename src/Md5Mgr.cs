/*
 * Computes MD5 fingerprints as lowercase hex strings with MD5_VERSION_STRING appended. It can hash
 * a string's UTF-8 bytes, one file, or several files joined together. GetMD5_File sends .unity3d
 * and .dat files to GetMD5_FileBundle, which blanks a fixed byte range before hashing; other files
 * are hashed whole from a stream. No state is kept between calls.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;
using UnityEngine;

public static class Md5Mgr {
    /// <summary>
    /// Appended to every result, so changing it changes every returned hash and stops them matching
    /// values made with the old suffix.
    /// </summary>
    public const string MD5_VERSION_STRING = "a";

    public static string GetMD5_32(string s) {
        MD5 md5 = new MD5CryptoServiceProvider();//创建 MD5 加密服务提供程序实例
        byte[] md5data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s));
        StringBuilder s1 = new StringBuilder(32);
        for (int i = 0; i < md5data.Length; i++) {
            // Each byte becomes two hex digits, e.g. 0x0A gives "a", padded to "0a", so the 16 MD5
            // bytes give 32 characters before the suffix.
            s1.Append(md5data[i].ToString("x").PadLeft(2, '0'));
        }
        return s1.ToString() + MD5_VERSION_STRING;
    }

    public static string GetMD5_File(string fileName) {
        FileInfo info = new FileInfo(fileName);
        // Extension includes the leading dot, and string == is case-sensitive, so a ".UNITY3D"
        // file takes the whole-file path instead.
        if (info.Extension == ".unity3d") {
            return GetMD5_FileBundle(fileName);
        }
        if (info.Extension == ".dat") {
            return GetMD5_FileBundle(fileName);
        }
        FileStream file = new FileStream(fileName, FileMode.Open);
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] md5data = md5.ComputeHash(file);
        file.Close();
        StringBuilder s1 = new StringBuilder(32);
        for (int i = 0; i < md5data.Length; i++) {
            s1.Append(md5data[i].ToString("x").PadLeft(2, '0'));
        }
        return s1.ToString() + MD5_VERSION_STRING;
    }

    //这里修改之后（之前遇到一个MD5BUG比较怪就是，有时候版本正确，包名不同，值不匹配，故修改此逻辑，主要是SingleNative不需要）只对AssetBundle有效
    public static string GetMD5_FileBundle(string fileName) {
        FileStream file = new FileStream(fileName, FileMode.Open);
        MD5 md5 = new MD5CryptoServiceProvider();
        // The whole file is read into memory so that bytes can be changed before hashing.
        int length = (int)file.Length;
        byte[] md5data = new byte[length];
        file.Read(md5data, 0, length);
        //将第 64 - 99 字节变为0x00 在计算md5
        for (int i = 64; i <= 99 && i < length; ++i) {
            md5data[i] = 0;
        }
        byte[] md5data2 = md5.ComputeHash(md5data);
        file.Close();
        StringBuilder s1 = new StringBuilder(32);
        for (int i = 0; i < md5data2.Length; i++) {
            s1.Append(md5data2[i].ToString("x").PadLeft(2, '0'));
        }
        return s1.ToString() + MD5_VERSION_STRING;
    }

    public static string GetMD5_FileArray(string[] fullPathName) {
        MD5 md5 = new MD5CryptoServiceProvider();
        int lenght = 0;
        // This first pass only adds up file sizes, so that one buffer can hold every file's
        // contents.
        for (int i = 0; i < fullPathName.Length; ++i) {
            FileStream file = new FileStream(fullPathName[i], FileMode.Open);
            lenght += (int)file.Length;
            file.Close();
        }

        byte[] buffer = new byte[lenght];

        int moveIndex = 0;
        for (int i = 0; i < fullPathName.Length; ++i) {
            FileStream file = new FileStream(fullPathName[i], FileMode.Open);

            int tmplenght = (int)file.Length;

            // Files are copied back to back in array order, so the hash is that of their
            // concatenation and reordering the paths changes it; an empty array hashes zero bytes.
            file.Read(buffer, moveIndex, tmplenght);
            moveIndex += tmplenght;
            file.Close();
        }

        byte[] md5data2 = md5.ComputeHash(buffer);
        StringBuilder s1 = new StringBuilder(32);
        for (int i = 0; i < md5data2.Length; i++) {
            s1.Append(md5data2[i].ToString("x").PadLeft(2, '0'));
        }
        return s1.ToString() + MD5_VERSION_STRING;
    }
}
