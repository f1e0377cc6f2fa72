/*
 * Static helpers shared by the pages: random codes from a 36-character alphabet (the list pages
 * use GetMixPwd(10) as the temp parameter in each dialog URL), string truncation, a pair of
 * reversible HTML escaping routines, DES encryption of strings to and from Base64 with a key and
 * IV read from app settings, and a timestamp-plus-random identifier.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Configuration;

namespace MicroERP.Common
{
	public class Function
	{
		/// <summary>
		/// Read once from app settings when the class is first used. DES needs 8-byte key and IV
		/// values, so each setting must be 8 ASCII characters.
		/// </summary>
		private static readonly string KEY_64 = ConfigurationManager.AppSettings["KEY_64"];	//秘钥，在 Web.config 中设置
		private static readonly string IV_64 = ConfigurationManager.AppSettings["IV_64"];	//向量

		/// <summary>
		/// One shared cryptographic generator serves every GetMixPwd call.
		/// </summary>
		private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

		//产生混合密码
		public static string GetMixPwd(int num)
		{
			string source="0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			StringBuilder pwd = new StringBuilder ();
			byte[] buffer = new byte[4];
			for(int i=0;i<num;i++)
			{
				rng.GetBytes(buffer);
				// Each character takes 4 random bytes as a uint modulo 36; a value of 40 gives
				// index 4, which is '4'.
				pwd.Append(source[(int)(BitConverter.ToUInt32(buffer,0) % (uint)source.Length)]);
			}
			return pwd.ToString();
		}

		/// <summary>
		/// 功能：按照指定长度截断字符串。
		/// </summary>
		/// <param name="objString">被截断的字符串</param>
		/// <param name="length">长度</param>
		/// <returns>返回指定长度的字符串</returns>
		public static string CutString(string objString,int length)
		{
			string strReturn = "";
			// An empty input returns "". Otherwise at most length characters are kept, so
			// CutString("abcdef", 3) gives "abc", and a shorter string comes back whole.
			if(objString != "")
			{
				if(objString.Length > length)
				{
					strReturn = objString.Substring(0,length);
				}
				else
				{
					strReturn = objString;
				}
			}
			return strReturn;
		}

		/// <summary>
		/// 功能：字符串转换成HTML
		/// </summary>
		/// <param name="str">要转换的字符串str</param>
		/// <returns>转换后的字符串</returns>
		public static string StringToHTML(string str)
		{
			// The ampersand is replaced first so the entities added below are not escaped again.
			// Single quotes are doubled rather than turned into an entity.
			str = str.Replace("&","&amp;");		//&amp;替换
			str = str.Replace("'","''");			//单引号替换
			str = str.Replace("\"","&quot;");	//双引号替换
			str = str.Replace(" ","&nbsp;");		//空格替换
			str = str.Replace("<","&lt;");		//小于替换
			str = str.Replace(">","&gt;");		//大于替换
			str = str.Replace("\n","<br>");		//回车符替换
			return str;
		}

		/// <summary>
		/// 功能：将Html字符串转换成显示的字符串
		/// </summary>
		/// <param name="str">要转换的字符串</param>
		/// <returns></returns>
		public static string HTMLToString(string str)
		{
			// These run in the reverse order of StringToHTML, with &amp; last, so "&amp;lt;" comes
			// back as "&lt;" and not "<".
			str = str.Replace("<br>","\n");		//回车符替换
			str = str.Replace("&gt;",">");		//大于替换
			str = str.Replace("&lt;","<");		//小于替换
			str = str.Replace("&nbsp;"," ");		//空格替换
			str = str.Replace("&quot;","\"");	//双引号替换
			str = str.Replace("''","'");			//单引号替换
			str = str.Replace("&amp;","&");		//&amp;替换
			return str;
		}

		/// <summary>
		/// 功能：加密字符串
		/// </summary>
		/// <param name="data">要加密的字符串</param>
		/// <returns>加密后的字符串</returns>
		public static string Encode(string data)
		{
			// The ASCII bytes of the settings become the DES key and IV. The text is written
			// through a StreamWriter, which uses UTF-8.
			byte[] byKey = System.Text.Encoding.ASCII.GetBytes(KEY_64);
			byte[] byIV = System.Text.Encoding.ASCII.GetBytes(IV_64);

			DESCryptoServiceProvider cryptoProvider=new DESCryptoServiceProvider();
			MemoryStream ms = new MemoryStream();
			CryptoStream cst = new CryptoStream(ms,cryptoProvider.CreateEncryptor(byKey,byIV), CryptoStreamMode.Write);
 
			StreamWriter sw = new StreamWriter(cst);
			sw.Write(data);
			sw.Flush();
			cst.FlushFinalBlock();
			sw.Flush();
			// The writer is flushed before FlushFinalBlock so all text reaches the cipher before
			// padding. GetBuffer can be longer than the data, so only ms.Length bytes are encoded.
			return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
		}

		/// <summary>
		/// 功能：解密字符串
		/// </summary>
		/// <param name="data">要解密的字符串</param>
		/// <returns>解密后的字符串</returns>
		public static string Decode(string data)
		{
			byte[] byKey = System.Text.Encoding.ASCII.GetBytes(KEY_64);
			byte[] byIV = System.Text.Encoding.ASCII.GetBytes(IV_64);

			byte[] byEnc;
			try
			{
				// Only the Base64 step is caught, and null is returned for it; a failure during
				// decryption is not caught here.
				byEnc = Convert.FromBase64String(data);
			}
			catch
			{
				return null;
			}

			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			MemoryStream ms = new MemoryStream(byEnc);
			CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);
			StreamReader sr = new StreamReader(cst);
			// Reads the decrypted bytes back as text with the StreamReader's default UTF-8
			// decoding, the reverse of Encode.
			return sr.ReadToEnd();
		}


		/// <summary>
		/// 获取随机数
		/// </summary>
		/// <param name="minValue">最小值</param>
		/// <param name="maxValue">最大值</param>
		/// <returns>返回一个随机数</returns>
		public static int getRandom(int minValue,int maxValue)
		{
			// A new generator is seeded from the clock on each call, and Next excludes maxValue,
			// so getRandom(100, 999) yields 100 to 998.
			Random Ran=new Random((int)System.DateTime.Now.Ticks);
			return Ran.Next(minValue,maxValue);
		}

		/// <summary>
		/// 生成GUID数，根据系统时间加上三位的随机数。
		/// </summary>
		/// <returns>一个GUID字符串</returns>
		public static string CreateGUID()
		{
			// The date and time parts are appended without zero padding, so month 3 adds "3" and
			// month 11 adds "11", and the length varies; a three-digit random number follows.
			return System.DateTime.Now.Year.ToString()
				+ System.DateTime.Now.Month.ToString()
				+ System.DateTime.Now.Day.ToString()
				+ System.DateTime.Now.Hour.ToString()
				+ System.DateTime.Now.Minute.ToString()
				+ System.DateTime.Now.Second.ToString()
				+ getRandom(100,999).ToString();
		}
  
	}
}
