/*
 * Generates digit strings and writes lists of version strings to image or text files with
 * System.Drawing. CreateValidateGraphic sizes a bitmap from the longest string and the number of
 * strings, then draws them as lines in a gradient. It can optionally add noise lines, noise dots
 * and a border before saving. CreateValidateTextFile writes the same strings one per line. The
 * noise helpers each create their own Random.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
public class VersionCodeUtil
{

    /// <summary>
    /// Pixels allowed per character horizontally and per line vertically when sizing the bitmap.
    /// </summary>
    private static int OneTextWitch = 22;
    private static int OneTextTop = 22;
    public VersionCodeUtil()
    {

    }

    /// <summary>
    /// randstr 生成验证码版本号
    /// </summary>
    /// <param name="length">3 指定验证码的长度</param>
    /// <returns></returns>
    public string CreateValidateCode(int length)
    {
        // Builds length digits. Each position gets a seed 10000 above the previous one, starting
        // from a time-based value; that seed produces a large random number, and one digit of that
        // number becomes the position's digit. Digits are joined as text, so a leading zero is
        // kept: length 4 can give "0381".
        int[] randMembers = new int[length];
        int[] validateNums = new int[length];
        string validateNumberStr = string.Empty;
        //生成起始序列值 
        int seekSeek = unchecked((int)DateTime.Now.Ticks);
        Random seekRandom = new Random(seekSeek);
        // The upper bound leaves room for the length*10000 increments below. For example, with
        // length 3 the start is below Int32.MaxValue - 30000, so the seeds stay within int range.
        int beginSeek = seekRandom.Next(0, Int32.MaxValue - length * 10000);
        int[] seeks = new int[length];
        for (int i = 0; i < length; i++)
        {
            beginSeek += 10000;
            seeks[i] = beginSeek;
        }
        //生成随机数字 
        for (int i = 0; i < length; i++)
        {
            Random rand = new Random(seeks[i]);
            // For length 3 the floor is 1000, so each number has at least four digits to pick
            // from.
            int pownum = 1 * (int)Math.Pow(10, length);
            randMembers[i] = rand.Next(pownum, Int32.MaxValue);

        }
        //抽取随机数字 
        for (int i = 0; i < length; i++)
        {
            string numStr = randMembers[i].ToString();
            int numLength = numStr.Length;
            Random rand = new Random();
            // Next's upper bound is exclusive, so the last digit is never chosen. For "2147483",
            // positions 0 to 5 can be picked.
            int numPosition = rand.Next(0, numLength - 1);
            validateNums[i] = int.Parse(numStr.Substring(numPosition, 1));

        }
        //生成验证码 
        for (int i = 0; i < length; i++)
        {
            validateNumberStr += validateNums[i].ToString();
        }
        return validateNumberStr;
    }

    /// <summary>
    /// 生成验证码图片文件
    /// </summary>
    /// <param name="filePath">文件的完整路径</param>
    /// <param name="codeVersionArray">版本号，用于绘制到桌布图片上</param>
    public static void CreateValidateGraphic(string filePath, string[] codeVersionArray, bool isYanzheng = false)
    {
        // Null or empty input writes no file.
        if (codeVersionArray == null || codeVersionArray.Length < 1)
        {
            return;
        }

        //根据版本数量计算位图的宽度和高度
        Int32 fontWidth = 1;
        StringBuilder temps = new StringBuilder();
        for (int i = 0; i < codeVersionArray.Length; i++)
        {
            if (codeVersionArray[i].Length > fontWidth)
            {
                fontWidth = codeVersionArray[i].Length;
            }
            temps.Append(codeVersionArray[i]);
            temps.Append("\n");
        }
        fontWidth = fontWidth * VersionCodeUtil.OneTextWitch;
        // Example: the entries "1.0.2" and "1.0.10" give a width of 6*22 = 132 px and a height of
        // 2*22 = 44 px.
        Int32 fontTop = codeVersionArray.Length * VersionCodeUtil.OneTextTop;


        //创建画布 - 一个矩形
        var bitmap = new Bitmap(fontWidth, fontTop);
        //创建画笔 - 图形
        var graphics = Graphics.FromImage(bitmap);

        try
        {
            //清除画布，背景设置为白色（此时桌布上的图片还是白色背景）
            graphics.Clear(Color.White);
            // With isYanzheng set, 25 silver lines go under the text, and 100 random dots plus a
            // silver border go over it.
            if (isYanzheng)
            {
                addInterfereLine(graphics, bitmap.Width, bitmap.Height, 25);
            }
            Font font = new System.Drawing.Font("Arial", 12, (FontStyle.Bold | FontStyle.Italic));
            // The gradient runs from blue to dark red across the whole bitmap at an angle of 1.2
            // degrees.
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                Color.Blue, Color.DarkRed, 1.2f, true);
            // The newline-joined text is drawn once at offset (3,2), so each array entry lands on
            // its own row.
            graphics.DrawString(temps.ToString(), font, brush, 3, 2);
            if (isYanzheng)
            {
                addInterferePoint(bitmap, 100);
                //画图片的边框线
                graphics.DrawRectangle(new Pen(Color.Silver), 0, 0, bitmap.Width - 1, bitmap.Height - 1);
            }
            //保存图片
            bitmap.Save(filePath, bitmap.RawFormat);
        }
        finally
        {
            // The graphics object and the bitmap are released even when drawing or saving throws.
            graphics.Dispose(); graphics = null;
            bitmap.Dispose(); bitmap = null;
        }
    }

    /**
     * 添加干扰线
     * 
     * @param g
     *            Graphics对象
     * @param widthNum
     *            图片宽度
     * @param heightNum
     *            图片高度
     * @param lineNum
     *            干扰线的个数
     */
    public static void addInterfereLine(Graphics g, int widthNum, int heightNum, int lineNum)
    {
        // Coordinates come from Next with an exclusive bound, so every line stays inside widthNum
        // by heightNum.
        Random ran = new Random();
        for (int i = 0; i < lineNum; i++)
        {
            int x1 = ran.Next(widthNum);
            int x2 = ran.Next(widthNum);
            int y1 = ran.Next(heightNum);
            int y2 = ran.Next(heightNum);
            g.DrawLine(new Pen(Color.Silver), x1, y1, x2, y2);
        }
    }

    /**
     * 添加干扰点
     * 
     * @param image
     * @param lineNum
     *            干扰点的个数
     */
    public static void addInterferePoint(Bitmap image, int lineNum)
    {
        Random ran = new Random();
        //图片的前景噪点
        for (int i = 0; i < lineNum; i++)
        {
            int x = ran.Next(image.Width);
            int y = ran.Next(image.Height);
            // Next() never sets the sign bit, so the alpha byte of each dot is at most 127.
            // SetPixel writes this colour as is, so dots are partly transparent.
            image.SetPixel(x, y, System.Drawing.Color.FromArgb(ran.Next()));
        }
    }

    /// <summary>
    /// 生成文本设定文件（txt）
    /// </summary>
    /// <param name="filePath">文件的完整路径</param>
    /// <param name="codeVersionArray">版本号</param>
    public static void CreateValidateTextFile(string filePath, string[] codeVersionArray)
    {
        // With null or empty input, any existing file is left untouched. Otherwise the file is
        // deleted and rewritten.
        if (codeVersionArray == null || codeVersionArray.Length < 1)
        {
            return;
        }

        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        // The writer uses UTF-8 and writes one entry per line. Flushing it before fs.Close moves
        // its buffered text into the file; closing fs alone would leave that text unwritten.
        FileStream fs = new FileStream(filePath, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);

        for (int i = 0; i < codeVersionArray.Length; i++)
        {
            //开始写入
            sw.WriteLine(codeVersionArray[i]);
        }
        //清空缓冲区
        sw.Flush();
        //关闭流
        fs.Close();
        sw = null; fs = null; 

    }

}
