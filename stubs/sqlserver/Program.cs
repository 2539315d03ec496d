// SQL Server stand-in for netofficeCL; it is not Microsoft SQL Server. It listens on 127.0.0.1 and
// speaks enough of TDS 7.4 for System.Data.SqlClient: pre-login without encryption, login with any
// user (Initial Catalog picks the catalog), and RPC calls of stored procedures with their input and
// output parameters and result sets. The procedures and sample data are the sql/*.sql files (see
// Catalogs.cs). Start: dotnet run --project stubs/sqlserver [-- port]; the port defaults to 14330,
// the one src/connstr.xml names.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
	const int PacketSize = 4096;
	static Catalogs catalogs;
	// varchar and char values travel in the code page of the collation sent at login (Chinese_PRC_CI_AS)
	static Encoding ansi;
	static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

	static void Main(string[] args)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		ansi = Encoding.GetEncoding(936);
		int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
		catalogs = new Catalogs(Path.Combine(AppContext.BaseDirectory, "sql"));
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("listening on 127.0.0.1:" + port);
		while (true)
		{
			var client = listener.AcceptTcpClient();
			new Thread(() => Serve(client)) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient client)
	{
		string catalog = null;
		using var stream = client.GetStream();
		try
		{
			for (var msg = ReadMessage(stream, out byte type); msg != null; msg = ReadMessage(stream, out type))
			{
				var w = new BinaryWriter(new MemoryStream());
				// SQL Server would also run a plain text query; this stub answers every message it
				// does not handle with error 50000.
				if (type == 0x12) Prelogin(w);
				else if (type == 0x10) catalog = Login(w, msg);
				else if (type == 0x03) Rpc(w, msg, catalog);
				else if (type == 0x06) Done(w, 0xFD, 0x20, 0);
				else { Error(w, 50000, "the stand-in takes only stored procedure calls (RPC)", ""); Done(w, 0xFD, 0x02, 0); }
				Send(stream, ((MemoryStream)w.BaseStream).ToArray());
			}
		}
		catch (IOException) { }
	}

	#region packets
	static byte[] ReadMessage(Stream s, out byte type)
	{
		var msg = new MemoryStream();
		var head = new byte[8];
		type = 0;
		do
		{
			if (!ReadFull(s, head, 8)) return null;
			type = head[0];
			var body = new byte[(head[2] << 8 | head[3]) - 8];
			if (!ReadFull(s, body, body.Length)) return null;
			msg.Write(body);
		} while ((head[1] & 1) == 0);
		return msg.ToArray();
	}

	static bool ReadFull(Stream s, byte[] buf, int n)
	{
		for (int got = 0, r; got < n; got += r)
			if ((r = s.Read(buf, got, n - got)) == 0) return false;
		return true;
	}

	static void Send(Stream s, byte[] data)
	{
		byte id = 1;
		for (int at = 0; at < data.Length || at == 0; at += PacketSize - 8)
		{
			int n = Math.Min(PacketSize - 8, data.Length - at);
			bool last = at + n >= data.Length;
			var head = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 };
			s.Write(head);
			s.Write(data, at, n);
			if (last) break;
		}
	}
	#endregion

	#region login
	static void Prelogin(BinaryWriter w)
	{
		// VERSION, ENCRYPTION (2: not supported, so nothing is encrypted), INSTOPT, MARS
		byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
		byte[] ids = { 0, 1, 2, 4 };
		int offset = ids.Length * 5 + 1;
		for (int i = 0; i < ids.Length; i++)
		{
			w.Write(ids[i]);
			w.Write(new byte[] { (byte)(offset >> 8), (byte)offset, 0, (byte)data[i].Length });
			offset += data[i].Length;
		}
		w.Write((byte)0xFF);
		foreach (var d in data) w.Write(d);
	}

	static string Login(BinaryWriter w, byte[] msg)
	{
		string catalog = Encoding.Unicode.GetString(msg, BitConverter.ToUInt16(msg, 68), BitConverter.ToUInt16(msg, 70) * 2);
		if (!catalogs.Has(catalog))
		{
			Error(w, 4060, "Cannot open database \"" + catalog + "\" requested by the login. The login failed.", "");
			Done(w, 0xFD, 0x02, 0);
			return null;
		}
		EnvChange(w, 1, BVarChar(catalog), BVarChar("master"));
		EnvChange(w, 7, Prefixed(Collation), new byte[] { 0 });
		EnvChange(w, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
		Token(w, 0xAD, t =>
		{
			t.Write((byte)1);
			t.Write(new byte[] { 0x74, 0, 0, 4 });
			t.Write(BVarChar("netofficeCL SQL stand-in"));
			t.Write(new byte[] { 15, 0, 0x07, 0xD0 });
		});
		Done(w, 0xFD, 0, 0);
		return catalog;
	}
	#endregion

	#region rpc
	class Reader(byte[] b)
	{
		public int At;
		public byte U8() => b[At++];
		public ushort U16() { At += 2; return BitConverter.ToUInt16(b, At - 2); }
		public byte[] Bytes(int n) { At += n; return b[(At - n)..At]; }
		public string Text(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
		public byte[] Since(int start) => b[start..At];
		public bool End => At >= b.Length;
	}

	static void Rpc(BinaryWriter w, byte[] msg, string catalog)
	{
		var r = new Reader(msg);
		r.At = BitConverter.ToInt32(msg, 0);
		int nameLength = r.U16();
		string proc = nameLength == 0xFFFF ? "#" + r.U16() : r.Text(nameLength);
		r.U16();
		var sent = new List<Param>();
		try
		{
			while (!r.End)
				sent.Add(ReadParam(r));
			var result = catalogs.Run(catalog, proc, sent);
			foreach (var set in result.Sets)
			{
				// SQL Server sends each column's declared type, but this stub infers the type from
				// the values. A column that is empty or all null therefore comes back as
				// nvarchar(4000), and the type can change with the rows.
				var types = set.Columns.Select((c, i) => ColumnType(set.Rows.Select(row => row[i]))).ToArray();
				Token(w, 0x81, t =>
				{
					t.Write((ushort)set.Columns.Length);
					for (int i = 0; i < types.Length; i++)
					{
						t.Write(0u);
						t.Write((ushort)1);
						t.Write(types[i]);
						t.Write(BVarChar(set.Columns[i]));
					}
				}, false);
				foreach (var row in set.Rows)
				{
					w.Write((byte)0xD1);
					for (int i = 0; i < row.Length; i++) WriteValue(w, types[i], row[i]);
				}
				Done(w, 0xFF, 0x11, set.Rows.Count);
			}
			w.Write((byte)0x79);
			w.Write(0);
			for (int i = 0; i < sent.Count; i++)
			{
				if ((sent[i].Status & 1) == 0) continue;
				w.Write((byte)0xAC);
				w.Write((ushort)i);
				w.Write(BVarChar(sent[i].Name));
				w.Write((byte)1);
				w.Write(0u);
				w.Write((ushort)1);
				w.Write(sent[i].TypeInfo);
				WriteValue(w, sent[i].TypeInfo, result.Vars[sent[i].Name.TrimStart('@')]);
			}
			Done(w, 0xFE, 0, 0);
		}
		catch (SqlError e)
		{
			w.BaseStream.SetLength(0);
			Error(w, e.Number, e.Message, proc);
			Done(w, 0xFD, 0x02, 0);
		}
	}

	static Param ReadParam(Reader r)
	{
		var p = new Param { Name = r.Text(r.U8()), Status = r.U8() };
		int start = r.At;
		byte type = r.U8();
		bool chars = type is 0xE7 or 0xEF or 0xA7 or 0xAF;
		// SQL Server accepts parameters of any of its types, while this stub accepts only the few
		// it decodes below and rejects the rest with error 8009.
		if (!chars && type is not (0x26 or 0x6F or 0x68 or 0x6D))
			throw new SqlError(8009, $"parameter {p.Name}: type 0x{type:X2} is not served by the stand-in");
		r.Bytes(chars ? 7 : 1);
		p.TypeInfo = r.Since(start);
		if (chars)
		{
			int n = r.U16();
			if (n == 0xFFFF) return p;
			bool wide = type is 0xE7 or 0xEF;
			string s = wide ? r.Text(n / 2) : ansi.GetString(r.Bytes(n));
			// as in SQL Server, trailing blanks of a char value do not count
			p.Value = type is 0xEF or 0xAF ? s.TrimEnd(' ') : s;
			return p;
		}
		int len = r.U8();
		if (len == 0) return p;
		var v = r.Bytes(len);
		p.Value = type switch
		{
			0x6F when len == 8 => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddMilliseconds(BitConverter.ToUInt32(v, 4) * 10 / 3.0).ToString("yyyy-MM-dd HH:mm:ss.fff"),
			0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v, 2)).ToString("yyyy-MM-dd HH:mm:ss.fff"),
			0x6D => len == 8 ? BitConverter.ToDouble(v) : BitConverter.ToSingle(v),
			_ => len switch { 1 => v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => BitConverter.ToInt64(v) },
		};
		return p;
	}

	// the column type of a result set: int or bigint for whole numbers, float, else nvarchar(4000)
	static byte[] ColumnType(IEnumerable<object> values)
	{
		var present = values.Where(v => v is not null and not DBNull).ToList();
		if (present.Count > 0 && present.All(v => v is long))
			return new byte[] { 0x26, (byte)(present.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? 4 : 8) };
		if (present.Count > 0 && present.All(v => v is long or double))
			return new byte[] { 0x6D, 8 };
		return new byte[] { 0xE7, 0x40, 0x1F }.Concat(Collation).ToArray();
	}

	// a value in the type that typeInfo declares: the client's own for output parameters
	static void WriteValue(BinaryWriter w, byte[] typeInfo, object v)
	{
		byte type = typeInfo[0];
		bool chars = type is 0xE7 or 0xEF or 0xA7 or 0xAF;
		if (v is null or DBNull)
		{
			if (chars) w.Write((ushort)0xFFFF); else w.Write((byte)0);
			return;
		}
		if (chars)
		{
			int max = BitConverter.ToUInt16(typeInfo, 1);
			bool wide = type is 0xE7 or 0xEF;
			string s = Convert.ToString(v, CultureInfo.InvariantCulture);
			var bytes = (wide ? Encoding.Unicode : ansi).GetBytes(s).Take(max).ToList();
			while (type is 0xEF or 0xAF && bytes.Count < max) bytes.AddRange(wide ? new byte[] { 32, 0 } : new byte[] { 32 });
			w.Write((ushort)bytes.Count);
			w.Write(bytes.ToArray());
			return;
		}
		int len = typeInfo[1];
		w.Write((byte)len);
		if (type == 0x6F)
		{
			var d = v as DateTime? ?? DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			w.Write((d.Date - new DateTime(1900, 1, 1)).Days);
			w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 3 / 10));
		}
		else if (type == 0x6D)
		{
			if (len == 8) w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture)); else w.Write(Convert.ToSingle(v, CultureInfo.InvariantCulture));
		}
		else w.Write(BitConverter.GetBytes(Convert.ToInt64(v, CultureInfo.InvariantCulture)), 0, len);
	}
	#endregion

	#region tokens
	static byte[] BVarChar(string s) => Prefixed(Encoding.Unicode.GetBytes(s), s.Length);

	static byte[] Prefixed(byte[] b, int length = -1) => new[] { (byte)(length < 0 ? b.Length : length) }.Concat(b).ToArray();

	// a token, its body after a two-byte length unless sized is false
	static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body, bool sized = true)
	{
		var t = new BinaryWriter(new MemoryStream());
		body(t);
		var b = ((MemoryStream)t.BaseStream).ToArray();
		w.Write(token);
		if (sized) w.Write((ushort)b.Length);
		w.Write(b);
	}

	static void EnvChange(BinaryWriter w, byte type, byte[] value, byte[] old) => Token(w, 0xE3, t => { t.Write(type); t.Write(value); t.Write(old); });

	static void Done(BinaryWriter w, byte token, ushort status, long rows)
	{
		w.Write(token);
		w.Write(status);
		w.Write((ushort)(token == 0xFF ? 0xC1 : 0));
		w.Write(rows);
	}

	static void Error(BinaryWriter w, int number, string message, string proc) => Token(w, 0xAA, t =>
	{
		t.Write(number);
		t.Write((byte)1);
		t.Write((byte)16);
		t.Write((ushort)message.Length);
		t.Write(Encoding.Unicode.GetBytes(message));
		t.Write(BVarChar("netofficeCL SQL stand-in"));
		t.Write(BVarChar(proc));
		t.Write(1);
	});
	#endregion
}

class Param
{
	public string Name;
	public byte Status;
	public byte[] TypeInfo;
	public object Value;
}

class SqlError(int number, string message) : Exception(message)
{
	public int Number = number;
}
