using System;
using System.IO;
using System.Xml;

namespace Datacces
{
	/// <summary>
	/// connstr 读取连接字符串。
	/// 连接字符串存放在程序集旁的 connstr.xml 中，每个 key 一项。
	/// </summary>
	public class connstr
	{
		/// <summary>
		/// 取得 key 对应的连接字符串，没有此 key 时返回 null
		/// </summary>
		/// <param name="key">数据库代号，如 product、hj、maindb</param>
		public static string xml2connstr(string key)
		{
			// CodeBase 是程序集原来的位置，ASP.NET 影子复制后也指向 bin 目录
			string dir = Path.GetDirectoryName(new Uri(typeof(connstr).Assembly.CodeBase).LocalPath);
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(dir, "connstr.xml"));
			foreach (XmlElement add in doc.DocumentElement.GetElementsByTagName("add"))
			{
				if (add.GetAttribute("key") == key)
					return add.GetAttribute("value");
			}
			return null;
		}
	}
}
