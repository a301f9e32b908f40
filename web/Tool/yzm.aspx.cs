/*
 * Builds a four-character verification code on the first, non-postback request. It stores the text
 * in session under "YZM" and sends back a 100x40 PNG with pale noise lines, gradient-filled text,
 * random dots and a border. The characters are drawn from a cryptographic random generator, while
 * the layout and colours use System.Random.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;

public partial class Tool_YZM : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip rendering, so only the initial GET gets an image and a new session code.
        if (!Page.IsPostBack)
        {
            IMG();
        }
    }

    public void IMG()
    {
        string code = string.Empty;
        Color[] colors = new Color[] { Color.FromArgb(255, 0, 255), Color.FromArgb(218, 112, 147), Color.FromArgb(186, 85, 211), Color.FromArgb(0, 128, 128), Color.FromArgb(255, 215, 0) };
        Color[] colors1 = new Color[] {  Color.FromArgb(255, 240, 245), Color.FromArgb(255, 250, 240), Color.FromArgb(240, 248, 255) };
        string[] fonts = { "Arial" };

        // The 27 symbols leave out 0, 1, 7, I, O and some other letters.
        char[] chars = new char[] {'2','3','4','5','6','8','9','A','B','C','D','E','F','G','H','J','K','L','M','N','P','R','S','T','W','X','Y'};//随机字符数组

        Random rnd = new Random();

        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[4];
            for (int or = 0; or < 4; or++)//循环4次，放4个随机字符
            {
                rng.GetBytes(buffer);
                // Four random bytes are read as an unsigned int and reduced modulo 27 to an index
                // from 0 to 26; for example, 100 % 27 = 19 selects 'N'.
                code += chars[BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length]; //转换成string类型
            }
        }

        // Each load overwrites this value, so only the text of the latest image matches.
        Session["YZM"] = code; //存储到session中，以便于验证

        Bitmap bitmap = new Bitmap(100, 40);//创建Bitmap（位图类）
        Graphics graphics = Graphics.FromImage(bitmap);//创建绘图对象
        // The gradient runs from y 0–59 to x 10–59, and both ends may pick the same colour.
        LinearGradientBrush gBr = new LinearGradientBrush(new Point(0, rnd.Next(60)), new Point(rnd.Next(50) + 10, 40),
            colors[rnd.Next(colors.Length)], colors[rnd.Next(colors.Length)]);
        graphics.Clear(Color.FromArgb(250, 253, 215));//清空画布       
        //绘制背景线条
        for (int j = 0; j < 150; j++)
        {
            int x1 = rnd.Next(100);
            int y1 = rnd.Next(40);
            int x2 = rnd.Next(100);
            int y2 = rnd.Next(40);
            using (Pen pen = new Pen(colors1[rnd.Next(colors1.Length)], 2))
            {
                graphics.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        for (int j = 0; j < code.Length; j++)//循环每个字符
        {
            //更改字体，更改颜色（粉红）
            string f = fonts[rnd.Next(fonts.Length)];
            using (Font font = new Font( f, 20,FontStyle.Bold))
            {
                // The glyphs start at x = 0, 20, 40 and 60, with y = 5.
                graphics.DrawString(code[j].ToString(), font, gBr, j * 20, 5);
            }
        }

        //随机划点
        for (int j = 0; j < 200; j++)
        {
            int x1 = rnd.Next(bitmap.Width);
            int y1 = rnd.Next(bitmap.Height);
            Color color = colors[rnd.Next(colors.Length)];
            bitmap.SetPixel(x1, y1, color);
        }
        //画个边框
        Color bcolor = colors[rnd.Next(colors.Length)];
        using (Pen pen = new Pen(bcolor))
        {
            // Width-1 and Height-1 keep the right and bottom edges inside the bitmap.
            graphics.DrawRectangle(pen, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
        }

        #region 背面代码
        Response.Buffer = true;
        // Expiry and no-cache headers make every request fetch a fresh image that matches the
        // newly stored code.
        Response.ExpiresAbsolute = DateTime.Now.AddMilliseconds(0);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        Response.AppendHeader("Pragma", "No-Cache");
        //将Bitmap的内容写入内存流 
        MemoryStream stream = new MemoryStream();
        try
        {
            bitmap.Save(stream, ImageFormat.Png);
            // With Buffer on, this discards any page markup so only the PNG bytes are sent.
            Response.ClearContent();
            Response.ContentType = "image/png";
            Response.BinaryWrite(stream.ToArray());
        }
        finally
        {
            // Disposal in finally still runs if Save or the write throws.
            bitmap.Dispose();
            graphics.Dispose();
            gBr.Dispose();
        }
        #endregion
    }
}
