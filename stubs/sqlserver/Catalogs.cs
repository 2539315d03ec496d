// The catalogs of the SQL Server stand-in (not SQL Server): each sql/<catalog>.sql file is one catalog,
// an in-memory SQLite database made at start. A file holds its tables and sample rows, then its
// procedures, each begun by a line
//     -- PROC name @param1, @param2 = default, ...
// (a parameter without a default must be sent) and made of statements that each end with ';' at the
// end of a line. Every parameter, sent or defaulted, is bound by name. A SELECT whose columns are all
// named "@x" sets those variables from its first row (no row: they keep their values), and the
// output parameters return the variables' last values; any other SELECT is a result set. A statement
// written "IF (condition) statement" runs only when the condition holds. {@x} splices the text of @x
// into the statement, as a SQL fragment ({@x?text} gives text when @x is empty); a "dbo." in it is
// dropped, since dbo is the only schema. @rowcount is the number of rows the last statement gave or
// changed. The other catalogs are attached under their names.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class Catalogs
{
	class Proc
	{
		public string Name;
		public List<(string Name, string Default)> Params = new();
		public List<string> Statements = new();
	}

	public class Result
	{
		public List<(string[] Columns, List<object[]> Rows)> Sets = new();
		public Dictionary<string, object> Vars = new(StringComparer.OrdinalIgnoreCase);
	}

	readonly Dictionary<string, SqliteConnection> conns = new(StringComparer.OrdinalIgnoreCase);
	readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);
	readonly object gate = new();

	public Catalogs(string dir)
	{
		var files = Directory.GetFiles(dir, "*.sql").OrderBy(f => f).ToArray();
		foreach (var file in files)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			var conn = new SqliteConnection($"Data Source=file:{name}?mode=memory&cache=shared");
			conn.Open();
			conn.CreateFunction("objectpart", (string cmd, long part) => ObjectPart(cmd, (int)part));
			conns[name] = conn;
			var sections = Regex.Split(File.ReadAllText(file), @"^-- PROC ", RegexOptions.Multiline);
			Execute(conn, string.Join("\n", Statements(sections[0])));
			foreach (var section in sections.Skip(1))
			{
				int eol = section.IndexOf('\n');
				var head = Regex.Match(section[..eol], @"^(\w+)\s*(.*)$");
				var proc = new Proc { Name = head.Groups[1].Value, Statements = Statements(section[eol..]) };
				foreach (var p in head.Groups[2].Value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
				{
					var d = p.Split('=', 2, StringSplitOptions.TrimEntries);
					proc.Params.Add((d[0].TrimStart('@'), d.Length > 1 ? d[1] : null));
				}
				procs[name + "." + proc.Name] = proc;
			}
		}
		foreach (var (name, conn) in conns)
			foreach (var other in conns.Keys.Where(o => o != name))
				Execute(conn, $"ATTACH DATABASE 'file:{other}?mode=memory&cache=shared' AS {other}");
	}

	public bool Has(string catalog) => catalog != null && conns.ContainsKey(catalog);

	static List<string> Statements(string text)
	{
		var lines = text.Split('\n').Where(l => !l.TrimStart().StartsWith("--"));
		return Regex.Split(string.Join("\n", lines), @";[ \t\r]*(?:\n|$)").Where(s => s.Trim() != "").Select(s => s.Trim() + ";").ToList();
	}

	static void Execute(SqliteConnection conn, string sql)
	{
		using var cmd = new SqliteCommand(sql, conn);
		cmd.ExecuteNonQuery();
	}

	// part 1, 2 or 3 of the [catalog].[owner].[table] name in the object_id('...') literal of a query,
	// with the doubled quotes and brackets that quoting put on it undone
	static string ObjectPart(string cmd, int part)
	{
		var m = Regex.Match(cmd, @"object_id\('((?:[^']|'')*)'\)", RegexOptions.IgnoreCase);
		var parts = Regex.Matches(m.Groups[1].Value.Replace("''", "'"), @"(?:\[((?:[^\]]|\]\])*)\]|([^.\[]*))(?:\.|$)");
		return part <= parts.Count ? (parts[part - 1].Groups[1].Success ? parts[part - 1].Groups[1].Value.Replace("]]", "]") : parts[part - 1].Groups[2].Value) : null;
	}

	public Result Run(string catalog, string name, List<Param> sent)
	{
		var parts = name.Split('.').Select(p => p.Trim('[', ']')).ToArray();
		if (parts.Length > 1 && conns.ContainsKey(parts[0]))
			catalog = parts[0];
		if (!procs.TryGetValue(catalog + "." + parts[^1], out var proc))
			throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
		var conn = conns[catalog];
		var result = new Result();
		foreach (var p in sent.Where(p => !proc.Params.Any(d => d.Name.Equals(p.Name.TrimStart('@'), StringComparison.OrdinalIgnoreCase))))
			throw new SqlError(8145, $"{p.Name} is not a parameter for procedure {proc.Name}.");
		lock (gate)
		{
			try
			{
				foreach (var (pname, def) in proc.Params)
				{
					var p = sent.FirstOrDefault(s => s.Name.TrimStart('@').Equals(pname, StringComparison.OrdinalIgnoreCase));
					if (p != null && (p.Status & 2) == 0)
						result.Vars[pname] = p.Value;
					else if (def != null)
						result.Vars[pname] = Query(conn, "SELECT " + def + ";", result.Vars).Rows[0][0];
					else
						throw new SqlError(201, $"Procedure or function '{proc.Name}' expects parameter '@{pname}', which was not supplied.");
				}
				foreach (var statement in proc.Statements)
				{
					string sql = statement;
					var cond = Regex.Match(sql, @"^IF\s*(\((?>[^()]+|\((?<d>)|\)(?<-d>))*\))\s*", RegexOptions.IgnoreCase);
					if (cond.Success)
					{
						if (Convert.ToInt64(Query(conn, $"SELECT CASE WHEN {cond.Groups[1].Value} THEN 1 ELSE 0 END;", result.Vars).Rows[0][0]) == 0)
							continue;
						sql = sql[cond.Length..];
					}
					sql = Regex.Replace(sql, @"\{@(\w+)(?:\?([^}]*))?\}", m =>
					{
						string v = Convert.ToString(result.Vars.GetValueOrDefault(m.Groups[1].Value));
						return Regex.Replace(string.IsNullOrWhiteSpace(v) ? m.Groups[2].Value : v, @"\[?dbo\]?\.", "", RegexOptions.IgnoreCase);
					});
					// a catalog's own name qualifies its own tables, which are SQLite's main database here
					sql = Regex.Replace(sql, @"\b" + catalog + @"\.", "main.", RegexOptions.IgnoreCase);
					var set = Query(conn, sql, result.Vars);
					result.Vars["rowcount"] = set.Columns.Length > 0 ? set.Rows.Count : Query(conn, "SELECT changes();", result.Vars).Rows[0][0];
					if (set.Columns.Length > 0 && set.Columns.All(c => c.StartsWith('@')))
					{
						for (int i = 0; i < set.Columns.Length && set.Rows.Count > 0; i++)
							result.Vars[set.Columns[i].TrimStart('@')] = set.Rows[0][i];
					}
					else if (set.Columns.Length > 0)
						result.Sets.Add(set);
				}
			}
			catch (SqliteException e)
			{
				throw new SqlError(50000, e.Message);
			}
		}
		return result;
	}

	static (string[] Columns, List<object[]> Rows) Query(SqliteConnection conn, string sql, Dictionary<string, object> vars)
	{
		using var cmd = new SqliteCommand(sql, conn);
		foreach (var (name, value) in vars)
		{
			var used = Regex.Match(sql, "@" + name + @"\b", RegexOptions.IgnoreCase);
			if (used.Success)
				cmd.Parameters.AddWithValue(used.Value, value ?? DBNull.Value);
		}
		using var reader = cmd.ExecuteReader();
		var columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
		var rows = new List<object[]>();
		while (reader.Read())
		{
			var row = new object[reader.FieldCount];
			reader.GetValues(row);
			rows.Add(row);
		}
		return (columns, rows);
	}
}
