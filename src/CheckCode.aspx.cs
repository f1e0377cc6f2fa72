/*
 * Builds the login verification image: a four-character code from GetMixPwd is saved in
 * Session["CheckCode"], then drawn dark blue on a white 64x24 bitmap, and the bitmap is written to
 * the response as GIF bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;

namespace MicroERP
{
	/// <summary>
	/// CheckCode 的摘要说明：登录页的验证码图片，验证码写入 Session "CheckCode"。
	/// </summary>
	public class CheckCode : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			string code=MicroERP.Common.Function.GetMixPwd(4);
			Session["CheckCode"]=code;

			using(Bitmap image=new Bitmap(64,24))
			using(Graphics g=Graphics.FromImage(image))
			using(Font font=new Font(FontFamily.GenericSansSerif,13,FontStyle.Bold))
			using(MemoryStream ms=new MemoryStream())
			{
				g.Clear(Color.White);
				g.DrawString(code,font,Brushes.DarkBlue,3,2);
				image.Save(ms,ImageFormat.Gif);
				// Clears any buffered page output so the body holds only the GIF bytes.
				Response.ClearContent();
				Response.ContentType="image/gif";
				Response.BinaryWrite(ms.ToArray());
			}
		}
	}
}
