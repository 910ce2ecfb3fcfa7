// Stand-in for SQL Server, for the tests and the example only: it listens on 127.0.0.1, speaks just enough
// TDS 7.4 for System.Data.SqlClient and hands the SQL to an in-memory SQLite database. Not a database engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
namespace SqlServerStub
{
	/// <summary>
	/// Stand-in for SQL Server: TDS on loopback, data in SQLite
	/// </summary>
	public class SqlServerStandIn
	{
		private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		/// <summary>
		/// The paging procedures it serves itself, with their parameters in order (see sql/UP_GetRecordByPage.sql)
		/// </summary>
		private static readonly Dictionary<string, string[]> Procedures = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			["UP_GetRecordByPage"] = new[] { "@tblName", "@fldName", "@PageSize", "@PageIndex", "@IsReCount", "@OrderType", "@strWhere" },
			["UP_GetRecordByPageOrder"] = new[] { "@tblName", "@fldName", "@OrderfldName", "@StatfldName", "@TotalCount", "@PageSize", "@PageIndex", "@IsReCount", "@OrderType", "@strWhere" },
		};
		private readonly SqliteConnection _db = new SqliteConnection("Data Source=:memory:");

		/// <summary>
		/// dotnet run --project stubs/SqlServer -- PORT SCRIPT...
		/// </summary>
		public static void Main(string[] args)
		{
			new SqlServerStandIn(int.Parse(args[0]), args.Skip(1).ToArray());
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Runs each script (batches split on lines holding only go), then listens on 127.0.0.1:port
		/// </summary>
		public SqlServerStandIn(int port, params string[] scripts)
		{
			_db.Open();
			foreach (string script in scripts)
			{
				foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*go\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					if (batch.Trim() != "")
					{
						Execute(new BinaryWriter(Stream.Null), Regex.Replace(batch, @"bigint\s+identity\s*\(\s*1\s*,\s*1\s*\)", "integer", RegexOptions.IgnoreCase), new Dictionary<string, object>(), false);
					}
				}
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Task.Run(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Task.Run(() => Serve(client));
				}
			});
		}

		/// <summary>
		/// Answers one client's messages until it closes the connection
		/// </summary>
		private void Serve(TcpClient client)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					byte[] head = new byte[8];
					while (true)
					{
						MemoryStream message = new MemoryStream();
						do
						{
							stream.ReadExactly(head);
							byte[] body = new byte[(head[2] << 8 | head[3]) - 8];
							stream.ReadExactly(body);
							message.Write(body);
						} while ((head[1] & 1) == 0);
						BinaryReader r = new BinaryReader(new MemoryStream(message.ToArray()));
						MemoryStream reply = new MemoryStream();
						BinaryWriter w = new BinaryWriter(reply);
						try
						{
							switch (head[0])
							{
								case 0x12:
									// PRELOGIN: VERSION and ENCRYPTION = not supported
									w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 14, 0, 0, 0, 0, 0, 2 });
									break;
								case 0x10:
									// LOGIN7: ENVCHANGE collation, LOGINACK, DONE
									w.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
									w.Write(Collation);
									w.Write((byte)0);
									w.Write((byte)0xAD);
									w.Write((ushort)(10 + 2 * "SqlServerStandIn".Length));
									w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
									BVarChar(w, "SqlServerStandIn");
									w.Write(new byte[] { 14, 0, 0, 0 });
									Done(w, 0xFD, 0, 0);
									break;
								case 0x01:
									r.ReadBytes(r.ReadInt32() - 4);
									Execute(w, Encoding.Unicode.GetString(r.ReadBytes((int)message.Length)), new Dictionary<string, object>(), false);
									break;
								case 0x03:
									Rpc(r, w);
									break;
							}
						}
						catch (Exception e)
						{
							reply.SetLength(0);
							w.Write((byte)0xAA);
							w.Write((ushort)(14 + 2 * e.Message.Length));
							w.Write(50000);
							w.Write(new byte[] { 1, 16 });
							w.Write((ushort)e.Message.Length);
							w.Write(Encoding.Unicode.GetBytes(e.Message));
							w.Write(new byte[] { 0, 0, 0, 0, 0, 0 });
							Done(w, 0xFD, 2, 0);
						}
						Send(stream, reply.ToArray());
					}
				}
			}
			catch (IOException)
			{
				// the client closed the connection
			}
		}

		/// <summary>
		/// RPC: sp_executesql with the statement, its declarations, then the values by name
		/// </summary>
		private void Rpc(BinaryReader r, BinaryWriter w)
		{
			r.ReadBytes(r.ReadInt32() - 4 + 6);
			Dictionary<string, object> args = new Dictionary<string, object>();
			string sql = null;
			for (int n = 0; r.BaseStream.Position < r.BaseStream.Length; n++)
			{
				string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
				r.ReadByte();
				object value = Value(r);
				if (n == 0)
				{
					sql = (string)value;
				}
				else if (n > 1)
				{
					args[name] = value;
				}
			}
			Execute(w, sql, args, true);
		}

		/// <summary>
		/// One parameter's TYPE_INFO and value
		/// </summary>
		private static object Value(BinaryReader r)
		{
			byte type = r.ReadByte();
			if (type == 0x26 || type == 0x68)
			{
				r.ReadByte();
				switch (r.ReadByte())
				{
					case 0: return DBNull.Value;
					case 1: return (long)r.ReadByte();
					case 2: return (long)r.ReadInt16();
					case 4: return (long)r.ReadInt32();
					default: return r.ReadInt64();
				}
			}
			int max = type == 0x63 ? r.ReadInt32() : r.ReadUInt16();
			r.ReadBytes(5);
			Encoding encoding = type == 0xA7 ? Encoding.Latin1 : Encoding.Unicode;
			if (type == 0x63)
			{
				return encoding.GetString(r.ReadBytes(r.ReadInt32()));
			}
			if (max != 0xFFFF)
			{
				int length = r.ReadUInt16();
				return length == 0xFFFF ? DBNull.Value : encoding.GetString(r.ReadBytes(length));
			}
			if (r.ReadUInt64() == ulong.MaxValue)
			{
				return DBNull.Value;
			}
			MemoryStream data = new MemoryStream();
			for (int length; (length = r.ReadInt32()) != 0; )
			{
				data.Write(r.ReadBytes(length));
			}
			return encoding.GetString(data.ToArray());
		}

		/// <summary>
		/// Runs the SQL in SQLite and writes its result sets and row count as TDS tokens
		/// </summary>
		private void Execute(BinaryWriter w, string sql, Dictionary<string, object> args, bool rpc)
		{
			Match exec = Regex.Match(sql, @"^\s*exec\s+(\w+)\s+(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			if (exec.Success)
			{
				sql = Page(Procedures[exec.Groups[1].Value], exec.Groups[2].Value.Split(','), args);
			}
			sql = Regex.Replace(sql, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			byte done = (byte)(rpc ? 0xFF : 0xFD);
			int affected;
			lock (_db)
			{
				SqliteCommand cmd = _db.CreateCommand();
				cmd.CommandText = sql;
				foreach (KeyValuePair<string, object> arg in args)
				{
					cmd.Parameters.AddWithValue(arg.Key, arg.Value);
				}
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					do
					{
						if (reader.FieldCount > 0)
						{
							WriteResult(w, reader, done);
						}
					} while (reader.NextResult());
					affected = reader.RecordsAffected;
				}
			}
			Done(w, done, (ushort)((affected >= 0 ? 0x10 : 0) | (rpc ? 1 : 0)), Math.Max(affected, 0));
			if (rpc)
			{
				w.Write((byte)0x79);
				w.Write(0);
				Done(w, 0xFE, 0, 0);
			}
		}

		/// <summary>
		/// COLMETADATA, ROWs and DONE of one result set: integer columns as bigint, all else as nvarchar
		/// </summary>
		private static void WriteResult(BinaryWriter w, SqliteDataReader reader, byte done)
		{
			List<object[]> rows = new List<object[]>();
			while (reader.Read())
			{
				object[] row = new object[reader.FieldCount];
				reader.GetValues(row);
				rows.Add(row);
			}
			bool[] integer = Enumerable.Range(0, reader.FieldCount).Select(i => rows.All(row => row[i] is long || row[i] is DBNull)).ToArray();
			w.Write((byte)0x81);
			w.Write((ushort)reader.FieldCount);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				w.Write(0);
				w.Write((ushort)1);
				if (integer[i])
				{
					w.Write(new byte[] { 0x26, 8 });
				}
				else
				{
					w.Write((byte)0xE7);
					w.Write((ushort)8000);
					w.Write(Collation);
				}
				BVarChar(w, reader.GetName(i));
			}
			foreach (object[] row in rows)
			{
				w.Write((byte)0xD1);
				for (int i = 0; i < row.Length; i++)
				{
					if (integer[i])
					{
						w.Write((byte)(row[i] is DBNull ? 0 : 8));
						if (row[i] is long value)
						{
							w.Write(value);
						}
					}
					else if (row[i] is DBNull)
					{
						w.Write((ushort)0xFFFF);
					}
					else
					{
						byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i], CultureInfo.InvariantCulture));
						w.Write((ushort)text.Length);
						w.Write(text);
					}
				}
			}
			Done(w, done, 1, 0);
		}

		/// <summary>
		/// The query of UP_GetRecordByPage / UP_GetRecordByPageOrder for SQLite; limit and offset as parameters
		/// </summary>
		private static string Page(string[] names, string[] argNames, Dictionary<string, object> args)
		{
			Dictionary<string, string> p = new Dictionary<string, string>();
			for (int i = 0; i < names.Length; i++)
			{
				p[names[i]] = Convert.ToString(args[argNames[i].Trim()]);
			}
			bool chosen = p.ContainsKey("@OrderfldName");
			string where = p["@strWhere"].Trim() != "" ? " where " + p["@strWhere"] : "";
			args["@PageSize"] = long.Parse(p["@PageSize"]);
			args["@Offset"] = (long.Parse(p["@PageIndex"]) - 1) * long.Parse(p["@PageSize"]);
			string sql = "select " + (chosen ? p["@fldName"] : "*") + " from " + p["@tblName"] + where
				+ " order by " + p[chosen ? "@OrderfldName" : "@fldName"] + (p["@OrderType"] != "0" ? " desc" : " asc") + " limit @PageSize offset @Offset";
			if (p["@IsReCount"] != "0")
			{
				sql += "; select count(*) as Total from " + p["@tblName"] + where;
			}
			return sql;
		}

		/// <summary>
		/// DONE, DONEINPROC or DONEPROC
		/// </summary>
		private static void Done(BinaryWriter w, byte token, ushort status, long count)
		{
			w.Write(token);
			w.Write(status);
			w.Write((ushort)0);
			w.Write(count);
		}

		/// <summary>
		/// A name with a 1-byte length in characters, UTF-16LE
		/// </summary>
		private static void BVarChar(BinaryWriter w, string text)
		{
			w.Write((byte)text.Length);
			w.Write(Encoding.Unicode.GetBytes(text));
		}

		/// <summary>
		/// Replies as packets of type 0x04, at most 4096 bytes each
		/// </summary>
		private static void Send(Stream stream, byte[] data)
		{
			int offset = 0;
			byte id = 1;
			do
			{
				int n = Math.Min(4088, data.Length - offset);
				stream.Write(new byte[] { 4, (byte)(offset + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
				stream.Write(data, offset, n);
				offset += n;
			} while (offset < data.Length);
		}
	}
}
