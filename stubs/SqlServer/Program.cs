// Stand-in for SQL Server, the online database and the local one: a TDS 7.4 server on 127.0.0.1
// that the program's own System.Data.SqlClient code talks to unchanged. It stores in SQLite, one
// file per Initial Catalog, each created from the T-SQL script given (tables, seed and stored
// procedures). It answers what the program sends: PRELOGIN (no encryption), LOGIN7 with any
// credentials, SQL batches, RPC calls (sp_executesql and the stored procedures by name), and the
// SET FMTONLY / SET NO_BROWSETABLE options of FillSchema.
//
// Usage: SqlServer <port> <data folder> <script.sql>

using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

int port = int.Parse(args[0]);
Databases databases = new Databases(args[1], args[2]);
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SQL Server stand-in on 127.0.0.1," + port);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, databases).Run()) { IsBackground = true }.Start();
}

/// <summary>
/// The SQLite files of the catalogs and the stored procedures of the script. A catalog's file is
/// created from the script the first time a login asks for it.
/// </summary>
class Databases
{
    readonly string folder;
    readonly List<string> batches = new List<string>();
    public readonly Dictionary<string, string> Procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public Databases(string folder, string script)
    {
        this.folder = folder;
        Directory.CreateDirectory(folder);
        foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            Match procedure = Regex.Match(batch, @"^\s*CREATE\s+PROCEDURE\s+(\w+)(.*?)\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // The parameter list of the procedure is dropped and only its body kept, so a call
            // runs with whatever parameters it names, with no defaults or checks. SQL Server, by
            // contrast, fills in declared defaults and rejects unknown parameters.
            if (procedure.Success)
                Procedures[procedure.Groups[1].Value] = procedure.Groups[3].Value;
            else if (batch.Trim().Length > 0)
                batches.Add(ToSqlite(batch));
        }
    }

    /// <summary>
    /// The T-SQL of the script that SQLite lacks: an IDENTITY column becomes SQLite's INTEGER
    /// PRIMARY KEY, and text columns compare without case, as SQL Server's default collation does.
    /// </summary>
    static string ToSqlite(string sql)
    {
        sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"\b(n?varchar\s*\(\s*\d+\s*\))", "$1 COLLATE NOCASE", RegexOptions.IgnoreCase);
    }

    public SqliteConnection Open(string catalog)
    {
        string file = Path.Combine(folder, catalog + ".db");
        lock (this)
        {
            bool create = !File.Exists(file);
            SqliteConnection db = new SqliteConnection("Data Source=" + file);
            db.Open();
            if (create)
                Create(db);
            return db;
        }
    }

    void Create(SqliteConnection db)
    {
        using SqliteTransaction transaction = db.BeginTransaction();
        foreach (string batch in batches)
            Run(db, batch);
        // A bit column given 'True' or 'False' holds 1 or 0, as in SQL Server.
        List<(string table, string column)> bits = new List<(string, string)>();
        using (SqliteCommand columns = db.CreateCommand())
        {
            columns.CommandText = "SELECT m.name, c.name FROM sqlite_master m, pragma_table_info(m.name) c WHERE m.type = 'table' AND lower(c.type) = 'bit'";
            using SqliteDataReader reader = columns.ExecuteReader();
            while (reader.Read())
                bits.Add((reader.GetString(0), reader.GetString(1)));
        }
        foreach ((string table, string column) in bits)
            Run(db, $"CREATE TRIGGER {table}_{column}_bit AFTER INSERT ON {table} BEGIN UPDATE {table} SET {column} = " +
                $"CASE lower(NEW.{column}) WHEN 'true' THEN 1 WHEN 'false' THEN 0 ELSE NEW.{column} END WHERE rowid = NEW.rowid; END");
        transaction.Commit();
    }

    static void Run(SqliteConnection db, string sql)
    {
        using SqliteCommand command = db.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }
}

/// <summary>One client connection: reads its TDS messages and answers them.</summary>
class Session
{
    const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    const int PacketSize = 4096;

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly Databases databases;
    SqliteConnection db;
    bool fmtOnly;

