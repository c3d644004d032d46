/*
 * Computes MD5 digests of a file, a byte array or a UTF-8 string and returns each as 32 lowercase
 * hexadecimal characters.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System;

public class FileMD5CodeUtil
{
    //获取文件的md5码
    public static string getMD5HashFromFile(string fileName)
    {
        try
        {
            // FileMode.Open throws if the file does not exist, and the catch rewraps that error.
            FileStream file = new FileStream(fileName, FileMode.Open);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(file);
            file.Close();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                // x2 writes each byte as two digits, so 0x0A becomes "0a", and the 16 digest bytes
                // give 32 characters.
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            // Any failure is rethrown as a plain Exception that carries only the original message.
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }

    }

    public static string getMD5HashFromFile(byte[] fileByteArray)
    {
        try
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(fileByteArray);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }

    }

/// <summary>
        /// md5字符串加密
        /// </summary>
        /// <param name="source">加密字符串</param>
        /// <returns>加密后字符串</returns>
        public static string getMD5HashFromString(string source)
        {
            string str_md5_out = source;
            StringBuilder sb = new StringBuilder(256);
            MD5 md5 = MD5.Create();
            byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str_md5_out));
            for (int i = 0; i < bytes.Length; i++)
            {
                // PadLeft gives the same two-digit form as x2 above, so all three methods return
                // the same text for equal bytes.
                sb.Append(bytes[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }
}
