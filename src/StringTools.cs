/*
 * Parses delimited configuration strings into jagged arrays and flattens jagged int arrays.
 * splitTOArray does the splitting; the int, double and float conversions parse its cells, and
 * integrationArray joins rows through writeBytes.
 */
using System;

/// <summary>
/// 常用字符串处理工具
/// </summary>
public static class StringTools
{

    /// <summary>
    /// 传入需切割的字符，转化成二维字符串数组
    /// </summary>
    /// <param name="configStr"></param>
    /// <param name="splitNum"></param>
    /// <returns></returns>
    public static string[][] splitTOArray(string configStr, params string[] splitNum)
    {
        // Null or empty separators or input give null, which each conversion method passes on.
        if (splitNum == null || splitNum.Length < 1)
        {
            return null;
        }

        if (configStr == null || configStr.Equals(System.String.Empty) || configStr.Length < 1)
        {
            return null;
        }

        string[] rsStr= new string[] { configStr };

        // Each separator except the last splits every current piece further, and the results are
        // flattened, so only the last separator forms columns. Each separator string acts as a set
        // of characters, and empty pieces are dropped.
        for (int i = 0; i < splitNum.Length-1; i++)
        {
            string[][] zzstr = new string[rsStr.Length][];
           

            int lenTemp = 0;
            for (int j = 0; j < rsStr.Length; j++)
            {
                string[] arr = rsStr[j].Split(splitNum[i].ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // A piece that yields nothing leaves zzstr[j] null; the flatten step below skips
                // it, and lenTemp already leaves it out.
                if (arr != null && arr.Length > 0)
                {
                    lenTemp = lenTemp + arr.Length;
                    zzstr[j] = arr;
                    
                }
            }
            int index = 0;
            rsStr = new string[lenTemp];
            for (int j = 0; j < zzstr.Length; j++)
            {
                if (zzstr[j] == null)
                {
                    continue;
                }
                for (int k = 0; k <zzstr[j].Length; k++)
                {
                    rsStr[index++] = zzstr[j][k];
                }
            }
            
        }
        // Example: "1,2;3,4" with ";" and "," first becomes ["1,2","3,4"], then rows [1,2] and
        // [3,4]. With a single separator the loop above is skipped and the input is treated as one
        // row.
        string[][] results = new string[rsStr.Length][];
        for (int i = 0; i < rsStr.Length; i++)
        {
            string[] arr = rsStr[i].Split(splitNum[splitNum.Length-1].ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            // A piece made only of last-level separators leaves its row null: "1,2;,;3" gives rows
            // [1,2], null and [3].
            if (arr == null || arr.Length < 1)
            {
                continue;
            }
            results[i] = arr;
        }

        return results;
    }

    /// <summary>
    /// 转化成int
    /// </summary>
    /// <param name="configStr"></param>
    /// <param name="splitNum"></param>
    /// <returns></returns>
    public static int[][] getIntConversion(string configStr, params string[] splitNum)
    {
        string[][] arr = splitTOArray(configStr, splitNum);
        if (arr == null)
        {
            return null;
        }


        int[][] results = new int[arr.Length][];
        for (int j = 0; j < arr.Length; j++)
        {
            // Null rows from splitTOArray stay null in the result.
            if (arr[j] == null)
            {
                continue;
            }
            results[j] = new int[arr[j].Length];
            for (int i = 0; i < arr[j].Length; i++)
            {
                // int.Parse throws on a non-numeric cell, and the exception reaches the caller.
                results[j][i] = int.Parse(arr[j][i]);
            }

        }

        return results;
    }

    /// <summary>
    /// 转化成double
    /// </summary>
    /// <param name="configStr"></param>
    /// <param name="splitNum"></param>
    /// <returns></returns>
    public static double[][] getDoubleConversion(string configStr, params string[] splitNum)
    {
        string[][] arr = splitTOArray(configStr, splitNum);
        if (arr == null)
        {
            return null;
        }


        double[][] results = new double[arr.Length][];
        for (int j = 0; j < arr.Length; j++)
        {
            if (arr[j] == null)
            {
                continue;
            }
            results[j] = new double[arr[j].Length];
            for (int i = 0; i < arr[j].Length; i++)
            {
                // Parsed with the current culture's number format.
                results[j][i] = double.Parse(arr[j][i]);
            }

        }

        return results;
    }

    /// <summary>
    /// 转化float
    /// </summary>
    /// <param name="configStr"></param>
    /// <param name="splitNum"></param>
    /// <returns></returns>
    public static float[][] getFloatConversion(string configStr, params string[] splitNum)
    {
        string[][] arr = splitTOArray(configStr, splitNum);
        if (arr == null)
        {
            return null;
        }


        float[][] results = new float[arr.Length][];
        for (int j = 0; j < arr.Length; j++)
        {
            if (arr[j] == null)
            {
                continue;
            }
            results[j] = new float[arr[j].Length];
            for (int i = 0; i < arr[j].Length; i++)
            {
                // Parsed with the current culture's number format, as in the double version.
                results[j][i] = float.Parse(arr[j][i]);
            }

        }

        return results;
    }



    /// <summary>
    /// 合并 byte数组的一部分  到一个byte数组上
    /// </summary>
    /// <param name="buf"></param>
    /// <param name="bytes"></param>
    /// <param name="writeCount"></param>
    /// <returns></returns>
    public static int[] writeBytes(int[] buf, int[] bytes, int writeCount)
    {
        // Writes bytes into buf starting at writeCount. When buf is too short, it is replaced by a
        // copy exactly writeCount + bytes.Length long, so callers must use the returned array.
        // Example: a buf of 2, bytes of 3 and writeCount 2 give a new 5-element array with the
        // bytes at positions 2 to 4.
        int countLen = writeCount + bytes.Length;
        if (countLen > buf.Length)
        {
            int[] tempBuf = new int[countLen];
            for (int i = 0; i < buf.Length; i++)
            {
                tempBuf[i] = buf[i];
            }
            buf = tempBuf;
        }
        Array.Copy(bytes, 0, buf, writeCount, bytes.Length);
        return buf;
    }


    /// <summary>
    /// 将二维数组  合成  一维
    /// </summary>
    /// <param name="dimension"></param>
    /// <returns></returns>
    public static int[] integrationArray(int[][] dimension)
    {

        if (dimension == null || dimension.Length < 1)
        {
            return null;
        }

        int countLen = 0;
        // Starts empty and grows with each write, so input whose rows are all null or empty
        // returns a zero-length array, not null.
        int[] fixedAward = new int[0];
        for (int i = 0; i < dimension.Length; i++)
        {
            if (dimension[i] == null || dimension[i].Length < 1)
            {
                continue;
            }
            try
            {
                fixedAward = StringTools.writeBytes(fixedAward, dimension[i], countLen);
            }
            catch (System.Exception)
            {
                return null;
            }
            // countLen is the next write position: rows [1,2], null and [3] give [1,2,3].
            countLen = countLen + dimension[i].Length;
        }

        return fixedAward;
    }

}
