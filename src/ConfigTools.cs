using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Text;


/// <summary>
/// 公用读取表格
/// </summary>
public class ConfigTools
{


   /// <summary>
   /// Set to the plain streaming path each time ReadFileLoadOb runs; that method only logs it,
   /// because its rows come from Resources.
   /// </summary>
   public static string csvFilePath=null;


   /// <summary>
   /// Source folder for the generator: GetConfigFiles lists it and createInfofile reads the named
   /// .csv from it.
   /// </summary>
   private static string TableDir = Application.dataPath+"/Table/Resources/";


   /// <summary>
   /// Target folder where createInfofile writes the table name plus Info.cs, replacing any existing
   /// file.
   /// </summary>
   private static string InfoClassDir = Application.dataPath+"/Script/Com/Client/ConfigTables/";


   public ConfigTools()
	{
            
	}


   public static string csvFilePaths()
   {
       if (Application.platform == RuntimePlatform.Android)
       {
          return Application.dataPath + "!/assets/";
       }
       else if (Application.platform == RuntimePlatform.IPhonePlayer)
       {
          return Application.dataPath + "/Raw/";
       }
       else
       {
           return Application.dataPath + "/Table/StreamingAssets/";
       }
   }

   /// <summary>
   /// T is the key type parsed from the first column and K is the row class, which is found from
   /// fileName, so fileName plus Info must name a row class. Returns null when the asset is missing
   /// or has fewer than three rows, and an empty dictionary when only the header rows exist.
   /// Example: a type row int,string and a data row 3,Sword set the first property to 3 and the
   /// second to "Sword", under key 3.
   /// </summary>
   public static Dictionary<T, K> ReadFileLoadOb<T, K>(string fileName)
   {
       csvFilePath = csvFilePaths();
       Log4NetUitl.Logs(LevelLog.Debug, "WorldConfig==loadData===TableDir =="
           + csvFilePath);

       List<string[]> tables = new List<string[]>();
       string[] rows = loadRsCSV(fileName);

       if (rows == null || rows.Length < 3) { return null; }

       for (int i = 0; i < rows.Length; i++)
       {
           string[] fields = rows[i].Split(",".ToCharArray());
           if (fields.Length == 0)  continue;


           tables.Add(fields);
       }

       string[] CON = tables[0];//描述
       string[] TYPE = tables[1];//类型
       string[] Field = tables[2];//字段

       #region
       Dictionary<T, K> dict = new Dictionary<T, K>();
       // Data starts at index 3, after the description, type and field rows.
       for (int i = 3; i < tables.Count; i++)
       {
           string[] row = tables[i];
           if (row == null || row.Length < 1) continue;

           object ob = WorldConfig.getObjectInfo(fileName);

           //取出类对象的属性
           PropertyInfo[] properties = ob.GetType().GetProperties();
           // Column j feeds the j-th property returned by GetProperties, so the class's property
           // order must match the CSV column order; createInfofile emits properties in that order.
           // A row with fewer cells than the class has properties throws IndexOutOfRangeException.
           for (int j = 0; j < properties.Length; j++)
           {
               //设置属性对应的值
               string info = row[j];

               object valueOb = null;
               // Type names match case-insensitively; anything other than int, double or float is
               // stored as the raw string, and a non-numeric cell in a numeric column throws
               // FormatException from Parse.
               switch (TYPE[j].ToLower())
               {
                   case "int":
                       valueOb = int.Parse(info);
                       break;
                   case "double":
                       valueOb = Double.Parse(info);
                       break;
                   case "float":
                       valueOb = float.Parse(info);
                       break;
                   default:
                       valueOb = info;
                       break;
               }
               properties[j].SetValue(ob, valueOb, null);
           }

           K newValue = (K)ob;
           // The key is the first cell converted to T with invariant culture; Dictionary.Add
           // throws ArgumentException if two rows share a key.
           T key = (T)Convert.ChangeType(row[0], typeof(T),
               System.Globalization.CultureInfo.InvariantCulture);
           dict.Add(key, newValue);
       }
       #endregion

       return dict;

   }




