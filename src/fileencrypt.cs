/*
 * Encrypts and decrypts files with two schemes. The RC2 methods take a 16-byte key and an 8-byte
 * IV from the start of a separate key file and write raw ciphertext. They can decrypt either to a
 * file or straight into a DataSet read as XML. The DES methods take the first eight characters of
 * a key string, encoded as UTF-8, use one fixed IV shared by all three, and store the ciphertext
 * as Base64 text. That makes DesEncryptFile's output exactly what DesDecrypt and DesDecryptFile
 * expect, and a file can be read back only with the matching scheme and key.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.IO;
using System.Security.Cryptography; 

namespace netofficeCL
{
	/// <summary>
	/// fileencrypt_class 的摘要说明。
	/// </summary>
	public class fileencrypt : System.ComponentModel.Component
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public fileencrypt()
		{
			InitializeComponent();
		}

		public fileencrypt(System.ComponentModel.IContainer container)
		{
			///
			/// Windows.Forms 类撰写设计器支持所必需的
			///
			container.Add(this);
			InitializeComponent();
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

		/// <summary>
		/// 文件加密
		/// </summary>
		/// <param name="picpath">加密后文件的密钥</param>
		/// <param name="inpath">被加密的文件</param>
		/// <param name="outpath">加密后的输出文件</param>
		public static void imageEncrypt(string picpath,string inpath,string outpath)
		{
			try
			{
				using FileStream picfile = new FileStream(picpath, FileMode.Open, FileAccess.Read); 
				using FileStream sourceFilefs = new FileStream(inpath, FileMode.Open, FileAccess.Read);
				//用密钥文件生成密钥和初始化向量
				byte[] key    = new byte[16]; 
				byte[] iv     = new byte[8]; 
				// The key file is read from its start: bytes 0–15 become the RC2 key and bytes
				// 16–23 the IV. Every RC2 method repeats these two reads, so the key file must
				// stay unchanged between encrypting and decrypting.
				picfile.Read(key, 0, 16);
				picfile.Read(iv, 0, 8); 
                
				using FileStream destinationFilefs = new FileStream(outpath, FileMode.Create, FileAccess.Write);
				// The 16-byte key passed below gives a 128-bit RC2 key; RC2 works in 8-byte
				// blocks, which matches the IV length.
				RC2CryptoServiceProvider RC2 = new RC2CryptoServiceProvider();

				BinaryReader Readerfile = new BinaryReader(sourceFilefs); 
				CryptoStream Encyfilestream = new CryptoStream(destinationFilefs, RC2.CreateEncryptor(key, iv), CryptoStreamMode.Write); 
				// The whole source is read into one array in a single call, so memory use grows
				// with the file size.
				Encyfilestream.Write(Readerfile.ReadBytes((int)sourceFilefs.Length), 0, (int)sourceFilefs.Length); 
				// FlushFinalBlock writes the padded last block. With the default PKCS7 padding, a
				// 20-byte file becomes 24 bytes of ciphertext and a 16-byte file also becomes 24,
				// because 1 to 8 bytes are always added.
				Encyfilestream.FlushFinalBlock();
				Encyfilestream.Flush(); 
				Encyfilestream.Close();

				picfile.Close(); 
				sourceFilefs.Close();
				destinationFilefs.Close();
			}
			catch (Exception err) 
			{ 
				throw err; 
			} 
		}

		/// <summary>
		/// 文件解密
		/// </summary>
		/// <param name="picpath">加密时用的密钥文件</param>
		/// <param name="sourcefilepath">待解密的文件</param>
		/// <param name="destinationfilepath">解密后的文件</param>
		public static void imageDecrypt(string picpath,string sourcefilepath,string destinationfilepath)
		{
			try 
			{
				using FileStream picfile = new FileStream(picpath, FileMode.Open, FileAccess.Read); 
				using FileStream sourceFilefs = new FileStream(sourcefilepath, FileMode.Open, FileAccess.Read);
				//用密钥文件生成密钥和初始化向量
				byte[] key    = new byte[16]; 
				byte[] iv     = new byte[8]; 
				picfile.Read(key, 0, 16);
				picfile.Read(iv, 0, 8); 
                
				using FileStream destinationFilefs = new FileStream(destinationfilepath, FileMode.OpenOrCreate, FileAccess.Write);
				// OpenOrCreate keeps an existing file, so its length is cut to zero first.
				// Otherwise bytes from a longer earlier file would remain after the plaintext.
				destinationFilefs.SetLength(0); 
				byte[] byteArray    = new byte[100]; 
				long startPos       = 0; 
				long sourceBytes    = sourceFilefs.Length;

				RC2CryptoServiceProvider RC2 = new RC2CryptoServiceProvider();
				CryptoStream Decyfilestream = new CryptoStream(destinationFilefs, RC2.CreateDecryptor(key, iv), CryptoStreamMode.Write); 
				int nRead; 
				// Reads in 100-byte chunks, and startPos counts the bytes consumed up to the
				// source length. For example, a 250-byte file takes reads of 100, 100 and 50.
				while (startPos < sourceBytes) 
				{ 
					nRead = sourceFilefs.Read(byteArray, 0, 100); 
					Decyfilestream.Write(byteArray, 0, nRead); 
					startPos += nRead;
				} 
				// Closing the decrypting stream processes the final block, strips the padding and
				// writes the last plaintext bytes. It also closes destinationFilefs, so the later
				// Close on it finds it already closed.
				Decyfilestream.Close();

				picfile.Close();
				destinationFilefs.Close(); 
				sourceFilefs.Close();
			} 
				catch (Exception err) 
			{ 
				throw err; 
			} 
		}

		/// <summary>
		/// 文件解密并返回一个DataSet的对象
		/// </summary>
		/// <param name="picpath">加密文件的密钥</param>
		/// <param name="xmlpath">加密文件</param>
		/// <returns>System.Data.DataSet 对象</returns>
		public static DataSet imageDecrypt(string picpath,string xmlpath)
		{
			DataSet dataSet = new DataSet();
			try 
			{  
				using FileStream picfile = new FileStream(picpath, FileMode.Open, FileAccess.Read); 
				//用Open文件模式从文件中读
				using FileStream sourceFilefs = File.Open(xmlpath, FileMode.Open, FileAccess.Read); 
				//用密钥文件生成密钥和初始化向量
				byte[] key    = new byte[16]; 
				byte[] iv     = new byte[8]; 
				picfile.Read(key, 0, 16);
				picfile.Read(iv, 0, 8); 

				RC2CryptoServiceProvider RC2 = new RC2CryptoServiceProvider();
				// Here the CryptoStream wraps the encrypted file for reading. Decryption happens
				// as ReadXml pulls bytes, and no plaintext is written to disk.
				CryptoStream Decyfilestream = new CryptoStream(sourceFilefs, RC2.CreateDecryptor(key, iv), CryptoStreamMode.Read); 

				StreamReader rs=new StreamReader(Decyfilestream);
				// The decrypted text must be XML that DataSet.ReadXml accepts; the StreamReader
				// detects its encoding, defaulting to UTF-8.
				dataSet.ReadXml(rs); 
				rs.Close();

				sourceFilefs.Close();
				picfile.Close();
				Decyfilestream.Close();
			} 
			catch (Exception err) 
			{ 
				throw err; 
			} 

			return dataSet;
		}

		/// <summary>
		/// 对文件采用DES加密
		/// </summary>
		/// <param name="m_InFilePath">要加密的文件</param>
		/// <param name="m_OutFilePath">加密后的输出文件</param>
		/// <param name="strEncrKey">用于加密的密钥</param>
		public static void DesEncryptFile(string m_InFilePath,string m_OutFilePath,string strEncrKey)
		{

			Byte[] key = null;
			// The same eight IV bytes appear in DesDecrypt and DesDecryptFile. All three must keep
			// them identical, or the first block decrypts wrongly.
			Byte[] DES_IV = new Byte[8]{0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF};
			try
			{
				// Substring(0,8) throws for a key shorter than eight characters and ignores any
				// characters past the eighth. DES needs exactly 8 key bytes, so these characters
				// must each encode to one UTF-8 byte.
				key = System.Text.Encoding.UTF8.GetBytes(strEncrKey.Substring(0,8));

				DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
				
				Byte[] PasswordByteA = File.ReadAllBytes(m_InFilePath);
				MemoryStream ms = new MemoryStream();
				//使用流将内存中的数据写入内存
				CryptoStream cs = new CryptoStream(ms, cryptoProvider.CreateEncryptor(key, DES_IV), CryptoStreamMode.Write);
				cs.Write(PasswordByteA, 0, PasswordByteA.Length);
			 
				cs.FlushFinalBlock();
				cs.Close(); //释放流指针
		 
				StreamWriter sw = new StreamWriter(m_OutFilePath, false, System.Text.Encoding.UTF8);
 
				// The ciphertext is stored as Base64 text rather than raw bytes, which is why the
				// decrypt methods read text and call FromBase64String.
				sw.Write(Convert.ToBase64String(ms.ToArray()));
				sw.Close();


			}
			catch (Exception err) 
			{ 
				throw err; 
			} 
		}

		/// <summary>
		/// 文件解密并返回一个DataSet的对象
		/// </summary>
		/// <param name="m_InFilePath">要解密的文件路径</param>
		/// <param name="sDecrKey">解密密钥，如果用户没有此密钥将不能解密</param>
		/// <returns>System.Data.DataSet 对象</returns>
		public static DataSet DesDecrypt(string m_InFilePath,string sDecrKey)
		{
			DataSet dataSet = new DataSet();
		//解密时将加密字符串转换成内存数据

			Byte[] key = null;
			Byte[] DES_IV = new Byte[8]{0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF};
			try
			{
				key = System.Text.Encoding.UTF8.GetBytes(sDecrKey.Substring(0,8));

				using StreamReader sr = new StreamReader(m_InFilePath, System.Text.Encoding.Default);
				string StrFile = sr.ReadToEnd();  

				//解密算法
				DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
				byte[] PasswordByteB = Convert.FromBase64String(StrFile);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, cryptoProvider.CreateDecryptor(key, DES_IV), CryptoStreamMode.Write);
				cs.Write(PasswordByteB, 0, PasswordByteB.Length);  
				// FlushFinalBlock removes the padding. ms.Position is then reset to 0 because
				// writing left it at the end, and ReadXml would otherwise find nothing to read.
				cs.FlushFinalBlock();
				ms.Position = 0;
				StreamReader rs= new StreamReader(ms, System.Text.Encoding.UTF8);
				dataSet.ReadXml(rs);

				sr.Close();
				cs.Close(); //释放流指针
				rs.Close();
				ms.Close();
			}
			catch(Exception err) 
			{ 
				throw err; 
			} 

			return dataSet;
		}

		/// <summary>
		/// 文件解密
		/// </summary>
		/// <param name="m_InFilePath">要解密的文件</param>
		/// <param name="m_OutFilePath">解密后的输出文件</param>
		/// <param name="sDecrKey">解密密钥，如果用户没有密钥将不能解密</param>
		public static void DesDecryptFile(string m_InFilePath,string m_OutFilePath,string sDecrKey)
		{

			Byte[] key = null;
			Byte[] DES_IV = new Byte[8]{0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF};
			try
			{
				key = System.Text.Encoding.UTF8.GetBytes(sDecrKey.Substring(0,8));

				using StreamReader sr = new StreamReader(m_InFilePath,System.Text.Encoding.Default);
				string StrFile = sr.ReadToEnd();  

				//解密算法
				DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
				byte[] PasswordByteB = Convert.FromBase64String(StrFile);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, cryptoProvider.CreateDecryptor(key, DES_IV), CryptoStreamMode.Write);
				cs.Write(PasswordByteB, 0, PasswordByteB.Length);			
			
				cs.FlushFinalBlock();
				sr.Close();
				cs.Close(); //释放流指针

				// ms.ToArray still works after cs.Close has closed ms, since MemoryStream allows
				// ToArray on a closed stream.
				File.WriteAllBytes(m_OutFilePath, ms.ToArray());
	
			}
			catch(Exception err) 
			{ 
				throw err; 
			} 
		}

	}
}
