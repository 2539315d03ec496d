/*
 * Encrypts strings with DES and wraps the result for use in URLs. strEncrypt and strDecrypt share
 * a fixed IV and use the first eight characters of the given key, turning UTF-8 text into Base64
 * and back. UrlEncode encrypts with a built-in key and writes every Base64 character as a percent
 * escape. UrlDecode undoes the escapes and decrypts with the same key, so both methods must keep
 * the same key literal.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using System.IO;

namespace netofficeCL
{
	/// <summary>
	/// urlencrypt 的摘要说明。
	/// </summary>
	public class urlencrypt : System.ComponentModel.Component
  {

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }				
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    private System.ComponentModel.IContainer components = null;
    public urlencrypt()
    {
      // 该调用是 Component 设计器所必需的。
      InitializeComponent();
    }

    public urlencrypt(System.ComponentModel.IContainer container)
    {
      container.Add(this);
      InitializeComponent();
    }


    #region 字符串加密解密
    /// <summary>
    /// 字符串加密
    /// </summary>
    /// <param name="strEnc">需要加密的字符串</param>
    /// <param name="encryptKey">密钥</param>
    /// <returns></returns>
    public static string strEncrypt(string strEnc, string encryptKey)
    {
      byte[] key = null;
      byte[] IV = {0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef};
      try
      {
        //采用ＤＥＳ加密算法
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();				
        byte[] inputByteArray = Encoding.UTF8.GetBytes(strEnc);
        // DES needs exactly eight key bytes. A key under eight characters makes Substring throw,
        // and non-ASCII characters among the first eight produce extra UTF-8 bytes that
        // CreateEncryptor rejects. Either exception reaches the caller.
        key = Encoding.UTF8.GetBytes(encryptKey.Substring(0,8));
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, 
          des.CreateEncryptor(key, IV),CryptoStreamMode.Write);

        cs.Write(inputByteArray,0,inputByteArray.Length);
        // FlushFinalBlock writes the padded last block, which ms.ToArray would otherwise miss.
        cs.FlushFinalBlock();
        cs.Close();				
        return Convert.ToBase64String(ms.ToArray());
      }
      catch(Exception ex)
      {
        throw (ex);
      }
    } 

    /// <summary>
    /// 字符串解密
    /// </summary>
    /// <param name="strDec">需要解密的字符串</param>
    /// <param name="decryptKey">密钥</param>
    /// <returns></returns>
    public static string strDecrypt(string strDec, string decryptKey)
    {
      byte[] key = null;
      byte[] IV = {0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef};
      try
      {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] inputByteArray = Convert.FromBase64String(strDec);
        // Decryption needs the same eight characters and IV that encrypted the text. A mismatch
        // typically fails on padding in FlushFinalBlock, and that exception reaches the caller.
        key = Encoding.UTF8.GetBytes(decryptKey.Substring(0,8));
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, 
          des.CreateDecryptor(key, IV),CryptoStreamMode.Write);

        cs.Write(inputByteArray,0,inputByteArray.Length);
        cs.FlushFinalBlock();
        cs.Close();
        return Encoding.UTF8.GetString(ms.ToArray());
      }
      catch(Exception ex)
      {
        throw (ex);
      }
    }
    #endregion

    #region Url加密解密
    public static string UrlEncode(string urlEnc)
    {
      string needEncrypt = strEncrypt(urlEnc ,"URL_KEY_PLACEHOLDER");
      byte[] buffer = Encoding.UTF8.GetBytes(needEncrypt);
      string tempStr = "";
      for(int i=0; i < buffer.Length; i++)
      {
        // Every byte is escaped, not only reserved ones, so Base64's '+', '/' and '=' survive in a
        // query string. For example, 'Ab=' becomes '%41%62%3D'.
        tempStr += "%";
        tempStr += buffer[i].ToString("X2");
      }
      return tempStr;
    }

    public static string UrlDecode(string urlDec)
    {
      Encoding utf8 = Encoding.GetEncoding("UTF-8");
      // HttpUtility.UrlDecode turns the escapes back into the Base64 text before it is decrypted.
      return strDecrypt(System.Web.HttpUtility.UrlDecode(urlDec, utf8), "URL_KEY_PLACEHOLDER");
    }
    #endregion
  }
}