    public Session(TcpClient client, Databases databases)
    {
        this.client = client;
        this.databases = databases;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                (byte type, byte[] data) = ReadMessage();
                Tds reply = new Tds();
                switch (type)
                {
                    case PreLogin: AnswerPreLogin(reply); break;
                    case Login7: AnswerLogin(data, reply); break;
                    case SqlBatch: AnswerBatch(data, reply); break;
                    case Rpc: AnswerRpc(data, reply); break;
                    case Attention: reply.Done(0xFD, DoneAttention, 0); break;
                    default: throw new IOException("Unsupported TDS message " + type);
                }
                Send(reply.ToArray());
            }
        }
        catch (IOException) { }
        catch (Exception ex) { Console.Error.WriteLine(ex); }
        finally
        {
            db?.Dispose();
            client.Close();
        }
    }

    (byte, byte[]) ReadMessage()
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        while (true)
        {
            ReadExactly(header);
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            ReadExactly(body);
            message.Write(body);
            // A pooled connection, used again, asks for its session to be reset.
            if ((header[1] & 0x08) != 0)
                fmtOnly = false;
            if ((header[1] & 0x01) != 0)
                return (header[0], message.ToArray());
        }
    }

    void ReadExactly(byte[] buffer)
    {
        for (int read = 0; read < buffer.Length;)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
                throw new IOException("Connection closed");
            read += n;
        }
    }

    void Send(byte[] payload)
    {
        int offset = 0;
        byte packet = 1;
        do
        {
            int size = Math.Min(PacketSize - 8, payload.Length - offset);
            bool last = offset + size == payload.Length;
            byte[] header = { Reply, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packet++, 0 };
            stream.Write(header);
            stream.Write(payload, offset, size);
            offset += size;
        } while (offset < payload.Length);
    }

    static void AnswerPreLogin(Tds reply)
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, MARS, then their data.
        byte[] options = { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF };
        reply.Bytes(options);
        reply.Bytes(new byte[] { 16, 0, 0, 1, 0, 0, 0x02, 0x00, 0x00 });
    }

    void AnswerLogin(byte[] data, Tds reply)
    {
        int offset = BitConverter.ToUInt16(data, 68), length = BitConverter.ToUInt16(data, 70);
        string catalog = Encoding.Unicode.GetString(data, offset, length * 2);
        // A catalog with no file yet is created from the script, where SQL Server refuses a login
        // to a database that does not exist.
        db = databases.Open(catalog.Length > 0 ? catalog : "master");

        Tds ack = new Tds();
        ack.Bytes(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04 });
        ack.BVarchar("Microsoft SQL Server");
        ack.Bytes(new byte[] { 16, 0, 0, 1 });
        reply.Token(0xAD, ack);
        reply.EnvChange(1, catalog, "master");
        Tds collation = new Tds();
        collation.Byte(7);
        collation.Byte((byte)Tds.Collation.Length);
        collation.Bytes(Tds.Collation);
        collation.Byte(0);
        reply.Token(0xE3, collation);
        // The packet size is always 4096, whatever the login asked for, while SQL Server takes the
        // size the client requests.
        reply.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
        reply.Done(0xFD, 0, 0);
    }

    void AnswerBatch(byte[] data, Tds reply)
    {
        int start = BitConverter.ToInt32(data, 0);
        string sql = Encoding.Unicode.GetString(data, start, data.Length - start);
        bool done = Execute(sql, new Dictionary<string, object>(), reply, 0xFD);
        reply.Done(0xFD, done ? (ushort)0 : DoneError, 0);
    }

    void AnswerRpc(byte[] data, Tds reply)
    {
        Reader r = new Reader(data);
        r.Skip(r.Int() - 4);
        int nameLength = r.UShort();
        // A call by any procedure ID other than sp_executesql's (10) gets the name ?, which then
        // fails as an unknown procedure, whereas SQL Server runs each of its special procedures.
        string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
        r.Skip(2);
        List<(string name, object value)> parameters = new List<(string, object)>();
        while (!r.End)
        {
            string name = r.Chars(r.Byte());
            r.Skip(1);
            parameters.Add((name, r.Value()));
        }

        string sql;
        Dictionary<string, object> values = new Dictionary<string, object>();
        if (procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            sql = (string)parameters[0].value;
            parameters.RemoveRange(0, Math.Min(2, parameters.Count));
        }
        else if (!databases.Procedures.TryGetValue(procedure, out sql))
        {
            reply.Error(2812, "Could not find stored procedure '" + procedure + "'.");
            reply.Done(0xFE, DoneError, 0);
            return;
        }
        foreach ((string name, object value) in parameters)
            values[name] = value;
        // The SET options of a procedure or of sp_executesql last until it ends.
        bool callerFmtOnly = fmtOnly;
        bool done = Execute(sql, values, reply, 0xFF);
        fmtOnly = callerFmtOnly;
        if (done)
        {
            // The return status is always 0, whereas SQL Server sends the value of the procedure's
            // RETURN statement.
            reply.Byte(0x79);
            reply.Int(0);
            reply.Done(0xFE, 0, 0);
        }
        else
            reply.Done(0xFE, DoneError, 0);
    }

    /// <summary>
    /// Runs the statements of a batch or a procedure, each ending with its DONE token. A failing
    /// statement ends the batch with a TDS error and gives false.
    /// </summary>
    bool Execute(string sql, Dictionary<string, object> parameters, Tds reply, byte doneToken)
    {
        int from = 0;
        foreach (Match option in Regex.Matches(sql + " ", @"\bSET\s+(\w+)\s+(ON|OFF)\s*;?", RegexOptions.IgnoreCase))
        {
            if (!ExecuteStatements(sql.Substring(from, option.Index - from), parameters, reply, doneToken))
                return false;
            if (option.Groups[1].Value.Equals("FMTONLY", StringComparison.OrdinalIgnoreCase))
                fmtOnly = option.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
            reply.Done(doneToken, DoneMore, 0);
            from = Math.Min(sql.Length, option.Index + option.Length);
        }
        return ExecuteStatements(sql.Substring(from), parameters, reply, doneToken);
    }

    bool ExecuteStatements(string sql, Dictionary<string, object> parameters, Tds reply, byte doneToken)
    {
        foreach (string statement in Regex.Split(sql, @";(?=(?:[^']*'[^']*')*[^']*$)"))
        {
            if (statement.Trim().Length == 0)
                continue;
            try
            {
                using SqliteCommand command = db.CreateCommand();
                command.CommandText = statement;
                foreach (KeyValuePair<string, object> parameter in parameters)
                    if (Regex.IsMatch(statement, Regex.Escape(parameter.Key) + @"\b", RegexOptions.IgnoreCase))
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                bool query = Regex.IsMatch(statement, @"^\s*SELECT\b", RegexOptions.IgnoreCase);
                if (!query)
                {
                    int changed = fmtOnly ? 0 : command.ExecuteNonQuery();
                    // Every statement that is not a SELECT is reported as an INSERT (0xC3),
                    // including UPDATE and DELETE, while SQL Server reports each statement's own
                    // command.
                    reply.Done(doneToken, (ushort)(DoneMore | (fmtOnly ? 0 : DoneCount)), changed, 0xC3);
                    continue;
                }
                using SqliteDataReader reader = command.ExecuteReader();
                List<char> types = reply.Columns(reader);
                long rows = 0;
                while (!fmtOnly && reader.Read())
                {
                    reply.Row(reader, types);
                    rows++;
                }
                reply.Done(doneToken, (ushort)(DoneMore | DoneCount), rows);
            }
            catch (Exception ex) when (ex is SqliteException || ex is InvalidOperationException || ex is FormatException)
            {
                // Every SQLite failure becomes error 50000 at severity 16, unlike SQL Server,
                // which gives each error its own number and severity.
                reply.Error(50000, ex.Message);
                return false;
            }
        }
        return true;
    }
}

