// SQL Server stand-in for running and testing this project here, where SQL Server can't be had.
// It listens for TDS 7.4 on 127.0.0.1 and hands the T-SQL that Response.cs sends on to SQLite
// (Microsoft.Data.Sqlite): SQL batches, sp_executesql calls and transaction requests. It creates a
// fresh database from db/schema.sql at each start. Only the statement forms and types that the
// project uses are taken; it is not SQL Server.
// Usage: dotnet SqlServer.dll SCHEMA.sql [PORT]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace ZalriLor.Stubs.SqlServer
{
	internal class Program
	{
		private static void Main(string[] args)
		{
			int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
			Session.Database = Path.Combine(Path.GetTempPath(), "zalrilor-" + port + ".db");
			File.Delete(Session.Database);
			using (Session schema = new Session(null))
			{
				foreach (List<string> statement in Session.Split(File.ReadAllText(args[0])))
					schema.Command(statement).ExecuteNonQuery();
				SqliteCommand cmd = schema.Command(new List<string> { "SELECT p.name, p.type FROM sqlite_master m, pragma_table_info(m.name) p" });
				using (SqliteDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						Session.ColumnTypes[reader.GetString(0)] = reader.GetString(1);
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() =>
				{
					try
					{
						using (Session session = new Session(client.GetStream()))
							session.Serve();
					}
					catch (IOException)
					{
					}
				}).Start();
			}
		}
	}

	/// <summary>
	/// One client connection: its SQLite connection, its transaction and its TDS messages.
	/// </summary>
	internal class Session : IDisposable
	{
		#region members
		public static string Database;
		public static Dictionary<string, string> ColumnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private static readonly string[] STATEMENT_KEYWORDS = { "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "IF", "SET", "CREATE" };
		private static readonly Regex TOKEN = new Regex(@"\s+|--[^\n]*|/\*.*?\*/|N?'(?:[^']|'')*'|\d+\.\d+|@?[\w#$]+|<=|>=|<>|!=|.", RegexOptions.Singleline);
		private static readonly DateTime BASEDATE = new DateTime(1900, 1, 1);

		private Stream _Stream;
		private SqliteConnection _Conn;
		private SqliteTransaction _Tran;
		private MemoryStream _Out = new MemoryStream();
		private byte _PacketId;
		#endregion

		public Session(Stream stream)
		{
			_Stream = stream;
			_Conn = new SqliteConnection("Data Source=" + Database);
			_Conn.Open();
		}

		public void Dispose()
		{
			_Conn.Dispose();
			if (_Stream != null)
				_Stream.Dispose();
		}

		#region messages
		public void Serve()
		{
			byte type, status;
			byte[] message;
			while ((message = Read(out type, out status)) != null)
			{
				if ((status & 0x08) != 0 && _Tran != null)
					EndTransaction(false);
				BinaryReader reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
				if (type == 0x01 || type == 0x03 || type == 0x0E)
					reader.ReadBytes(reader.ReadInt32() - 4);	// ALL_HEADERS
				switch (type)
				{
					case 0x12: PreLogin(); break;
					case 0x10: Login(); break;
					case 0x01: Run(Encoding.Unicode.GetString(reader.ReadBytes(message.Length)), new Dictionary<string, object>(), false); break;
					case 0x03: Rpc(reader); break;
					case 0x0E: TransactionRequest(reader.ReadUInt16()); break;
				}
				Flush();
			}
		}

		private byte[] Read(out byte type, out byte status)
		{
			MemoryStream message = new MemoryStream();
			type = status = 0;
			byte[] header = new byte[8];
			do
			{
				if (!ReadFull(header))
					return null;
				if (message.Length == 0)
				{
					type = header[0];
					status = header[1];
				}
				byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
				if (!ReadFull(body))
					return null;
				message.Write(body, 0, body.Length);
			} while ((header[1] & 0x01) == 0);
			return message.ToArray();
		}

		private bool ReadFull(byte[] buffer)
		{
			for (int read = 0, n; read < buffer.Length; read += n)
				if ((n = _Stream.Read(buffer, read, buffer.Length - read)) == 0)
					return false;
			return true;
		}

		private void Flush()
		{
			byte[] data = _Out.ToArray();
			_Out.SetLength(0);
			for (int offset = 0; offset < data.Length; offset += 4088)
			{
				int length = Math.Min(4088, data.Length - offset);
				byte[] header = { 0x04, (byte)(offset + length == data.Length ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0x34, ++_PacketId, 0 };
				_Stream.Write(header, 0, 8);
				_Stream.Write(data, offset, length);
			}
		}

		private void PreLogin()
		{
			// VERSION, ENCRYPTION (not supported), INSTOPT and MARS, then their data.
			Bytes(0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2, 0, 0);
		}

		/// <summary>
		/// Any login is accepted here: the login message is not read, so its user, password and
		/// database have no effect, where SQL Server checks them.
		/// </summary>
		private void Login()
		{
			// The packet size is always 4096, whatever the login asks for, while SQL Server takes
			// the size the client requests.
			EnvChange(4, Text("4096"), Text("4096"));
			EnvChange(7, VarBytes(0x09, 0x04, 0xD0, 0x00, 0x34), VarBytes());
			byte[] name = Encoding.Unicode.GetBytes("SQL Server stand-in");
			Bytes(0xAD);
			Short(10 + name.Length);
			Bytes(1, 0x74, 0, 0, 4, (byte)(name.Length / 2));
			Bytes(name);
			Bytes(11, 0, 0, 0);
			Done(0xFD, 0, 0, 0);
		}

		private void Rpc(BinaryReader reader)
		{
			// Only sp_executesql, sent by its procedure ID, is served; SQL Server runs any
			// procedure, by name or by ID.
			if (reader.ReadUInt16() != 0xFFFF || reader.ReadUInt16() != 10)
			{
				Error("Only sp_executesql is served.");
				Done(0xFE, 0x02, 0, 0);
				return;
			}
			reader.ReadUInt16();
			string sql = null, unsupplied = null;
			Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; reader.BaseStream.Position < reader.BaseStream.Length; i++)
			{
				string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
				// A parameter sent as its default (status 0x02) has no value; SQL Server refuses it.
				if ((reader.ReadByte() & 0x02) != 0 && i > 1)
					unsupplied = unsupplied ?? name;
				object value = ReadValue(reader);
				if (i == 0)
					sql = (string)value;
				else if (i > 1)
					parameters[name] = value;
			}
			if (unsupplied != null)
			{
				Error("The parameterized query expects the parameter '" + unsupplied + "', which was not supplied.");
				Done(0xFE, 0x02, 0, 0);
				return;
			}
			Run(sql, parameters, true);
		}

		private void TransactionRequest(ushort request)
		{
			if (request == 5)
			{
				_Tran = _Conn.BeginTransaction();
				EnvChange(8, VarBytes(1, 0, 0, 0, 0, 0, 0, 0), VarBytes());
			}
			else if (_Tran != null && (request == 7 || request == 8))
			{
				EndTransaction(request == 7);
				EnvChange((byte)(request == 7 ? 9 : 10), VarBytes(), VarBytes(1, 0, 0, 0, 0, 0, 0, 0));
			}
			Done(0xFD, 0, 0, 0);
		}

		private void EndTransaction(bool commit)
		{
			if (commit)
				_Tran.Commit();
			else
				_Tran.Rollback();
			_Tran.Dispose();
			_Tran = null;
		}
		#endregion

		#region T-SQL
		/// <summary>
		/// Splits a batch into statements, each a list of tokens: a statement keyword outside
		/// parentheses starts the next one, but for the SET of an UPDATE.
		/// </summary>
		public static List<List<string>> Split(string sql)
		{
			List<List<string>> statements = new List<List<string>>();
			List<string> statement = null;
			int depth = 0;
			foreach (Match match in TOKEN.Matches(sql))
			{
				string token = match.Value;
				if (char.IsWhiteSpace(token[0]) || token.StartsWith("--") || token.StartsWith("/*"))
					continue;
				if (token.StartsWith("N'"))
					token = token.Substring(1);
				string upper = token.ToUpperInvariant();
				depth += token == "(" ? 1 : token == ")" ? -1 : 0;
				if (token == ";" || (depth == 0 && STATEMENT_KEYWORDS.Contains(upper) && !(upper == "SET" && statement != null && statement[0].ToUpperInvariant() == "UPDATE")))
					statements.Add(statement = new List<string>());
				if (token != ";")
				{
					if (statement == null)
						statements.Add(statement = new List<string>());
					statement.Add(token);
				}
			}
			statements.RemoveAll(s => s.Count == 0);
			return statements;
		}

		/// <summary>
		/// Rewrites the T-SQL that SQLite does not take: DELETE without FROM, TOP n (as LIMIT n at the
		/// end of its SELECT) and uniqueidentifier (compared in any letter case).
		/// </summary>
		public SqliteCommand Command(List<string> statement)
		{
			List<string> tokens = new List<string>(statement);
			if (tokens[0].ToUpperInvariant() == "DELETE" && tokens[1].ToUpperInvariant() != "FROM")
				tokens.Insert(1, "FROM");
			for (int i = 0; i < tokens.Count; i++)
			{
				string upper = tokens[i].ToUpperInvariant();
				if (upper == "UNIQUEIDENTIFIER")
					tokens.Insert(++i, "COLLATE NOCASE");
				else if (upper == "TOP")
				{
					string limit = "LIMIT " + tokens[i + 1];
					tokens.RemoveRange(i, 2);
					int end = i, depth = 0;
					for (; end < tokens.Count && depth >= 0; end++)
						depth += tokens[end] == "(" ? 1 : tokens[end] == ")" ? -1 : 0;
					tokens.Insert(depth < 0 ? end - 1 : end, limit);
				}
			}
			SqliteCommand cmd = _Conn.CreateCommand();
			cmd.Transaction = _Tran;
			cmd.CommandText = string.Join(" ", tokens);
			return cmd;
		}

		/// <summary>
		/// Runs a batch: DECLARE, SET and SELECT @var = keep variables, IF runs or skips the next
		/// statement, and the rest goes to SQLite with the parameters and variables bound.
		/// </summary>
		private void Run(string sql, Dictionary<string, object> values, bool rpc)
		{
			Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			byte done = (byte)(rpc ? 0xFF : 0xFD);
			bool skip = false;
			// The first failing statement ends the whole batch here, while SQL Server goes on to
			// the next statement after a statement-level error such as a key violation.
			try
			{
				foreach (List<string> statement in Split(sql))
				{
					string head = statement[0].ToUpperInvariant();
					if (skip)
						skip = false;
					else if (head == "DECLARE")
					{
						for (int i = 1; i + 1 < statement.Count; i += 3)
						{
							types[statement[i]] = statement[i + 1].ToUpperInvariant();
							values[statement[i]] = null;
						}
					}
					else if (head == "IF")
						skip = Scalar(values, "SELECT", "CASE", "WHEN", statement.Skip(1), "THEN", "1", "ELSE", "0", "END").ToString() != "1";
					else if ((head == "SET" || head == "SELECT") && statement.Count > 2 && statement[1].StartsWith("@") && statement[2] == "=")
					{
						object value = Scalar(values, "SELECT", statement.Skip(3));
						if (value != null || head == "SET")
							values[statement[1]] = ToVariable(types[statement[1]], value);
					}
					else if (head == "SELECT")
					{
						int rows = Select(Bind(Command(statement), values));
						Done(done, 0x11, 0xC1, rows);
					}
					else
					{
						int count = Bind(Command(statement), values).ExecuteNonQuery();
						ushort curCmd = (ushort)(head == "INSERT" ? 0xC3 : head == "DELETE" ? 0xC4 : head == "UPDATE" ? 0xC5 : 0);
						Done(done, 0x11, curCmd, count);
					}
				}
			}
			catch (Exception ex)
			{
				Error(ex.Message);
				Done(done, 0x03, 0, 0);
			}
			if (rpc)
			{
				Bytes(0x79, 0, 0, 0, 0);
				Done(0xFE, 0, 0, 0);
			}
			else
				Done(0xFD, 0, 0, 0);
		}

		private object Scalar(Dictionary<string, object> values, params object[] parts)
		{
			List<string> tokens = parts.SelectMany(p => p as IEnumerable<string> ?? new[] { (string)p }).ToList();
			object value = null;
			using (SqliteDataReader reader = Bind(Command(tokens), values).ExecuteReader())
				while (reader.Read())
					value = reader.IsDBNull(0) ? null : reader.GetValue(0);
			return value;
		}

		private static SqliteCommand Bind(SqliteCommand cmd, Dictionary<string, object> values)
		{
			foreach (KeyValuePair<string, object> value in values)
				cmd.Parameters.AddWithValue(value.Key, value.Value ?? DBNull.Value);
			return cmd;
		}

		private static object ToVariable(string type, object value)
		{
			if (value == null)
				return null;
			if (type.StartsWith("DATETIME"))
				return DateText(DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture));
			if (type.StartsWith("UNIQUEIDENTIFIER"))
				return Guid.Parse(value.ToString()).ToString().ToUpperInvariant();
			return value;
		}

		private static string DateText(DateTime value)
		{
			return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
		}
		#endregion

		#region values
		/// <summary>
		/// Reads one RPC parameter value (TYPE_INFO, then the value) as SQLite stores it.
		/// </summary>
		private static object ReadValue(BinaryReader reader)
		{
			byte type = reader.ReadByte();
			if (type == 0xE7)
			{
				reader.ReadBytes(7);
				ushort length = reader.ReadUInt16();
				return length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
			}
			reader.ReadByte();
			byte scale = 0;
			if (type == 0x6A || type == 0x6C)
			{
				reader.ReadByte();
				scale = reader.ReadByte();
			}
			byte size = reader.ReadByte();
			if (size == 0)
				return null;
			byte[] data = reader.ReadBytes(size);
			switch (type)
			{
				case 0x24:
					return new Guid(data).ToString().ToUpperInvariant();
				case 0x6F:
					return DateText(BASEDATE.AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) * 10 / 3.0)));
				case 0x6A:
				case 0x6C:
					byte[] bits = new byte[16];
					Array.Copy(data, 1, bits, 0, Math.Min(12, size - 1));
					// Decimal values become double here, so digits beyond double precision are
					// lost; SQL Server keeps a decimal exact.
					return (double)new decimal(BitConverter.ToInt32(bits, 0), BitConverter.ToInt32(bits, 4), BitConverter.ToInt32(bits, 8), data[0] == 0, scale);
				default:
					return size == 1 ? data[0] : size == 2 ? BitConverter.ToInt16(data, 0) : size == 4 ? BitConverter.ToInt32(data, 0) : BitConverter.ToInt64(data, 0);
			}
		}

		/// <summary>
		/// Sends the rows of a SELECT with each column typed as its table declares it.
		/// </summary>
		private int Select(SqliteCommand cmd)
		{
			List<object[]> rows = new List<object[]>();
			string[] names, types;
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				names = new string[reader.FieldCount];
				types = new string[reader.FieldCount];
				for (int i = 0; i < names.Length; i++)
				{
					names[i] = reader.GetName(i);
					// Result columns are typed by their name alone, as whichever table declares
					// that name, while SQL Server types each column from its expression.
					types[i] = ColumnTypes.ContainsKey(names[i]) ? ColumnTypes[names[i]] : null;
				}
				while (reader.Read())
				{
					object[] row = new object[names.Length];
					reader.GetValues(row);
					rows.Add(row);
				}
			}
			Bytes(0x81);
			Short(names.Length);
			for (int i = 0; i < names.Length; i++)
			{
				object first = rows.Select(r => r[i]).FirstOrDefault(v => v != DBNull.Value);
				types[i] = (types[i] ?? (first is long ? "int" : "nvarchar")).ToLowerInvariant();
				Bytes(0, 0, 0, 0, 1, 0);
				string type = types[i];
				if (type.StartsWith("uniqueidentifier"))
					Bytes(0x24, 16);
				else if (type.StartsWith("datetime"))
					Bytes(0x6F, 8);
				else if (type.StartsWith("decimal") || type.StartsWith("numeric"))
					Bytes(0x6A, 17, 38, Scale(type));
				else if (type.StartsWith("int"))
					Bytes(0x26, 4);
				else if (type.StartsWith("bit"))
					Bytes(0x68, 1);
				else
				{
					Bytes(0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34);
					types[i] = "nvarchar";
				}
				Bytes(Text(names[i]));
			}
			foreach (object[] row in rows)
			{
				Bytes(0xD1);
				for (int i = 0; i < row.Length; i++)
					WriteValue(types[i], row[i] == DBNull.Value ? null : row[i]);
			}
			return rows.Count;
		}

		private static byte Scale(string type)
		{
			Match match = Regex.Match(type, @",\s*(\d+)");
			return (byte)(match.Success ? int.Parse(match.Groups[1].Value) : 0);
		}

		private void WriteValue(string type, object value)
		{
			CultureInfo invariant = CultureInfo.InvariantCulture;
			if (type == "nvarchar")
			{
				byte[] text = value == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(value, invariant));
				Short(text == null ? 0xFFFF : text.Length);
				if (text != null)
					Bytes(text);
				return;
			}
			byte[] data = null;
			if (value == null)
				data = new byte[0];
			else if (type.StartsWith("uniqueidentifier"))
				data = Guid.Parse(value.ToString()).ToByteArray();
			else if (type.StartsWith("datetime"))
			{
				DateTime date = DateTime.Parse(value.ToString(), invariant);
				data = BitConverter.GetBytes((date.Date - BASEDATE).Days).Concat(BitConverter.GetBytes((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3))).ToArray();
			}
			else if (type.StartsWith("decimal") || type.StartsWith("numeric"))
			{
				decimal number = Convert.ToDecimal(value, invariant);
				for (int i = 0; i < Scale(type); i++)
					number *= 10;
				byte[] magnitude = BigInteger.Parse(decimal.Round(Math.Abs(number)).ToString("F0", invariant)).ToByteArray();
				Array.Resize(ref magnitude, 16);
				data = new byte[] { (byte)(number < 0 ? 0 : 1) }.Concat(magnitude).ToArray();
			}
			else if (type.StartsWith("int"))
				data = BitConverter.GetBytes(Convert.ToInt32(value, invariant));
			else
				data = new byte[] { Convert.ToByte(value, invariant) };
			Bytes((byte)data.Length);
			Bytes(data);
		}
		#endregion

		#region tokens
		private void Done(byte token, ushort status, ushort curCmd, long count)
		{
			Bytes(token);
			Short(status);
			Short(curCmd);
			Bytes(BitConverter.GetBytes(count));
		}

		private void Error(string message)
		{
			byte[] text = Encoding.Unicode.GetBytes(message);
			Bytes(0xAA);
			Short(text.Length + 14);
			// Every error goes out as number 50000, state 1, severity 16, where SQL Server sends
			// the number and severity of the actual error.
			Bytes(BitConverter.GetBytes(50000));
			Bytes(1, 16);
			Short(message.Length);
			Bytes(text);
			Bytes(0, 0, 1, 0, 0, 0);
		}

		private void EnvChange(byte type, byte[] newValue, byte[] oldValue)
		{
			Bytes(0xE3);
			Short(1 + newValue.Length + oldValue.Length);
			Bytes(type);
			Bytes(newValue);
			Bytes(oldValue);
		}

		private static byte[] Text(string text)
		{
			return new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
		}

		private static byte[] VarBytes(params byte[] data)
		{
			return new[] { (byte)data.Length }.Concat(data).ToArray();
		}

		private void Short(int value)
		{
			Bytes((byte)value, (byte)(value >> 8));
		}

		private void Bytes(params byte[] data)
		{
			_Out.Write(data, 0, data.Length);
		}
		#endregion
	}
}
