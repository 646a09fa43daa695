/*
 * Serves a captcha image. Each request makes a new four-character code, stores it in
 * Session["ValidateCodeCheck"] and writes it to the response as a GIF. Page_Load must set
 * isHaveLetter from the request before CreateRandomCode runs, because that flag decides whether
 * letters may appear. The code comes from a cryptographic generator, while the noise dots,
 * colours, fonts and tilt use System.Random.
 */
namespace _garvitia.CMSResource.owncontrol
{
    #region using
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    //验证码
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Security.Cryptography;
    #endregion

    public partial class ValidateCodeFrame : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            #region 验证是否含有字母
            //如果isHaveLetter是true的话，会出现某个字母是大写
            if (Request["isHaveLetter"] != null && Request["isHaveLetter"] != "")
            {
                // Matching is case-insensitive, so "True" or "TRUE" also enable letters; any other
                // non-empty value keeps the code digits only.
                if (Request["isHaveLetter"].ToString().ToLower() == "true")
                {
                    this.isHaveLetter = true;
                }
            }
            #endregion
            string randomcode = CreateRandomCode(4);
            // The code is stored before the image is drawn and is overwritten on every request, so
            // the session holds only the newest image's code.
            Session["ValidateCodeCheck"] = randomcode;
            CreateImage(randomcode);
        }

        #region 验证码
        private bool isHaveLetter = false;
        private string CreateRandomCode(int length)
        {
            string CodeSerial = string.Empty;;
            RandomNumberGenerator tRandom = RandomNumberGenerator.Create();
            byte[] tBytes = new byte[4];
            for (int i = 0; i < length; i++)
            {
                tRandom.GetBytes(tBytes);
                // Masking off the sign bit keeps tNext non-negative, so each modulo below lies in
                // 0..n-1 and the casts give '0'-'9' or 'A'-'Z'.
                int tNext = BitConverter.ToInt32(tBytes, 0) & int.MaxValue;
                if (isHaveLetter)
                {
                    // About one character in four becomes a letter. Example: tNext = 52 gives 52 %
                    // 4 = 0 and 52 % 26 = 0, so 'A'; tNext = 7 gives 7 % 4 = 3, so the digit '7'.
                    if (tNext % 4 == 0)
                    {
                        CodeSerial += ((char)('A' + (char)(tNext % 26))).ToString();
                    }
                    else
                    {
                        CodeSerial += ((char)('0' + (char)(tNext % 10))).ToString();
                    }
                }
                else
                {
                    CodeSerial += ((char)('0' + (char)(tNext % 10))).ToString();
                }
            }
            return CodeSerial;
        }
        private void CreateImage(string randomcode)
        {
            int fontSize = 40;
            // The image allows 24 pixels per character, so a four-character code gives a 96 x 29
            // image.
            int width = randomcode.Length * 24, height = 29;
            Bitmap image = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(image);
            //背景设为浅蓝色
            g.Clear(Color.AliceBlue);
            //在随机位置画背景点
            g.DrawRectangle(new Pen(Color.Black, 0), 0, 0, image.Width - 1, image.Height - 1);
            Random random = new Random();
            Pen pen = new Pen(Color.LightGray, 0);
            for (int i = 0; i < 60; i++)
            {
                int x = random.Next(0, image.Width);
                int y = random.Next(0, image.Height);
                g.DrawRectangle(pen, x, y, 1, 1);
            }
            char[] charArray = randomcode.ToCharArray();
            //StringFormat类型的对象format的目的是让文字居中,这样做只将每一个字母都写
            //在同一个图片里面，并不是每个字一张图片。
            StringFormat format = new StringFormat(StringFormatFlags.NoClip);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            //创建颜色数组
            Color[] colors = { Color.Black, Color.Red, Color.DarkBlue, Color.Green, Color.Orange, Color.Brown, Color.DarkCyan, Color.Purple };
            String[] fonts = { "Verdana", "Microsoft Sans Serif", "Comic Sans MS", "Arial", "宋体" };
            for (int i = 0; i < charArray.Length; i++)
            {
                int cindex = random.Next(7);
                // Next's upper bound is exclusive, so findex ranges over 0..4 and covers all five
                // fonts.
                int findex = random.Next(5);
                //字体大小为13，因为写到图片上的时候会被我截掉
                Font f = new System.Drawing.Font(fonts[findex], 13, System.Drawing.FontStyle.Bold);
                Brush b = new System.Drawing.SolidBrush(colors[cindex]);
                Point dot = new Point(16, 16);
                // fontSize serves only as the tilt limit here: each character is rotated by a
                // whole number of degrees from -40 to 39.
                float angle = random.Next(-fontSize, fontSize);
                // Translate, rotate, draw, rotate back, then translate by (2, -16) leaves a net
                // shift of (18, 0) per character. Character i is therefore centred near x = 16 +
                // 18·i, y = 16; for four characters x = 16, 34, 52 and 70.
                g.TranslateTransform(dot.X, dot.Y);
                g.RotateTransform(angle);
                g.DrawString(charArray[i].ToString(), f, b, 1, 1, format);
                g.RotateTransform(-angle);
                g.TranslateTransform(2, -dot.Y);
            }
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
            // Clears any buffered output so the response body holds only the GIF bytes.
            Response.ClearContent();
            Response.ContentType = "image/gif";
            Response.BinaryWrite(ms.ToArray());
            g.Dispose();
            image.Dispose();
        }
        #endregion
    }
}