/// <summary>Reads the values of an RPC request.</summary>
class Reader
{
    readonly byte[] data;
    int at;

    public Reader(byte[] data) { this.data = data; }
    public bool End => at >= data.Length;
    public void Skip(int n) { at += n; }
    public byte Byte() => data[at++];
    public int UShort() { at += 2; return BitConverter.ToUInt16(data, at - 2); }
    public int Int() { at += 4; return BitConverter.ToInt32(data, at - 4); }
    public string Chars(int n) { at += n * 2; return Encoding.Unicode.GetString(data, at - n * 2, n * 2); }

    /// <summary>A TYPE_INFO and its value: the types that SqlClient sends for the program's parameters.</summary>
    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: // INTN
            case 0x68: // BITN
            case 0x6D: // FLTN
                Skip(1);
                int length = Byte();
                if (length == 0)
                    return null;
                at += length;
                if (type == 0x68)
                    return data[at - 1] != 0;
                if (type == 0x6D)
                    return length == 8 ? BitConverter.ToDouble(data, at - 8) : BitConverter.ToSingle(data, at - 4);
                return length == 8 ? BitConverter.ToInt64(data, at - 8) : length == 4 ? BitConverter.ToInt32(data, at - 4) : length == 2 ? BitConverter.ToInt16(data, at - 2) : data[at - 1];
            case 0xE7: // NVARCHAR
            case 0xA7: // VARCHAR
            case 0xEF: // NCHAR
                int max = UShort();
                Skip(5);
                Encoding encoding = type == 0xA7 ? Encoding.Latin1 : Encoding.Unicode;
                if (max == 0xFFFF)
                    return Plp(encoding);
                int size = UShort();
                if (size == 0xFFFF)
                    return null;
                at += size;
                return encoding.GetString(data, at - size, size);
            default:
                // Any other parameter type throws outside the statement handling, so Session.Run
                // logs it and closes the connection, whereas SQL Server accepts every TDS type.
                throw new FormatException("Unsupported parameter type " + type);
        }
    }

    string Plp(Encoding encoding)
    {
        long total = BitConverter.ToInt64(data, at);
        at += 8;
        if (total == -1)
            return null;
        MemoryStream text = new MemoryStream();
        for (int chunk = Int(); chunk > 0; chunk = Int())
        {
            text.Write(data, at, chunk);
            at += chunk;
        }
        return encoding.GetString(text.ToArray());
    }
}