       /// <summary>
       /// 首字母改成大写
       /// </summary>
       /// <param name="str"></param>
       /// <returns></returns>
   public static string GetFirstUpperStr(string str)
   {
       // An empty string throws ArgumentOutOfRangeException from Substring; for example, "item"
       // becomes "Item".
       str = str.Substring(0, 1).ToUpper() + str.Substring(1);
       return str;
   }

       /// <summary>
       /// 首字母改成小写
       /// </summary>
       /// <param name="str"></param>
       /// <returns></returns>
   public static string GetFirstLowerStr(string str)
   {
       // Same rule on empty input; "ID" becomes "iD", which is how generated field names are
       // formed.
       str = str.Substring(0, 1).ToLower() + str.Substring(1);
       return str;
   }

       /// <summary>
       ///  可设置类型修改
       /// </summary>
       /// <param name="types"></param>
       /// <returns></returns>
   public static string GetTypeLetterStr(string types)
       {
           // Only the exact spelling String is lowered to the C# keyword; int, float and other
           // names pass through unchanged.
           if (types.Equals("String"))
           {
               types = "string";
           }
               return types;
       }


    /// <summary>
    /// Builds a URL from getCsvFilePath, fileName and .csv, then holds the calling thread in a loop
    /// until WWW finishes. Returns null, after logging, on a load error or empty text.
    /// </summary>
    public static string[] loadCSV(string fileName)
    {
        string[] results = null;
        //加载路径
        string path = getCsvFilePath();
       
        //因为是网页加载，所以使用WWW  
        string url = path + fileName + ".csv";
        
        WWW csvPage = new WWW(url );
        while (!csvPage.isDone) { }
      
        string content = string.Empty;

        if (!string.IsNullOrEmpty(csvPage.error))
        {
            Log4NetUitl.unityLogError(string.Format
                ("CSVHelper LoadCSVCoroutine:Load file failed file = {0}, error message = {1}",
                url, csvPage.error), null);

            return results;
        }

        content = csvPage.text;

        if (string.IsNullOrEmpty(content))
        {
            Log4NetUitl.unityLogError(string.Format
                ("CSVHelper LoadCSVCoroutine:Loaded file is empty file = {0}", url), null);

            return results;
        }
         // Carriage returns are dropped and one trailing newline is removed, so the split yields
         // no empty last row; for example, "a,b\r\nc,d\r\n" gives ["a,b", "c,d"].
         content = content.Replace("\r", string.Empty);
         if (content.EndsWith("\n"))
             content = content.Remove(content.Length - 1);

         results = content.Split(new[] { '\n' });

        return results;
    }

    /// <summary>
    /// 读取Resources文件夹表格
    /// </summary>
    /// <param name="fileName">文件名</param>
    /// <returns></returns>
    public static string[] loadRsCSV(string fileName)
    {
        //读取Text资源的正文部分，返回一个字符串  
        TextAsset asset = Resources.Load<TextAsset>(fileName);
        if (asset == null)
        {
            Log4NetUitl.unityLogError("无法加载表格文件：" + fileName, null);
            return null;
        }


        //以changeLine为标志进行分隔，返回字符串数组row  
        string[] rows = asset.text.Split("\n\r".ToCharArray(),
            StringSplitOptions.RemoveEmptyEntries);

        // Splitting on both '\n' and '\r' with RemoveEmptyEntries means CRLF endings and blank
        // lines leave no empty rows, so the header rows stay at indexes 0 to 2.
        return rows;
    }

