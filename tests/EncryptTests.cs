/*
 * Tests the encryption helpers through round trips: whatever Encrypt, strEncrypt, imageEncrypt or
 * DesEncryptFile produce must come back unchanged through the matching decrypt call, and a wrong
 * key must raise a CryptographicException. The Chinese characters in Text check that non-ASCII
 * text survives every round trip.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using Xunit;

namespace netofficeCL.Tests
{
	// the jobs that need no database
	public class EncryptTests
	{
		const string Text = "a b&c=中文 測試";

		[Fact]
		public void StringEncrypt()
		{
			// This is the well-known MD5 digest of "abc", which fixes the output as uppercase hex
			// with no separators.
			Assert.Equal("900150983CD24FB0D6963F7D28E17F72", stringencrypt.MD5Encrypt("abc"));
			Assert.NotEqual(stringencrypt.MD5Encrypt("王"), stringencrypt.MD5Encrypt("李"));
			Assert.Throws<ArgumentNullException>(() => stringencrypt.MD5Encrypt(null));
			string sealedText = stringencrypt.Encrypt(Text, "k3y-8chr");
			Assert.Matches("^[0-9A-F]+$", sealedText);
			Assert.Equal(Text, stringencrypt.Decrypt(sealedText, "k3y-8chr"));
			// A different key of the same length must fail to decrypt rather than return text.
			Assert.ThrowsAny<CryptographicException>(() => stringencrypt.Decrypt(sealedText, "other-ky"));
			// The one-argument overloads must round-trip on their own, and their ciphertext must
			// differ from the one made with k3y-8chr.
			Assert.Equal(Text, stringencrypt.Decrypt(stringencrypt.Encrypt(Text)));
			Assert.NotEqual(stringencrypt.Encrypt(Text), sealedText);
			// DES takes a key of eight characters only
			Assert.ThrowsAny<ArgumentException>(() => stringencrypt.Encrypt(Text, "short"));
		}

		[Fact]
		public void UrlEncrypt()
		{
			// Decryption works with only the first eight characters of the longer key. A key
			// shorter than eight fails with ArgumentOutOfRangeException further down.
			string sealedText = urlencrypt.strEncrypt(Text, "12345678-and-more");
			Assert.Equal(Text, urlencrypt.strDecrypt(sealedText, "12345678"));
			string url = urlencrypt.UrlEncode(Text);
			// Every character, spaces and letters included, comes out percent-encoded in uppercase
			// hex.
			Assert.Matches("^(%[0-9A-F]{2})+$", url);
			Assert.Equal(Text, urlencrypt.UrlDecode(url));
			Assert.Throws<ArgumentOutOfRangeException>(() => urlencrypt.strEncrypt(Text, "1234"));
		}

		[Fact]
		public void FileEncrypt()
		{
			string dir = Path.Combine(Path.GetTempPath(), "netofficeCL-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string key = Path.Combine(dir, "key.png"), xml = Path.Combine(dir, "data.xml");
			File.WriteAllBytes(key, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 });
			DataSet ds = new DataSet("data");
			ds.Tables.Add("emp").Columns.Add("emp_name");
			ds.Tables[0].Rows.Add("王小明");
			ds.WriteXml(xml);

			fileencrypt.imageEncrypt(key, xml, xml + ".rc2");
			Assert.NotEqual(File.ReadAllBytes(xml), File.ReadAllBytes(xml + ".rc2"));
			fileencrypt.imageDecrypt(key, xml + ".rc2", xml + ".back");
			Assert.Equal(File.ReadAllBytes(xml), File.ReadAllBytes(xml + ".back"));
			// The one-path imageDecrypt reads the decrypted XML back into a DataSet, so the
			// Chinese name must survive the file round trip.
			Assert.Equal("王小明", fileencrypt.imageDecrypt(key, xml + ".rc2").Tables["emp"].Rows[0]["emp_name"]);
			// The key file must exist; a missing one raises FileNotFoundException before any
			// output is written.
			Assert.Throws<FileNotFoundException>(() => fileencrypt.imageEncrypt(Path.Combine(dir, "none.png"), xml, xml + ".x"));

			// The file is encrypted with a long key and decrypted with its first eight characters,
			// so only those eight count here too.
			fileencrypt.DesEncryptFile(xml, xml + ".des", "des-key-of-any-length");
			fileencrypt.DesDecryptFile(xml + ".des", xml + ".txt", "des-key-");
			Assert.Equal(File.ReadAllBytes(xml), File.ReadAllBytes(xml + ".txt"));
			fileencrypt.DesEncryptFile(key, key + ".des", "des-key-");
			fileencrypt.DesDecryptFile(key + ".des", key + ".back", "des-key-");
			Assert.Equal(File.ReadAllBytes(key), File.ReadAllBytes(key + ".back"));
			Assert.Equal("王小明", fileencrypt.DesDecrypt(xml + ".des", "des-key-").Tables["emp"].Rows[0]["emp_name"]);
			Assert.ThrowsAny<CryptographicException>(() => fileencrypt.DesDecrypt(xml + ".des", "wrongkey"));
			// Using the XML file itself as the key must fail in both the file overload and the
			// DataSet overload of imageDecrypt.
			Assert.ThrowsAny<CryptographicException>(() => fileencrypt.imageDecrypt(xml, xml + ".rc2", xml + ".bad"));
			Assert.ThrowsAny<CryptographicException>(() => fileencrypt.imageDecrypt(xml, xml + ".rc2"));
			// a failed decryption leaves no file open
			foreach (string f in new[] { xml, xml + ".rc2", xml + ".bad", xml + ".des" })
				File.Open(f, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
			Directory.Delete(dir, true);
		}

		[Fact]
		public void NavigationBar()
		{
			// On the first page, the first and previous links are bare <a> tags. Next and last
			// post back through PageNavigation with their page numbers: 2 and 5 here.
			pagination p = new pagination();
			string first = p.CreateNavBarforPage("1", 1, 5);
			Assert.Contains("<a>首页</a>", first);
			Assert.Contains("<a>上一页</a>", first);
			Assert.Contains("__doPostBack('PageNavigation','2')\">下一页", first);
			Assert.Contains("__doPostBack('PageNavigation','5')\">尾页", first);
			Assert.Contains("〖第1页〗【共5页】", first);
			Assert.Contains("id=\"TextBox1\"", first);
			string middle = p.CreateNavBarforPage("2", 3, 5);
			Assert.Contains("__doPostBack('PageNavigation','1')\">首页", middle);
			Assert.Contains("__doPostBack('PageNavigation','2')\">上一页", middle);
			Assert.Contains("__doPostBack('PageNavigation','4')\">下一页", middle);
			Assert.Contains("〖第3页〗【共5页】", middle);
			// On the last page this is reversed: next and last lose their postbacks, and previous
			// posts back page 4.
			string last = p.CreateNavBarforPage("3", 5, 5);
			Assert.Contains("__doPostBack('PageNavigation','4')\">上一页", last);
			Assert.Contains("<a>下一页</a>", last);
			Assert.Contains("<a>尾页</a>", last);
		}
	}
}
