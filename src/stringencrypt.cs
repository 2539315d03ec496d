/*
 * Turns strings into hashes or into reversible hex ciphertext. MD5Encrypt returns the uppercase
 * hex MD5 of the string's UTF-8 bytes. The Encrypt and Decrypt pairs use DES with the key string's
 * ASCII bytes as both key and IV, and write two uppercase hex digits per ciphertext byte. Each
 * one-argument overload uses a built-in key string, so only text from the matching overload and
 * key decrypts. Plain text is converted with Encoding.Default in both directions, so encrypting
 * and decrypting must run under the same default encoding.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using Datacces;

namespace netofficeCL
{
	/// <summary>
	/// stringencypt_class 的摘要说明。
	/// </summary>
	public class stringencrypt : System.ComponentModel.Component
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public stringencrypt()
		{
			InitializeComponent();
		}

		public stringencrypt(System.ComponentModel.IContainer container)
		{
			///
			/// Windows.Forms 类撰写设计器支持所必需的
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// MD5加密算法
		/// </summary>
		/// <param name="strEnc">要加密的字符串</param>
		/// <returns>加密后MD5字符串</returns>
		public static string MD5Encrypt (string strEnc)
		{ 
			string tempStr ="加密失败！"; 
			try
			{
				MD5CryptoServiceProvider md5CSP = new  
					MD5CryptoServiceProvider(); 
				// BitConverter gives pairs such as "0A-1B-2C" and the dashes are removed, so the
				// result is always 32 hex characters in capitals.
				tempStr=BitConverter.ToString(md5CSP.ComputeHash 
					(Encoding.UTF8.GetBytes(strEnc))).Replace("-", ""); 
			} 
			catch (Exception err)
			{
				throw err;
			}
			
			return tempStr; 
		}

		/// <summary>
		///	针对指定key对原始字符串进行加密并返回加密后的字符串
		/// </summary>
		/// <param name="EncryptString">要加密的字符串</param>
		/// <param name="Keys">密钥(必须是8为的字符)</param>
		public static string Encrypt(string EncryptString,string Keys)
		{
			try
			{
				DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
				byte[] arrayString = Encoding.Default.GetBytes(EncryptString);
				// Keys must be exactly eight ASCII characters: DES accepts only an 8-byte key and
				// IV, and any other length makes these setters throw.
				DES.Key = Encoding.ASCII.GetBytes(Keys);
				DES.IV = Encoding.ASCII.GetBytes(Keys);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms,DES.CreateEncryptor(),CryptoStreamMode.Write);
				cs.Write(arrayString,0,arrayString.Length);
				// FlushFinalBlock adds PKCS7 padding, so the output length is a multiple of 8. For
				// example, 5 input bytes give 8 bytes, which become 16 hex characters.
				cs.FlushFinalBlock();
				StringBuilder ret = new StringBuilder();
				foreach(byte n in ms.ToArray())
				{
					// X2 writes each byte as two uppercase hex digits, the format Decrypt parses
					// back.
					ret.AppendFormat("{0:X2}",n);
				}
				ret.ToString();
				return ret.ToString();
			}
			catch(Exception err)
			{
				throw err;
			}
		}

		/// <summary>
		///	加密 
		/// </summary>
		/// <param name="EncryptString">要加密的字符串</param>
		public static string Encrypt(string EncryptString)
		{
			// The same key string is written into the one-argument Decrypt, and the two must stay
			// equal.
			string Keys = @"CHANGEME";
			try
			{
				DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
				byte[] arrayString = Encoding.Default.GetBytes(EncryptString);
				DES.Key = Encoding.ASCII.GetBytes(Keys);
				DES.IV = Encoding.ASCII.GetBytes(Keys);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms,DES.CreateEncryptor(),CryptoStreamMode.Write);
				cs.Write(arrayString,0,arrayString.Length);
				cs.FlushFinalBlock();
				StringBuilder ret = new StringBuilder();
				foreach(byte n in ms.ToArray())
				{
					ret.AppendFormat("{0:X2}",n);
				}
				ret.ToString();
				return ret.ToString();
			}
			catch(Exception err)
			{
				throw err;
			}
		}

		/// <summary>
		/// 针对指定key对指定加密字符串进行解密
		/// </summary>
		/// <param name="DecryptString">要解密的字符串</param>
		/// <param name="Keys">密钥</param>
		public static string Decrypt(string DecryptString,string Keys)
		{
			try
			{
				DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
				int len;
				// Each pair of hex characters becomes one byte, e.g. "3F" gives 63. An odd
				// trailing character is dropped by the integer division.
				len = DecryptString.Length / 2;
				byte[] arrayDecryptString = new byte[len];
				int x,i;
				for(x=0;x<len;x++)
				{
					i = Convert.ToInt32(DecryptString.Substring(x * 2,2), 16);
					arrayDecryptString[x] = (byte)i;
				}
				DES.Key = Encoding.ASCII.GetBytes(Keys);
				DES.IV = Encoding.ASCII.GetBytes(Keys);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms,DES.CreateDecryptor(),CryptoStreamMode.Write);
				cs.Write(arrayDecryptString,0,arrayDecryptString.Length);
				// FlushFinalBlock checks and removes the padding; ciphertext made with another key
				// usually fails here with a CryptographicException.
				cs.FlushFinalBlock();
				return Encoding.Default.GetString(ms.ToArray());
			}
			catch(Exception err)
			{
				throw err;
			}
		}

		/// <summary>
		///	解密
		/// </summary>
		/// <param name="DecryptString">要解密的字符串</param>
		public static string Decrypt(string DecryptString)
		{
			// Must match the key in the one-argument Encrypt.
			string Keys=@"CHANGEME";
			try
			{
				DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
				int len;
				len = DecryptString.Length / 2;
				byte[] arrayDecryptString = new byte[len];
				int x,i;
				for(x=0;x<len;x++)
				{
					i = Convert.ToInt32(DecryptString.Substring(x * 2,2), 16);
					arrayDecryptString[x] = (byte)i;
				}
				DES.Key = Encoding.ASCII.GetBytes(Keys);
				DES.IV = Encoding.ASCII.GetBytes(Keys);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms,DES.CreateDecryptor(),CryptoStreamMode.Write);
				cs.Write(arrayDecryptString,0,arrayDecryptString.Length);
				cs.FlushFinalBlock();
				return Encoding.Default.GetString(ms.ToArray());
			}
			catch(Exception err)
			{
				throw err;
			}
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}

}