    /// <summary>  
    /// 获取StreamingAssets文件夹的路径，不同平台的路径不同  
    /// </summary>  
    /// <returns>The streaming assets path.</returns>  
    private static string getCsvFilePath()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            //如果是Android平台，则路径以jar:file://开头  
            return "jar:file://" + Application.dataPath + "!/assets/";

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //如果是iOS平台，则路径与Mac平台的路径相同  
            return Application.dataPath + "/Raw/";
        }
        else
        {
            //如果是其他平台，直接使用file://开头  
            return "file://" + Application.dataPath + "/Table/StreamingAssets/";
        }
    }


    /// <summary>
    /// Generates one class per .csv file in TableDir, named from the text before the first dot, so
    /// TestTable.csv yields TestTableInfo.cs. Files that do not end in .csv, such as Unity .meta
    /// files, are skipped.
    /// </summary>
    public static void createInfofileList()
    {
        List<FileInfo> list = GetConfigFiles();
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].Name.EndsWith(".csv")) continue;
            string[] names = list[i].Name.Split('.');
            if (names.Length < 1) continue;
            createInfofile(names[0]);
        }
    }


    public static List<FileInfo> GetConfigFiles()
    {
        // Directory.GetFiles throws if TableDir does not exist; otherwise the list holds every
        // file directly in it, possibly none.
        string[] filepaths  = Directory.GetFiles(TableDir);
        List<FileInfo> list = new List<FileInfo>();
        
        for (int i = 0; i < filepaths.Length; i++)
        {
            
            FileInfo fileInfo = new FileInfo(filepaths[i]);
            if (fileInfo == null) continue;
            list.Add(fileInfo);
        }

        return list;
    }


    /// <summary>
    /// 根据表格生成对应的Info类
    /// </summary>
    /// <param name="fileName">表格文件名</param>
    public static void createInfofile(string fileName)
    {
        string infoFileName = fileName + "Info";
        
        List<string[]> tables = new List<string[]>();
        StreamReader reader;
        // GBK is tried first; if opening fails, the file is opened again with StreamReader's
        // default UTF-8 encoding.
        try
        {
            //使用指定的编码读取文件
            reader = new StreamReader(TableDir + fileName + ".csv", Encoding.GetEncoding("GBK"));
        }
        catch (Exception)
        {
            reader = new StreamReader(TableDir + fileName + ".csv");
        }

        
        string rows = string.Empty;
        while ((rows = reader.ReadLine()) != null)
        {
            string[] fields = rows.Split(",".ToCharArray());
            if (fields.Length == 0) continue;
            tables.Add(fields);
        }

        // The file needs at least three lines; with fewer, the list indexer throws
        // ArgumentOutOfRangeException.
        string[] CON = tables[0];
        string[] TYPE = tables[1];
        string[] FIELD = tables[2];

        //写文件
        FileStream fs = new FileStream(InfoClassDir + infoFileName + ".cs", FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);

        sw.WriteLine();
        sw.WriteLine();
        // The emitted class has an empty constructor, then a commented private field for each
        // column, then a property for each column whose getter and setter use that field.
        sw.Write("public class " + infoFileName + "{");
        sw.WriteLine();
        sw.WriteLine();
        sw.WriteLine();
        sw.WriteLine();
        sw.Write("public " + infoFileName + "(");
        sw.Write("){");
        sw.WriteLine();
        sw.Write("}");


        // Field names lower the first letter and property names raise it: column ID gives field iD
        // and property ID, as in TestTableInfo.
        for (int j = 0; j < FIELD.Length; j++)
        {
            sw.Write("//" + CON[j]);
            sw.WriteLine();
            sw.Write("private " + GetTypeLetterStr(TYPE[j]) + " " + GetFirstLowerStr(FIELD[j]) + ";");
            sw.WriteLine();
            sw.WriteLine();
        }

        sw.WriteLine();

        for (int j = 0; j < FIELD.Length; j++)
        {
            sw.Write("/**获取,设置" + CON[j] + "*/");
            sw.WriteLine();
            sw.Write("public " + GetTypeLetterStr(TYPE[j]) + " " + GetFirstUpperStr(FIELD[j]));

            sw.WriteLine();
            sw.Write("{");

            sw.WriteLine();
            sw.Write("get { return " + GetFirstLowerStr(FIELD[j]) + "; }");

            sw.WriteLine();
            sw.Write("set { " + GetFirstLowerStr(FIELD[j]) + " = value; }");

            sw.WriteLine();
            sw.Write("}");

            sw.WriteLine();
            sw.WriteLine();
        }

        sw.Write("}");
        sw.WriteLine();

        // Flush pushes the writer's buffered text into the stream before it is closed; closing fs
        // without it would leave the file short.
        sw.Flush();
        fs.Close();
        reader = null;
        sw = null;
        fs = null;
    }





    
}
