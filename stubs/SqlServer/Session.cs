// Stand-in for Microsoft SQL Server (see Program.cs): one client connection. Logs the client on to
// PostgreSQL with its own user, password and database, and hands every batch, sp_executesql call,
// stored-procedure call and transaction request to PostgreSQL through Npgsql.
using System.Buffers.Binary;
using System.Data;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace StoreMan.Stubs.SqlServer;

sealed class Session
{
    static int _nextSpid = 51;
    static long _nextTransaction;
    static readonly object NameCaseLock = new();
    static bool _nameCaseLoaded;

    readonly TdsStream _io;
    readonly Settings _settings;
    NpgsqlConnection _pg;
    NpgsqlTransaction _tx;
    long _txDescriptor;
    bool _fmtOnly, _browse, _fmtOnlyUsed;
    string _database;

    public Session(TcpClient client, Settings settings)
    {
        _io = new TdsStream(client.GetStream()) { Spid = (ushort)Interlocked.Increment(ref _nextSpid) };
        _settings = settings;
    }

    public void Run()
    {
        try
        {
            // Requests are handled one at a time on this thread, so an Attention packet is read
            // only after the request before it has finished and been answered. Unlike SQL Server,
            // it cancels nothing and only gets a DONE with the attention flag.
            while (_io.Read(out byte type, out byte status, out byte[] payload))
            {
                if ((status & (TdsStream.StatusResetConnection | TdsStream.StatusResetConnectionSkipTran)) != 0)
                    ResetConnection((status & TdsStream.StatusResetConnectionSkipTran) == 0);
                var w = new TdsWriter();
                if (_resetAck) { w.EnvChangeBinary(18, Array.Empty<byte>(), Array.Empty<byte>()); _resetAck = false; }
                switch (type)
                {
                    case TdsStream.PreLogin: _io.Write(TdsStream.TabularResult, PreLoginResponse(payload)); continue;
                    case TdsStream.Login7:
                        if (!Login(payload, w)) { _io.Write(TdsStream.TabularResult, w.ToArray()); return; }
                        break;
                    case TdsStream.SqlBatch: Batch(payload, w); break;
                    case TdsStream.Rpc: Rpc(payload, w); break;
                    case TdsStream.TransactionManager: TransactionRequest(payload, w); break;
                    case TdsStream.Attention: w.Done(TdsWriter.TokDone, TdsWriter.DoneAttn, 0, 0); break;
                    default: return;
                }
                _io.Write(TdsStream.TabularResult, w.ToArray());
                // The client turns FMTONLY/NO_BROWSETABLE on before a schema query but (Mono) never sends
                // the "OFF" afterwards: they last for the one request that ran a statement under them.
                if (_fmtOnlyUsed) _fmtOnly = _browse = _fmtOnlyUsed = false;
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine($"session {_io.Spid}: {e}"); }
        finally
        {
            try { _tx?.Rollback(); } catch { }
            _pg?.Dispose();
        }
    }

    bool _resetAck;

    /// <summary>
    /// Unlike SQL Server's connection reset, this resets only the transaction (unless the
    /// skip-transaction bit is set) and the FMTONLY and NO_BROWSETABLE flags. SET options,
    /// temporary tables and other state of the PostgreSQL connection are kept, and the
    /// acknowledgement goes out at the head of the next reply.
    /// </summary>
    void ResetConnection(bool rollback)
    {
        if (rollback && _tx != null) { try { _tx.Rollback(); } catch { } _tx = null; }
        _fmtOnly = _browse = false;
        _resetAck = true;
    }

    // ---------- pre-login and login ----------

    static byte[] PreLoginResponse(byte[] request)
    {
        var options = new List<(byte token, byte[] data)>
        {
            (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }), // version 11.0.3128
            (1, new byte[] { 2 }),                         // encryption not supported
            (2, new byte[] { 0 }),
            (3, new byte[4]),
            (4, new byte[] { 0 })                          // no MARS
        };
        var w = new TdsWriter();
        int offset = options.Count * 5 + 1;
        foreach (var (token, data) in options)
        {
            w.Byte(token);
            w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
            w.Byte((byte)(data.Length >> 8)); w.Byte((byte)data.Length);
            offset += data.Length;
        }
        w.Byte(0xFF);
        foreach (var (_, data) in options) w.Raw(data);
        return w.ToArray();
    }