/// <summary>Writes the tokens of a TDS reply.</summary>
class Tds
{
    /// <summary>Latin1_General_CI_AS, the collation of the server and of its text columns.</summary>
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    readonly MemoryStream buffer = new MemoryStream();

    public byte[] ToArray() => buffer.ToArray();
    public void Byte(byte b) => buffer.WriteByte(b);
    public void Bytes(byte[] b) => buffer.Write(b);
    public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));

    public void BVarchar(string s)
    {
        Byte((byte)s.Length);
        Bytes(Encoding.Unicode.GetBytes(s));
    }

    public void Token(byte token, Tds content)
    {
        Byte(token);
        UShort((int)content.buffer.Length);
        Bytes(content.ToArray());
    }

    public void EnvChange(byte type, string value, string old)
    {
        Tds change = new Tds();
        change.Byte(type);
        change.BVarchar(value);
        change.BVarchar(old);
        Token(0xE3, change);
    }

    /// <summary>A DONE token; its command is a SELECT (0xC1) unless told (0xC3, an INSERT).</summary>
    public void Done(byte token, ushort status, long rows, int command = 0xC1)
    {
        Byte(token);
        UShort(status);
        UShort(command);
        Long(rows);
    }

    public void Error(int number, string message)
    {
        Tds error = new Tds();
        error.Int(number);
        error.Byte(1);
        error.Byte(16);
        error.UShort(message.Length);
        error.Bytes(Encoding.Unicode.GetBytes(message));
        error.BVarchar("NORRIVEX");
        error.BVarchar("");
        // The line number is always 1, where SQL Server gives the line of the failing statement.
        error.Int(1);
        Token(0xAA, error);
    }

    /// <summary>
    /// COLMETADATA from the declared types of the columns: i int, l bigint, b bit, f float,
    /// s nvarchar(4000). Every column may hold NULL.
    /// </summary>
    public List<char> Columns(SqliteDataReader reader)
    {
        List<char> types = new List<char>();
        Byte(0x81);
        UShort(reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            string declared = reader.GetDataTypeName(i).ToLowerInvariant();
            // Any declared type outside these, such as a date or decimal column, is sent as text,
            // whatever its declared length, whereas SQL Server sends each column in its own type.
            char type = declared == "bit" ? 'b' : declared == "bigint" ? 'l' : declared.Contains("int") ? 'i'
                : declared == "float" || declared == "real" ? 'f' : 's';
            types.Add(type);
            Int(0);
            UShort(0x0001);
            switch (type)
            {
                case 'b': Bytes(new byte[] { 0x68, 1 }); break;
                case 'i': Bytes(new byte[] { 0x26, 4 }); break;
                case 'l': Bytes(new byte[] { 0x26, 8 }); break;
                case 'f': Bytes(new byte[] { 0x6D, 8 }); break;
                default: Byte(0xE7); UShort(8000); Bytes(Collation); break;
            }
            BVarchar(reader.GetName(i));
        }
        return types;
    }

    public void Row(SqliteDataReader reader, List<char> types)
    {
        Byte(0xD1);
        for (int i = 0; i < types.Count; i++)
        {
            object value = reader.GetValue(i);
            if (value is DBNull)
            {
                if (types[i] == 's') UShort(0xFFFF); else Byte(0);
                continue;
            }
            switch (types[i])
            {
                case 'b': Byte(1); Byte((byte)(Convert.ToInt64(value) != 0 ? 1 : 0)); break;
                case 'i': Byte(4); Int(Convert.ToInt32(value)); break;
                case 'l': Byte(8); Long(Convert.ToInt64(value)); break;
                case 'f': Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); break;
                default:
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    UShort(text.Length);
                    Bytes(text);
                    break;
            }
        }
    }
}
