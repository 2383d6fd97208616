/*
 * Produces the image code for the login page. It draws four random characters into a small GIF
 * written straight to the response, and stores the same characters in session under CheckCode,
 * where the login handlers compare them and then remove them. Each request makes a new code and
 * replaces the one before.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.IO;

public partial class Validate : System.Web.UI.Page
{
    private void Page_Load(object sender, EventArgs e)
    {
        this.CreateCheckCodeImage(this.GenerateCheckCode());
    }

    /// <summary>
    /// Each of the four picks uses the parity of number: even gives a digit, odd gives a capital
    /// letter. When number ends in 0 it is first bumped by one, so the even branch never yields 0.
    /// For example, 20 becomes 21 and yields 1, while 13 is odd and yields 'A'+13, which is N.
    /// </summary>
    private string GenerateCheckCode()
    {
        int number;
        char code;
        string checkCode = String.Empty;

        System.Random random = new Random();

        for (int i = 0; i < 4; i++)
        {
            number = random.Next();

            if (number % 2 == 0)
            {
                switch ((char)('0' + (char)(number % 10)))
                {
                    case '0':
                    case 'o':
                    case 'O':
                        number++;
                        break;
                }
                code = (char)('0' + (char)(number % 10));
            }
            else
            {
                switch ((char)('0' + (char)(number % 10)))
                {
                    case '0':
                    case 'o':
                    case 'O':
                        number++;
                        break;
                }
                code = (char)('A' + (char)(number % 26));
            }

            checkCode += code.ToString();
        }

        // Stored before the image is drawn, so the session holds exactly what the image shows.
        Session["CheckCode"] = checkCode;
        return checkCode;
    }

    private void CreateCheckCodeImage(string checkCode)
    {
        if (checkCode == null || checkCode.Trim() == String.Empty)
            return;

        // The width is 13.5 pixels per character rounded up, 54 for four characters; the height is
        // a fixed 22.
        System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)Math.Ceiling((checkCode.Length * 13.5)), 22);
        Graphics g = Graphics.FromImage(image);

        try
        {
            //生成随机生成器
            Random random = new Random();

            //清空图片背景色
            g.Clear(Color.White);

            //画图片的背景噪音线
            for (int i = 0; i < 25; i++)
            {
                int x1 = random.Next(image.Width);
                int x2 = random.Next(image.Width);
                int y1 = random.Next(image.Height);
                int y2 = random.Next(image.Height);

                g.DrawLine(new Pen(Color.Silver), x1, y1, x2, y2);
            }
            Font font = new System.Drawing.Font("Arial", 12, (FontStyle.Bold | FontStyle.Italic));
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height),
             Color.FromArgb(49, 92, 84), Color.FromArgb(3, 109, 60), 1.2f, true);
            // The text goes over the noise lines, and the noise pixels drawn next land on top of
            // the text.
            g.DrawString(checkCode, font, brush, 2, 2);

            //画图片的前景噪音点
            for (int i = 0; i < 50; i++)
            {
                int x = random.Next(image.Width);
                int y = random.Next(image.Height);

                // Color.FromArgb(int) reads the int as packed ARGB, so the alpha of each noise
                // pixel is random too.
                image.SetPixel(x, y, Color.FromArgb(random.Next()));
            }

            //画图片的边框线
            g.DrawRectangle(new Pen(Color.FromArgb(238, 244, 242)), 0, 0, image.Width - 1, image.Height - 1);

            //保存图片数据
            MemoryStream stream = new MemoryStream();
            // Encoded to memory as GIF, then written after clearing buffered page output, so the
            // response body is the image alone.
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
            //输出图片Gif
            Response.ClearContent();
            Response.ContentType = "image/Gif";
            Response.BinaryWrite(stream.ToArray());
        }
        finally
        {
            // The Graphics object is disposed before the bitmap it draws on, and both are released
            // even if drawing throws.
            g.Dispose();
            image.Dispose();
        }
    }
}