    bool Login(byte[] p, TdsWriter w)
    {
        var r = new TdsReader(p);
        uint tdsVersion = BinaryPrimitives.ReadUInt32LittleEndian(p.AsSpan(4));
        int packetSize = BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(8));
        string Field(int at)
        {
            int off = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at));
            int len = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at + 2));
            return Encoding.Unicode.GetString(p, off, len * 2);
        }
        string user = Field(40), database = Field(68);
        int pwOff = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(44)), pwLen = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(46));
        var pw = new byte[pwLen * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            int x = p[pwOff + i] ^ 0xA5;
            pw[i] = (byte)((x & 0x0F) << 4 | x >> 4);
        }
        string password = Encoding.Unicode.GetString(pw);
        // An empty database name in the login falls back to the configured default, not to the
        // login's own default database as in SQL Server, and the change is always reported as
        // coming from master.
        _database = string.IsNullOrEmpty(database) ? _settings.DefaultDatabase : database;
        var csb = new NpgsqlConnectionStringBuilder
        {
            Host = _settings.PgHost, Port = _settings.PgPort, Username = user, Password = password,
            Database = _database, Pooling = true, IncludeErrorDetail = true
        };
        try
        {
            _pg = new NpgsqlConnection(csb.ConnectionString);
            _pg.Open();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"login of '{user}' to '{_database}' failed: {e.Message}");
            // Any failure to open the PostgreSQL connection, including an unreachable server or a
            // missing database, is answered as SQL Server's login failure 18456, and the session
            // then ends.
            w.Message(true, 18456, 1, 14, $"Login failed for user '{user}'.");
            w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
            return false;
        }
        LoadNameCase();
        if (packetSize >= 512 && packetSize <= 32767) _io.PacketSize = packetSize;
        w.EnvChange(1, _database, "master");
        w.EnvChangeBinary(7, TdsType.DefaultCollation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        // The client's TDS version is echoed only if it is one of these four; any other version is
        // answered with 7.4.
        uint version = tdsVersion is 0x72090002 or 0x730A0003 or 0x730B0003 or 0x74000004 ? tdsVersion : 0x74000004;
        w.Token(0xAD, t =>
        {
            t.Byte(1);
            t.Byte((byte)(version >> 24)); t.Byte((byte)(version >> 16)); t.Byte((byte)(version >> 8)); t.Byte((byte)version);
            t.BVarChar("Microsoft SQL Server");
            t.Byte(11); t.Byte(0); t.Byte(0x0C); t.Byte(0x38);
        });
        w.EnvChange(4, _io.PacketSize.ToString(CultureInfo.InvariantCulture), "4096");
        w.Done(TdsWriter.TokDone, 0, 0, 0);
        return true;
    }

    void LoadNameCase()
    {
        lock (NameCaseLock)
        {
            if (_nameCaseLoaded) return;
            var keywords = new HashSet<string>();
            using (var c = new NpgsqlCommand("select word from pg_get_keywords()", _pg))
            using (var rd = c.ExecuteReader())
                while (rd.Read()) keywords.Add(rd.GetString(0));
            NameCase.Load(_settings.DatabaseDir, keywords);
            _nameCaseLoaded = true;
        }
    }

    // ---------- SQL batch ----------

    void Batch(byte[] payload, TdsWriter w)
    {
        var r = new TdsReader(payload);
        r.AllHeaders();
        string text = r.Unicode((payload.Length - r.Pos) / 2);
        var statements = Sql.Split(text);
        if (statements.Count == 0) { w.Done(TdsWriter.TokDone, 0, 0, 0); return; }
        for (int i = 0; i < statements.Count; i++)
        {
            bool last = i == statements.Count - 1;
            // Each statement of the batch goes to PostgreSQL on its own, and any error skips the
            // rest, even where SQL Server would go on with the next statement.
            if (!RunStatement(statements[i], null, w, TdsWriter.TokDone, last)) break;
        }
    }

    /// <summary>Runs one T-SQL statement and writes its results; false after an error (reported).</summary>
    bool RunStatement(string tsql, List<RpcParam> parameters, TdsWriter w, byte doneToken, bool last)
    {
        ushort more = last && doneToken == TdsWriter.TokDone ? (ushort)0 : TdsWriter.DoneMore;
        if (Sql.IsSetOption(tsql, out string option, out bool on))
        {
            if (_settings.Trace) Console.WriteLine($"session {_io.Spid}: {tsql}");
            if (option == "FMTONLY") _fmtOnly = on;
            else if (option == "NO_BROWSETABLE") _browse = on;
            w.Done(doneToken, more, 0, 0);
            return true;
        }
        string pgSql = Sql.Translate(tsql);
        if (_settings.Trace) Console.WriteLine($"session {_io.Spid}: {pgSql}" + (parameters == null ? "" :
            " -- " + string.Join(", ", parameters.Select(p => p.Name + "=" + (p.Value is DBNull ? "NULL" : TdsType.ToPgText(p.Value))))));
        var behavior = _fmtOnly ? CommandBehavior.SchemaOnly | (_browse ? CommandBehavior.KeyInfo : 0) : CommandBehavior.Default;
        _fmtOnlyUsed |= _fmtOnly;
        List<Result> results;
        try
        {
            try { results = Guarded(() => Execute(pgSql, parameters, behavior, false)); }
            catch (PostgresException e) when (e.SqlState == "42P08" && parameters != null)
            {
                results = Guarded(() => Execute(pgSql, parameters, behavior, true));
            }
        }
        catch (Exception e)
        {
            ReportError(e, w, doneToken);
            return false;
        }
        for (int i = 0; i < results.Count; i++)
            WriteResult(w, results[i], doneToken, (ushort)(more | (i < results.Count - 1 ? TdsWriter.DoneMore : 0)));
        return true;
    }

    /// <summary>Inside a transaction a failing statement is undone alone (SQL Server keeps the transaction).</summary>
    T Guarded<T>(Func<T> action)
    {
        if (_tx == null) return action();
        Exec("SAVEPOINT tds_statement");
        try
        {
            var result = action();
            Exec("RELEASE SAVEPOINT tds_statement");
            return result;
        }
        catch
        {
            Exec("ROLLBACK TO SAVEPOINT tds_statement");
            throw;
        }
    }

    void Exec(string sql)
    {
        using var c = new NpgsqlCommand(sql, _pg, _tx);
        c.ExecuteNonQuery();
    }

    sealed class Result
    {
        public string[] Names, TypeNames;
        public List<object[]> Rows = new();
        public long RecordsAffected;
        public bool HasColumns;
        public System.Collections.ObjectModel.ReadOnlyCollection<Npgsql.Schema.NpgsqlDbColumn> Schema;
    }

    List<Result> Execute(string pgSql, List<RpcParam> parameters, CommandBehavior behavior, bool typed = false)
    {
        var results = new List<Result>();
        using var cmd = new NpgsqlCommand(pgSql, _pg, _tx) { CommandTimeout = 0 };
        if (parameters != null) foreach (var p in parameters) cmd.Parameters.Add(ToNpgsql(p, typed));
        using var rd = cmd.ExecuteReader(behavior);
        do
        {
            var res = new Result { HasColumns = rd.FieldCount > 0 };
            if (res.HasColumns)
            {
                res.Names = new string[rd.FieldCount];
                res.TypeNames = new string[rd.FieldCount];
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    res.Names[i] = NameCase.Restore(rd.GetName(i));
                    res.TypeNames[i] = rd.GetDataTypeName(i);
                }
                if ((behavior & CommandBehavior.KeyInfo) != 0) res.Schema = rd.GetColumnSchema();
                while (rd.Read())
                {
                    var row = new object[rd.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        try { row[i] = rd.GetValue(i); }
                        catch (InvalidCastException) { row[i] = rd.GetFieldValue<string>(i); }
                    }
                    res.Rows.Add(row);
                }
                res.RecordsAffected = res.Rows.Count;
            }
            results.Add(res);
        } while (rd.NextResult());
        if (results.Count == 1 && !results[0].HasColumns) results[0].RecordsAffected = Math.Max(0, rd.RecordsAffected);
        return results;
    }

    // ---------- result sets ----------

    static TdsType ColumnType(string typeName, List<object[]> rows, int col)
    {
        string baseName = typeName, facets = null;
        int paren = typeName.IndexOf('(');
        if (paren > 0)
        {
            baseName = typeName.Substring(0, paren).Trim();
            facets = typeName.Substring(paren + 1, typeName.IndexOf(')') - paren - 1);
        }
        switch (baseName)
        {
            case "integer": return new TdsType { Code = TdsType.IntN, Length = 4 };
            case "bigint":
                // SQL Server describes a column by its declared type, but here a bigint column is
                // sent as a 4-byte int whenever every returned value fits, so its type can change
                // from one result to the next. For example, values 5 and 7 give int, while a value
                // of 3000000000 gives bigint.
                bool fits = rows.All(r => r[col] is not long l || l is >= int.MinValue and <= int.MaxValue);
                return new TdsType { Code = TdsType.IntN, Length = fits ? 4 : 8 };
            case "smallint": return new TdsType { Code = TdsType.IntN, Length = 2 };
            case "boolean": return new TdsType { Code = TdsType.BitN, Length = 1 };
            case "double precision": return new TdsType { Code = TdsType.FltN, Length = 8 };
            case "real": return new TdsType { Code = TdsType.FltN, Length = 4 };
            case "money": return new TdsType { Code = TdsType.MoneyN, Length = 8 };
            case "numeric":
            {
                byte precision = 38, scale = 0;
                if (facets != null)
                {
                    var parts = facets.Split(',');
                    precision = byte.Parse(parts[0], CultureInfo.InvariantCulture);
                    if (parts.Length > 1) scale = byte.Parse(parts[1], CultureInfo.InvariantCulture);
                }
                else
                    foreach (var r in rows)
                        if (r[col] is decimal d) scale = Math.Max(scale, (byte)((decimal.GetBits(d)[3] >> 16) & 0xFF));
                return new TdsType { Code = TdsType.DecimalN, Length = 17, Precision = precision, Scale = Math.Min(scale, (byte)18) };
            }
            // Dates and all kinds of timestamps go out as the 8-byte datetime type, unlike SQL
            // Server, which has its own date and datetime2 types.
            case "timestamp without time zone": case "timestamp with time zone": case "date": case "timestamp":
                return new TdsType { Code = TdsType.DateTimN, Length = 8 };
            case "bytea": return new TdsType { Code = TdsType.BigVarBinary, Length = 0xFFFF };
            case "uuid": return new TdsType { Code = TdsType.Guid, Length = 16 };
            case "character varying": case "character": case "varchar": case "bpchar":
                if (facets != null && int.TryParse(facets, out int n) && n <= 4000)
                    return new TdsType { Code = TdsType.NVarChar, Length = Math.Max(n, 1) * 2 };
                break;
        }
        return new TdsType { Code = TdsType.NVarChar, Length = 0xFFFF };
    }

    void WriteResult(TdsWriter w, Result res, byte doneToken, ushort status)
    {
        if (!res.HasColumns)
        {
            w.Done(doneToken, (ushort)(status | TdsWriter.DoneCount), 0, res.RecordsAffected);
            return;
        }
        var types = res.TypeNames.Select((t, i) => ColumnType(t, res.Rows, i)).ToArray();
        var schema = res.Schema;
        w.Byte(0x81);
        w.UShort((ushort)types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            // Without browse-mode key info, every column is reported as nullable and updatable
            // whatever its definition, whereas SQL Server always sends the real nullability.
            ushort flags = 0x01 | 0x08; // nullable, updatable
            if (schema != null)
            {
                if (schema[i].AllowDBNull == false) flags &= 0xFFFE;
                if (schema[i].IsAutoIncrement == true) flags |= 0x10;
            }
            w.Int(0); w.UShort(flags);
            types[i].WriteInfo(w, true);
            w.BVarChar(res.Names[i]);
        }
        if (schema != null) WriteBrowseInfo(w, res, schema);
        foreach (var row in res.Rows)
        {
            w.Byte(0xD1);
            for (int i = 0; i < types.Length; i++) types[i].WriteValue(w, row[i]);
        }
        w.Done(doneToken, (ushort)(status | TdsWriter.DoneCount), 0xC1, res.Rows.Count);
    }

    /// <summary>TABNAME and COLINFO: base table, base column and key of each column (browse mode).</summary>
    static void WriteBrowseInfo(TdsWriter w, Result res, IReadOnlyList<Npgsql.Schema.NpgsqlDbColumn> schema)
    {
        var tables = schema.Select(c => c.BaseTableName).Where(t => !string.IsNullOrEmpty(t)).Distinct().ToList();
        w.Token(0xA4, t =>
        {
            foreach (var table in tables) { t.Byte(1); t.UsVarChar(NameCase.Restore(table)); }
        });
        w.Token(0xA5, t =>
        {
            for (int i = 0; i < schema.Count; i++)
            {
                var c = schema[i];
                int table = string.IsNullOrEmpty(c.BaseTableName) ? 0 : tables.IndexOf(c.BaseTableName) + 1;
                string baseName = NameCase.Restore(c.BaseColumnName ?? "");
                bool different = table != 0 && !string.Equals(baseName, res.Names[i], StringComparison.OrdinalIgnoreCase);
                byte status = (byte)((table == 0 ? 0x04 : 0) | (c.IsKey == true ? 0x08 : 0) | (different ? 0x20 : 0));
                t.Byte((byte)(i + 1)); t.Byte((byte)table); t.Byte(status);
                if (different) t.BVarChar(baseName);
            }
        });
    }

    // ---------- errors ----------

    void ReportError(Exception e, TdsWriter w, byte doneToken)
    {
        var (number, text) = MapError(e);
        Console.Error.WriteLine($"session {_io.Spid}: error {number}: {text}");
        w.Message(true, number, 1, 16, text);
        // a batch or procedure stops at its first error; only DONEINPROC is followed by DONEPROC
        w.Done(doneToken, (ushort)(TdsWriter.DoneError | (doneToken == TdsWriter.TokDoneInProc ? TdsWriter.DoneMore : 0)), 0, 0);
    }

    (int, string) MapError(Exception e)
    {
        // Only these PostgreSQL errors get a matching SQL Server number. Every other error,
        // including one not raised by PostgreSQL, gets 50000, the number SQL Server gives to
        // messages raised by RAISERROR with text.
        if (e is not PostgresException pe) return (50000, e.Message);
        switch (pe.SqlState)
        {
            case PostgresErrorCodes.UniqueViolation:
                string kind = null;
                try
                {
                    using var c = new NpgsqlCommand("select contype::text from pg_constraint where conname = @n", _pg, _tx);
                    c.Parameters.AddWithValue("n", pe.ConstraintName ?? "");
                    kind = c.ExecuteScalar() as string;
                }
                catch { }
                return kind is "p" or "u"
                    ? (2627, $"Violation of {(kind == "p" ? "PRIMARY KEY" : "UNIQUE KEY")} constraint '{pe.ConstraintName}'. Cannot insert duplicate key in object 'dbo.{pe.TableName}'. {pe.Detail}")
                    : (2601, $"Cannot insert duplicate key row in object 'dbo.{pe.TableName}' with unique index '{pe.ConstraintName}'. {pe.Detail}");
            case PostgresErrorCodes.ForeignKeyViolation: return (547, pe.MessageText + " " + pe.Detail);
            case PostgresErrorCodes.NotNullViolation: return (515, $"Cannot insert the value NULL into column '{pe.ColumnName}', table '{pe.TableName}'.");
            case PostgresErrorCodes.UndefinedTable: return (208, "Invalid object name: " + pe.MessageText);
            case PostgresErrorCodes.UndefinedColumn: return (207, "Invalid column name: " + pe.MessageText);
            case PostgresErrorCodes.UndefinedFunction: return (2812, pe.MessageText);
            case PostgresErrorCodes.DivisionByZero: return (8134, "Divide by zero error encountered.");
            case PostgresErrorCodes.RaiseException: return (50000, pe.MessageText);
        }
        return (50000, $"{pe.SqlState}: {pe.MessageText}");
    }

    // ---------- RPC: sp_executesql and stored procedures ----------

    sealed class RpcParam
    {
        public string Name;
        public bool Output;
        public TdsType Type;
        public object Value;
    }

    void Rpc(byte[] payload, TdsWriter w)
    {
        var r = new TdsReader(payload);
        r.AllHeaders();
        ushort nameLen = r.UShort();
        string proc = null;
        int procId = 0;
        if (nameLen == 0xFFFF) procId = r.UShort(); else proc = r.Unicode(nameLen);
        r.UShort(); // option flags
        var ps = new List<RpcParam>();
        while (!r.AtEnd && payload[r.Pos] != 0xFF && payload[r.Pos] != 0x80)
        {
            var p = new RpcParam { Name = r.BVarChar() };
            p.Output = (r.Byte() & 0x01) != 0;
            p.Type = TdsType.Read(r);
            p.Value = p.Type.ReadValue(r);
            ps.Add(p);
        }
        _fmtOnlyUsed |= _fmtOnly;
        // Only the well-known procedure id of sp_executesql is accepted; a call by any other id is
        // refused with error 2812.
        if (procId == 10 || proc != null && proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            ExecuteSql(ps, w);
        else if (proc != null)
            StoredProcedure(proc, ps, w);
        else
        {
            w.Message(true, 2812, 62, 16, $"Procedure id {procId} is not supported by this stand-in.");
            w.Done(TdsWriter.TokDoneProc, TdsWriter.DoneError, 0, 0);
        }
    }

    /// <summary>
    /// Parameters go untyped, like literals, so PostgreSQL takes the type from where they stand (as SQL
    /// Server converts implicitly); typed (from the declared TDS type) only where that can't be inferred.
    /// </summary>
    static NpgsqlParameter ToNpgsql(RpcParam p, bool typed)
    {
        string name = p.Name.TrimStart('@');
        object value = p.Value ?? DBNull.Value;
        if (p.Type.IsBinary || value is byte[]) return new NpgsqlParameter(name, NpgsqlDbType.Bytea) { Value = value };
        if (!typed) return new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = value is DBNull ? value : TdsType.ToPgText(value) };
        var dbType = p.Type.Code switch
        {
            TdsType.IntN or TdsType.Int1 or TdsType.Int2 or TdsType.Int4 => p.Type.Length == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer,
            TdsType.Int8 => NpgsqlDbType.Bigint,
            TdsType.BitN or TdsType.Bit => NpgsqlDbType.Boolean,
            TdsType.FltN or TdsType.Flt8 => NpgsqlDbType.Double,
            TdsType.DecimalN or TdsType.NumericN or TdsType.MoneyN or TdsType.Money => NpgsqlDbType.Numeric,
            TdsType.DateTimN or TdsType.DateTime or TdsType.DateTime2N => NpgsqlDbType.Timestamp,
            TdsType.DateN => NpgsqlDbType.Date,
            TdsType.Guid => NpgsqlDbType.Uuid,
            _ => NpgsqlDbType.Text
        };
        if (value is long l && dbType == NpgsqlDbType.Integer) value = (int)l;
        if (value is float f) value = (double)f;
        return new NpgsqlParameter(name, dbType) { Value = value };
    }

    void ExecuteSql(List<RpcParam> ps, TdsWriter w)
    {
        string text = ps.Count > 0 ? ps[0].Value as string ?? "" : "";
        // The parameter declaration string that sp_executesql takes as its second argument is
        // skipped. Unlike SQL Server, which types the parameters by it, this code passes the
        // values on as untyped text and lets PostgreSQL infer each type.
        var parameters = ps.Skip(2).ToList();
        foreach (var stmt in Sql.Split(text))
            if (!RunStatement(stmt, parameters, w, TdsWriter.TokDoneInProc, false))
            {
                w.Done(TdsWriter.TokDoneProc, TdsWriter.DoneError, 0, 0);
                return;
            }
        w.Byte(0x79); w.Int(0); // RETURNSTATUS 0
        w.Done(TdsWriter.TokDoneProc, 0, 0, 0);
    }

    sealed class ProcInfo
    {
        public string Name;
        public bool IsProcedure, ReturnsSet;
        public string ReturnType;
        public string[] ArgNames, ArgModes, ArgTypes;
    }

    ProcInfo FindProc(string name)
    {
        const string q = @"select p.proname::text, p.prokind = 'p', p.proretset, p.prorettype::regtype::text,
                coalesce(p.proargnames, '{}'), coalesce(p.proargmodes::text[], '{}'),
                coalesce(p.proallargtypes::regtype[]::text[], p.proargtypes::oid[]::regtype[]::text[])
            from pg_proc p join pg_namespace n on n.oid = p.pronamespace
            where lower(p.proname) = lower(@n) and n.nspname = any(current_schemas(false)) limit 1";
        using var c = new NpgsqlCommand(q, _pg, _tx);
        c.Parameters.AddWithValue("n", name);
        using var rd = c.ExecuteReader();
        if (!rd.Read()) return null;
        var info = new ProcInfo
        {
            Name = rd.GetString(0), IsProcedure = rd.GetBoolean(1), ReturnsSet = rd.GetBoolean(2), ReturnType = rd.GetString(3),
            ArgNames = rd.GetFieldValue<string[]>(4), ArgModes = rd.GetFieldValue<string[]>(5), ArgTypes = rd.GetFieldValue<string[]>(6)
        };
        if (info.ArgModes.Length == 0) info.ArgModes = info.ArgTypes.Select(_ => "i").ToArray();
        if (info.ArgNames.Length < info.ArgTypes.Length) info.ArgNames = info.ArgTypes.Select((_, i) => i < info.ArgNames.Length ? info.ArgNames[i] : "").ToArray();
        return info;
    }

    void StoredProcedure(string procName, List<RpcParam> ps, TdsWriter w)
    {
        string name = procName.Replace("[", "").Replace("]", "");
        if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
        var outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        var results = new List<Result>();
        try
        {
            var info = FindProc(name) ?? throw new ProcedureException(2812, $"Could not find stored procedure '{procName}'.");
            var args = new List<string>();
            var parameters = new List<RpcParam>();
            foreach (var p in ps)
            {
                string pn = p.Name.TrimStart('@');
                int idx = Array.FindIndex(info.ArgNames, a => a.Equals(pn, StringComparison.OrdinalIgnoreCase));
                if (idx < 0)
                    throw new ProcedureException(8145, $"{p.Name} is not a parameter for procedure {procName}.");
                if (info.ArgModes[idx] == "o") continue;
                args.Add($"\"{info.ArgNames[idx]}\" => @{"p" + parameters.Count}");
                parameters.Add(new RpcParam { Name = "p" + parameters.Count, Type = p.Type, Value = p.Value });
            }
            if (info.IsProcedure)
                for (int i = 0; i < info.ArgModes.Length; i++)
                    if (info.ArgModes[i] == "o") args.Add($"\"{info.ArgNames[i]}\" => NULL");
            string call = info.IsProcedure
                ? $"CALL \"{info.Name}\"({string.Join(", ", args)})"
                : $"SELECT * FROM \"{info.Name}\"({string.Join(", ", args)})";
            if (_settings.Trace) Console.WriteLine($"session {_io.Spid}: {call}");
            bool hasOutArgs = info.ArgModes.Any(m => m is "o" or "b") && !info.ArgModes.Contains("t");
            bool cursors = info.ReturnType == "refcursor" || info.ArgTypes.Where((t, i) => info.ArgModes[i] is "o" or "b").Contains("refcursor");
            bool ownTx = cursors && _tx == null;
            if (ownTx) Exec("BEGIN");
            try
            {
                Guarded(() =>
                {
                    var first = Execute(call, parameters, CommandBehavior.Default)[0];
                    if (info.ReturnType == "refcursor")
                        foreach (var row in first.Rows) results.AddRange(Execute($"FETCH ALL FROM \"{row[0]}\"", null, CommandBehavior.Default));
                    else if (hasOutArgs || info.IsProcedure)
                    {
                        if (first.HasColumns && first.Rows.Count > 0)
                            for (int i = 0; i < first.Names.Length; i++)
                            {
                                if (first.TypeNames[i] == "refcursor")
                                {
                                    if (first.Rows[0][i] is string cur)
                                        results.AddRange(Execute($"FETCH ALL FROM \"{cur}\"", null, CommandBehavior.Default));
                                }
                                else outputs[first.Names[i]] = first.Rows[0][i];
                            }
                    }
                    else if (info.ReturnType != "void") results.Add(first);
                    return 0;
                });
                if (ownTx) Exec("COMMIT");
            }
            catch
            {
                if (ownTx) Exec("ROLLBACK");
                throw;
            }
        }
        catch (Exception e)
        {
            if (e is ProcedureException pe) { w.Message(true, pe.Number, 1, 16, pe.Message, procName); w.Done(TdsWriter.TokDoneProc, TdsWriter.DoneError, 0, 0); }
            else ReportError(e, w, TdsWriter.TokDoneProc);
            return;
        }
        foreach (var res in results) WriteResult(w, res, TdsWriter.TokDoneInProc, TdsWriter.DoneMore);
        // The return status is always 0, unlike SQL Server, which sends the value the procedure
        // returned.
        w.Byte(0x79); w.Int(0);
        for (int i = 0; i < ps.Count; i++)
        {
            var p = ps[i];
            if (!p.Output) continue;
            // An OUTPUT parameter that the PostgreSQL routine gives no value for is sent back with
            // the value it came in with.
            object value = outputs.TryGetValue(p.Name.TrimStart('@'), out var v) ? v : p.Value;
            var type = ReturnType(p.Type);
            w.Byte(0xAC);
            w.UShort((ushort)i);
            w.BVarChar(p.Name);
            w.Byte(0x01);
            w.Int(0); w.UShort(0x01);
            type.WriteInfo(w, false);
            type.WriteValue(w, value);
        }
        w.Done(TdsWriter.TokDoneProc, 0, 0, 0);
    }

    /// <summary>The declared type of an OUTPUT parameter as it can be sent back (long types become MAX).</summary>
    static TdsType ReturnType(TdsType t) => t.Code switch
    {
        TdsType.Text => new TdsType { Code = TdsType.BigVarChar, Length = 0xFFFF, Collation = t.Collation },
        TdsType.NText => new TdsType { Code = TdsType.NVarChar, Length = 0xFFFF, Collation = t.Collation },
        TdsType.Image => new TdsType { Code = TdsType.BigVarBinary, Length = 0xFFFF },
        TdsType.Int1 or TdsType.Int2 or TdsType.Int4 or TdsType.Int8 => new TdsType { Code = TdsType.IntN, Length = t.Length },
        TdsType.Bit => new TdsType { Code = TdsType.BitN, Length = 1 },
        TdsType.Flt8 => new TdsType { Code = TdsType.FltN, Length = 8 },
        TdsType.Money => new TdsType { Code = TdsType.MoneyN, Length = 8 },
        TdsType.DateTime or TdsType.DateN or TdsType.DateTime2N => new TdsType { Code = TdsType.DateTimN, Length = 8 },
        _ => t
    };

    sealed class ProcedureException : Exception
    {
        public readonly int Number;
        public ProcedureException(int number, string message) : base(message) { Number = number; }
    }

    // ---------- transaction manager requests ----------

    void TransactionRequest(byte[] payload, TdsWriter w)
    {
        var r = new TdsReader(payload);
        r.AllHeaders();
        ushort request = r.UShort();
        try
        {
            switch (request)
            {
                case 5: // begin
                    Begin(w);
                    break;
                case 7: case 8: // commit, rollback
                {
                    string name = r.Unicode(r.Byte() / 2); // the client counts bytes here
                    bool beginNew = !r.AtEnd && (r.Byte() & 0x01) != 0;
                    if (_tx == null) throw new ProcedureException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    // A rollback that names a savepoint undoes only back to that savepoint and
                    // keeps the transaction open; a commit ignores the name, so it commits the
                    // whole transaction.
                    if (request == 8 && name.Length > 0)
                    {
                        _tx.Rollback(name);
                        break;
                    }
                    if (request == 7) _tx.Commit(); else _tx.Rollback();
                    _tx.Dispose(); _tx = null;
                    w.EnvChangeBinary(request == 7 ? (byte)9 : (byte)10, Array.Empty<byte>(), Descriptor());
                    if (beginNew) Begin(w);
                    break;
                }
                case 9: // save
                    if (_tx == null) throw new ProcedureException(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
                    _tx.Save(r.Unicode(r.Byte() / 2));
                    break;
                default:
                    throw new ProcedureException(50000, $"Transaction manager request {request} is not supported.");
            }
            w.Done(TdsWriter.TokDone, 0, 0, 0);
        }
        catch (Exception e)
        {
            var (number, text) = e is ProcedureException pe ? (pe.Number, pe.Message) : MapError(e);
            w.Message(true, number, 1, 16, text);
            w.Done(TdsWriter.TokDone, TdsWriter.DoneError, 0, 0);
        }
    }

    void Begin(TdsWriter w)
    {
        _tx = _pg.BeginTransaction();
        _txDescriptor = Interlocked.Increment(ref _nextTransaction);
        w.EnvChangeBinary(8, Descriptor(), Array.Empty<byte>());
    }

    byte[] Descriptor() => BitConverter.GetBytes(_txDescriptor);
}
