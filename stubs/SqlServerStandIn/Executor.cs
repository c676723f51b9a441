// Stands in for SQL Server (a TDS listener handing statements to PostgreSQL): this file runs a
// T-SQL batch statement by statement: DECLARE/SET/IF/WHILE/EXEC and stored procedures here,
// everything else translated and run by PostgreSQL. Procedures are kept in the table _tds_procs
// of each database and run through the same executor; BACKUP/RESTORE use pg_dump/pg_restore.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Npgsql;

class SqlErr : Exception
{
    public int Number; public byte Class;
    public SqlErr(int number, string msg, byte cls = 16) : base(msg) { Number = number; Class = cls; }
}

abstract class Node { }
class SimpleNode : Node { public List<Tok> Toks; }
class IfNode : Node { public List<Tok> Cond; public Node Then, Else; }
class WhileNode : Node { public List<Tok> Cond; public Node Body; }
class BlockNode : Node { public List<Node> Items = new List<Node>(); }

// Splits T-SQL (no semicolons needed) into statements, IF/ELSE, WHILE and BEGIN...END blocks.
class Parser
{
    readonly List<Tok> t; int p;
    static readonly HashSet<string> Starters = new HashSet<string> {
        "SELECT","INSERT","UPDATE","DELETE","DECLARE","SET","IF","ELSE","BEGIN","END","EXEC","EXECUTE","RETURN","WHILE",
        "CREATE","DROP","ALTER","TRUNCATE","PRINT","BACKUP","RESTORE","USE","COMMIT","ROLLBACK","BREAK","CONTINUE","GRANT" };
    Parser(List<Tok> toks) { t = toks; }

    public static BlockNode Parse(string sql)
    {
        var ps = new Parser(Lexer.Lex(sql));
        var b = new BlockNode();
        Node n;
        while ((n = ps.Stmt()) != null) b.Items.Add(n);
        return b;
    }

    void SkipWs() { while (p < t.Count && (t[p].Kind == K.Ws || t[p].IsOp(";"))) p++; }
    Tok PeekSig(int from) { for (int i = from; i < t.Count; i++) if (t[i].Kind != K.Ws) return t[i]; return null; }

    Node Stmt()
    {
        SkipWs();
        if (p >= t.Count) return null;
        var x = t[p];
        if (x.Is("if") || x.Is("while"))
        {
            p++;
            var cond = Simple(true);
            var body = Stmt();
            if (x.Is("while")) return new WhileNode { Cond = cond, Body = body };
            var n = new IfNode { Cond = cond, Then = body };
            int save = p;
            SkipWs();
            if (p < t.Count && t[p].Is("else")) { p++; n.Else = Stmt(); } else p = save;
            return n;
        }
        if (x.Is("begin"))
        {
            var nx = PeekSig(p + 1);
            if (nx == null || !(nx.Is("tran") || nx.Is("transaction") || nx.Is("distributed")))
            {
                p++;
                var b = new BlockNode();
                while (true)
                {
                    SkipWs();
                    if (p >= t.Count) break;
                    if (t[p].Is("end")) { p++; break; }
                    var s = Stmt();
                    if (s == null) break;
                    b.Items.Add(s);
                }
                return b;
            }
        }
        if (x.Is("end") || x.Is("else")) { p++; return new SimpleNode { Toks = new List<Tok>() }; }
        if (x.Is("create") || x.Is("alter"))
        {
            var nx = PeekSig(p + 1);
            if (nx != null && (nx.Is("proc") || nx.Is("procedure") || nx.Is("view") || nx.Is("function") || nx.Is("trigger")))
            {
                var all = t.GetRange(p, t.Count - p);
                p = t.Count;
                return new SimpleNode { Toks = all };
            }
        }
        return new SimpleNode { Toks = Simple(false) };
    }

    // Reads one simple statement (or an IF/WHILE condition) up to the next statement start.
    List<Tok> Simple(bool cond)
    {
        var r = new List<Tok>();
        string first = cond ? "" : t[p].U ?? "";
        if (!cond) r.Add(t[p++]);
        int depth = 0, cases = 0;
        bool sawSelect = false, sawValues = false, sawSet = false;
        Tok prev = r.Count > 0 ? r[0] : null;
        while (p < t.Count)
        {
            var x = t[p];
            if (x.Kind == K.Ws) { r.Add(x); p++; continue; }
            if (x.IsOp("(")) depth++;
            else if (x.IsOp(")")) depth--;
            else if (depth == 0)
            {
                if (x.IsOp(";")) { p++; break; }
                if (x.Kind == K.Word)
                {
                    string u = x.U;
                    if (u == "CASE") cases++;
                    else if (u == "END") { if (cases > 0) cases--; else break; }
                    else if (u == "ELSE") { if (cases == 0) break; }
                    else if (u == "VALUES") sawValues = true;
                    else if (Starters.Contains(u) && !(cond && r.Count == 0))
                    {
                        bool cont = false;
                        string pu = prev?.U;
                        if (u == "SELECT") cont = pu == "UNION" || pu == "ALL" || pu == "EXCEPT" || pu == "INTERSECT" || (first == "INSERT" && !sawSelect && !sawValues);
                        else if (u == "SET") cont = first == "UPDATE" && !sawSet;
                        else if (u == "INSERT" || u == "UPDATE" || u == "DELETE") cont = (first == "ALTER" || first == "CREATE") && (pu == "ON" || pu == "FOR" || pu == "AFTER" || pu == "OF" || pu == ",");
                        else if (u == "ALTER" || u == "DROP") cont = first == "ALTER";
                        else if (u == "EXEC" || u == "EXECUTE") cont = first == "INSERT" && !sawValues;
                        if (!cont) break;
                        if (u == "SELECT" && first == "INSERT") sawSelect = true;
                        if (u == "SET") sawSet = true;
                    }
                }
            }
            r.Add(x); p++;
            prev = x;
        }
        return r;
    }
}

class Var { public string Type; public object Value; }
class Scope
{
    public Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
    public bool InProc; public int? Return; public bool Break;
}
class ProcArg { public string Name; public object Value; public bool Output; public bool IsDefault; public byte[] TypeInfo; }

class Session
{
    public static string PgConn;
    public string Db;
    public NpgsqlConnection Pg;
    public TokenWriter Out = new TokenWriter();
    public bool NoCount;
    int rowCount;
    Dictionary<string, bool> numericCols;
    Dictionary<string, string> primaryKeys;
    public Action<string> OnUse;

    public void Use(string db)
    {
        db = db.ToLowerInvariant();
        if (Pg != null && Db == db) return;
        var b = new NpgsqlConnectionStringBuilder(PgConn) { Database = db };
        var c = new NpgsqlConnection(b.ConnectionString);
        try { c.Open(); }
        catch (PostgresException e) when (e.SqlState == "3D000") { c.Dispose(); throw new SqlErr(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.", 16); }
        Pg?.Dispose();
        Pg = c; Db = db; numericCols = null; primaryKeys = null;
        using (var cmd = new NpgsqlCommand("select to_regclass('_tds_procs') is null", Pg))
            if ((bool)cmd.ExecuteScalar() && db != "postgres") { Exec(PgSetup.Sql); Pg.ReloadTypes(); }
        OnUse?.Invoke(db);
    }

    void Exec(string sql) { using var cmd = new NpgsqlCommand(sql, Pg); cmd.ExecuteNonQuery(); }
    object Scalar(string sql)
    {
        using var cmd = new NpgsqlCommand(sql, Pg);
        var v = cmd.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    bool IsNumericColumn(string name)
    {
        if (numericCols == null)
        {
            numericCols = new Dictionary<string, bool>();
            using var cmd = new NpgsqlCommand("select lower(column_name), bool_and(data_type in ('integer','smallint','bigint','numeric','real','double precision','boolean')) from information_schema.columns where table_schema='public' group by 1", Pg);
            using var r = cmd.ExecuteReader();
            while (r.Read()) numericCols[r.GetString(0)] = r.GetBoolean(1);
        }
        return numericCols.TryGetValue(name, out bool b) && b;
    }

    string PrimaryKey(string table)
    {
        if (primaryKeys == null)
        {
            primaryKeys = new Dictionary<string, string>();
            using var cmd = new NpgsqlCommand(@"select c.relname::text, string_agg(quote_ident(a.attname), ',' order by array_position(i.indkey::int2[], a.attnum))
                from pg_index i join pg_class c on c.oid = i.indrelid join pg_attribute a on a.attrelid = c.oid and a.attnum = any(i.indkey)
                where i.indisprimary and c.relnamespace = 'public'::regnamespace group by c.relname", Pg);
            using var r = cmd.ExecuteReader();
            while (r.Read()) primaryKeys[r.GetString(0)] = r.GetString(1);
        }
        return primaryKeys.TryGetValue(table, out var pk) ? pk : null;
    }

    // ---- entry points -------------------------------------------------------------------

    // A SQL batch (or sp_executesql): results and errors go to Out.
    public void Batch(string sql, Scope scope)
    {
        try { Run(Parser.Parse(sql), scope ?? new Scope()); }
        catch (SqlErr e) { Error(e); }
        Out.FinishDone();
    }

    // An RPC call of a stored procedure by name.
    public void CallProc(string name, List<ProcArg> args)
    {
        int status = 0;
        var outs = new List<(ProcArg, object)>();
        try { status = RunProc(name, args, outs); }
        catch (SqlErr e) { Error(e); status = -6; }
        foreach (var (a, v) in outs) Out.ReturnValue(a, v);
        Out.ReturnStatus(status);
        Out.Done(TokenWriter.DONEPROC, 0, 0xE0, 0);
        Out.FinishDone();
    }

    void Error(SqlErr e)
    {
        Out.Error(e.Number, e.Class, e.Message, Db);
        Out.Done(TokenWriter.DONE, TokenWriter.DONE_ERROR | TokenWriter.DONE_MORE, 0, 0);
    }

    // ---- statements ---------------------------------------------------------------------

    void Run(Node n, Scope s)
    {
        if (s.Return != null || s.Break) return;
        switch (n)
        {
            case BlockNode b:
                foreach (var i in b.Items) { Run(i, s); if (s.Return != null || s.Break) break; }
                break;
            case IfNode f:
                if (Cond(f.Cond, s)) Run(f.Then, s); else if (f.Else != null) Run(f.Else, s);
                break;
            case WhileNode w:
                // The loop ends after 1,000,000 passes even if its condition still holds. SQL
                // Server puts no such limit on WHILE.
                for (int guard = 0; guard < 1000000 && Cond(w.Cond, s); guard++)
                {
                    Run(w.Body, s);
                    if (s.Break) { s.Break = false; break; }
                    if (s.Return != null) break;
                }
                break;
            case SimpleNode sn:
                Simple(sn.Toks, s);
                break;
        }
    }

    bool Cond(List<Tok> cond, Scope s)
    {
        string e = Translator.Translate(Subst(cond, s), IsNumericColumn);
        return Convert.ToInt32(Query("SELECT CASE WHEN " + e + " THEN 1 ELSE 0 END")) == 1;
    }

    object Eval(List<Tok> expr, Scope s)
    {
        var sig = Lexer.Sig(expr);
        if (sig.Count == 1)
        {
            var x = sig[0];
            if (x.Kind == K.Str) return x.Val;
            if (x.Kind == K.Var && !x.Text.StartsWith("@@")) return Get(s, x.Text).Value;
            if (x.Is("null")) return null;
            if (x.Kind == K.Num) return x.Text.Contains('.') ? decimal.Parse(x.Text, CultureInfo.InvariantCulture) : (object)long.Parse(x.Text);
        }
        return Query("SELECT " + Translator.Translate(Subst(expr, s), IsNumericColumn));
    }

    object Query(string sql)
    {
        try { return Scalar(sql); }
        catch (PostgresException e) { throw Map(e); }
    }

    Var Get(Scope s, string name)
    {
        if (s.Vars.TryGetValue(name, out var v)) return v;
        throw new SqlErr(137, "Must declare the scalar variable \"" + name + "\".", 15);
    }

    // Replaces @variables with literals.
    List<Tok> Subst(List<Tok> toks, Scope s)
    {
        var r = new List<Tok>(toks.Count);
        foreach (var x in toks)
        {
            if (x.Kind != K.Var) { r.Add(x); continue; }
            string u = x.Text.ToUpperInvariant();
            if (u == "@@IDENTITY") r.Add(x);
            else if (u == "@@ROWCOUNT") r.Add(new Tok(K.Num, rowCount.ToString()));
            else if (u == "@@ERROR" || u == "@@TRANCOUNT") r.Add(new Tok(K.Num, "0"));
            else if (u == "@@SPID") r.Add(new Tok(K.Num, "51"));
            else if (u == "@@VERSION") r.Add(Tok.S("Microsoft SQL Server stand-in on PostgreSQL"));
            else
            {
                var v = Get(s, x.Text).Value;
                if (v is string str) r.Add(Tok.S(str));
                else if (v is int || v is long || v is short || v is byte || v is decimal) r.Add(new Tok(K.Num, Translator.Lit(v)));
                else r.Add(new Tok(K.Op, Translator.Lit(v)));
            }
        }
        return r;
    }

    void Simple(List<Tok> toks, Scope s)
    {
        var sig = Lexer.Sig(toks);
        if (sig.Count == 0) return;
        string k0 = sig[0].U ?? "", k1 = sig.Count > 1 ? sig[1].U ?? "" : "";
        // Until USE picks a database, only USE and statements whose second word is DATABASE run
        // here. SQL Server always opens a connection in the login's default database.
        if (Pg == null && k0 != "USE" && k1 != "DATABASE") throw new SqlErr(911, "No database selected (USE a database first).");
        switch (k0)
        {
            case "DECLARE":
                foreach (var part in Lexer.SplitCommas(Lexer.Sig(toks.Skip(1))))
                {
                    int i = 1;
                    if (part.Count > 1 && part[1].Is("as")) i = 2;
                    int eq = part.FindIndex(x => x.IsOp("="));
                    string type = Lexer.Join(part.GetRange(i, (eq < 0 ? part.Count : eq) - i).Select(x => new Tok(x.Kind, x.Text + " "))).Trim();
                    var v = new Var { Type = type };
                    s.Vars[part[0].Text] = v;
                    if (eq > 0) v.Value = Coerce(Eval(part.GetRange(eq + 1, part.Count - eq - 1), s), type);
                }
                return;
            case "SET":
                if (sig.Count > 2 && sig[1].Kind == K.Var && sig[2].IsOp("="))
                {
                    var v = Get(s, sig[1].Text);
                    v.Value = Coerce(Eval(sig.GetRange(3, sig.Count - 3), s), v.Type);
                    return;
                }
                if (k1 == "NOCOUNT") { NoCount = sig[2].Is("on"); return; }
                // SET IDENTITY_INSERT ON does nothing here. At OFF, FixIdentity moves the table's
                // identity sequences past the highest id, so ids 1..40 make the next one 41. SQL
                // Server instead moves the identity on as each larger explicit value is inserted.
                if (k1 == "IDENTITY_INSERT") { if (sig[sig.Count - 1].Is("off")) FixIdentity(Translator.Name(sig[sig.Count - 2])); return; }
                return; // other SET options have no PostgreSQL counterpart that the site needs
            // Here PRINT sends no message and ROLLBACK undoes nothing, because no transaction is
            // ever opened. SQL Server does both.
            case "PRINT": case "COMMIT": case "ROLLBACK": case "GRANT": return;
            case "BEGIN": return; // BEGIN TRAN: every statement commits on its own here
            case "BREAK": s.Break = true; return;
            case "RETURN":
                s.Return = sig.Count > 1 ? Convert.ToInt32(Eval(sig.GetRange(1, sig.Count - 1), s)) : 0;
                return;
            case "USE":
                Use(Translator.Name(sig[1]));
                return;
            case "EXEC": case "EXECUTE":
                ExecStmt(sig, s);
                return;
            case "BACKUP": case "RESTORE":
                BackupRestore(sig, k0 == "BACKUP");
                Done(0, 0);
                return;
            case "CREATE": case "ALTER": case "DROP":
                if (Ddl(toks, sig, s)) { numericCols = null; primaryKeys = null; return; }
                numericCols = null; primaryKeys = null;
                break;
            case "SELECT":
                if (sig.Count > 2 && sig[1].Kind == K.Var && sig[2].IsOp("=")) { SelectAssign(sig, s); return; }
                break;
        }
        string pg = Translator.Translate(Subst(toks, s), IsNumericColumn, PrimaryKey);
        byte cmd = k0 == "SELECT" ? (byte)0xC1 : k0 == "INSERT" ? (byte)0xC3 : k0 == "DELETE" ? (byte)0xC4 : k0 == "UPDATE" ? (byte)0xC5 : (byte)0;
        RunPg(pg, cmd);
    }

    void Done(byte cmd, long count, bool hasCount = false)
    {
        ushort st = TokenWriter.DONE_MORE;
        if (hasCount && !NoCount) st |= TokenWriter.DONE_COUNT;
        Out.Done(Out.InProc > 0 ? TokenWriter.DONEINPROC : TokenWriter.DONE, st, cmd, count);
    }

    void RunPg(string sql, byte curCmd)
    {
        try
        {
            using var cmd = new NpgsqlCommand(sql, Pg);
            using var r = cmd.ExecuteReader();
            do
            {
                if (r.FieldCount > 0)
                {
                    long n = Out.ResultSet(r);
                    rowCount = (int)n;
                    Done(0xC1, n, true);
                }
                else
                {
                    rowCount = Math.Max(0, r.RecordsAffected);
                    Done(curCmd, rowCount, r.RecordsAffected >= 0 && curCmd != 0);
                }
            } while (r.NextResult());
        }
        catch (PostgresException e) { throw Map(e); }
        catch (NpgsqlException e) { throw new SqlErr(50000, e.Message); }
        catch (InvalidCastException e) { throw new SqlErr(50000, e.Message); }
        catch (OverflowException e) { throw new SqlErr(8115, e.Message); }
    }

    static SqlErr Map(PostgresException e)
    {
        // Only these PostgreSQL states map to SQL Server error numbers; every other state becomes
        // 50000. The message is PostgreSQL's own text with its hint, not SQL Server's wording, so
        // clients that match on message text see different words.
        int n = e.SqlState switch { "42P01" => 208, "42703" => 207, "23505" => 2627, "23502" => 515, "22P02" => 245, "22001" => 8152, "42601" => 102, "42883" => 402, _ => 50000 };
        return new SqlErr(n, e.MessageText + (e.Hint != null ? " (" + e.Hint + ")" : ""));
    }

    void SelectAssign(List<Tok> sig, Scope s)
    {
        // SELECT @a = expr, @b = expr [FROM ...]
        int from = sig.Count, d = 0;
        for (int i = 1; i < sig.Count; i++)
        {
            if (sig[i].IsOp("(")) d++; else if (sig[i].IsOp(")")) d--;
            else if (d == 0 && (sig[i].Is("from") || sig[i].Is("where") || sig[i].Is("order"))) { from = i; break; }
        }
        var targets = new List<string>();
        var sel = new List<Tok> { Tok.W("SELECT") };
        foreach (var item in Lexer.SplitCommas(sig.GetRange(1, from - 1)))
        {
            if (sel.Count > 1) sel.Add(Tok.O(","));
            targets.Add(item[0].Text);
            sel.AddRange(item.Skip(2));
        }
        sel.AddRange(sig.Skip(from));
        string pg = Translator.Translate(Subst(sel, s), IsNumericColumn, PrimaryKey);
        try
        {
            using var cmd = new NpgsqlCommand(pg, Pg);
            using var r = cmd.ExecuteReader();
            int rows = 0;
            while (r.Read())
            {
                rows++;
                for (int i = 0; i < targets.Count; i++) { var v = Get(s, targets[i]); v.Value = Coerce(r.IsDBNull(i) ? null : r.GetValue(i), v.Type); }
            }
            rowCount = rows;
        }
        catch (PostgresException e) { throw Map(e); }
    }

    // ---- EXEC ---------------------------------------------------------------------------

    void ExecStmt(List<Tok> sig, Scope s)
    {
        int i = 1;
        if (sig[i].IsOp("("))
        {
            int c = Lexer.Match(sig, i);
            var str = Eval(sig.GetRange(i + 1, c - i - 1), s) as string ?? "";
            Out.InProc++;
            try { Run(Parser.Parse(str), new Scope()); } finally { Out.InProc--; }
            return;
        }
        Var retVar = null;
        if (sig[i].Kind == K.Var && sig[i + 1].IsOp("=")) { retVar = Get(s, sig[i].Text); i += 2; }
        var nameToks = new List<Tok>();
        while (i < sig.Count && (sig[i].IsName || sig[i].IsOp("."))) nameToks.Add(sig[i++]);
        string name = string.Concat(nameToks.Select(x => x.IsOp(".") ? "." : Translator.Name(x)));
        var args = new List<ProcArg>();
        var outVars = new Dictionary<ProcArg, string>();
        if (i < sig.Count)
            foreach (var part in Lexer.SplitCommas(sig.GetRange(i, sig.Count - i)))
            {
                var a = new ProcArg();
                int st = 0, end = part.Count;
                if (part.Count > 2 && part[0].Kind == K.Var && part[1].IsOp("=")) { a.Name = part[0].Text; st = 2; }
                if (end > st + 1 && (part[end - 1].Is("output") || part[end - 1].Is("out"))) { a.Output = true; end--; }
                var expr = part.GetRange(st, end - st);
                if (expr.Count == 1 && expr[0].Is("default")) a.IsDefault = true;
                else a.Value = Eval(expr, s);
                if (a.Output && expr.Count == 1 && expr[0].Kind == K.Var) outVars[a] = expr[0].Text;
                args.Add(a);
            }
        var outs = new List<(ProcArg, object)>();
        Out.InProc++;
        int status;
        try { status = RunProc(name, args, outs); } finally { Out.InProc--; }
        foreach (var (a, v) in outs) if (outVars.TryGetValue(a, out var vn)) { var tv = Get(s, vn); tv.Value = Coerce(v, tv.Type); }
        if (retVar != null) retVar.Value = status;
    }

    class ParamDecl { public string Name, Type; public List<Tok> Default; public bool Output; }

    static List<ParamDecl> ParseParams(string text)
    {
        var sig = Lexer.Sig(Lexer.Lex(text));
        if (sig.Count > 0 && sig[0].IsOp("(") && Lexer.Match(sig, 0) == sig.Count - 1) sig = sig.GetRange(1, sig.Count - 2);
        var r = new List<ParamDecl>();
        foreach (var part in Lexer.SplitCommas(sig))
        {
            if (part.Count == 0) continue;
            var d = new ParamDecl { Name = part[0].Text };
            int i = 1, end = part.Count;
            if (i < end && part[i].Is("as")) i++;
            while (end > i && (part[end - 1].Is("output") || part[end - 1].Is("out") || part[end - 1].Is("readonly"))) { if (!part[end - 1].Is("readonly")) d.Output = true; end--; }
            int eq = part.FindIndex(i, end - i, x => x.IsOp("="));
            d.Type = string.Join(" ", part.GetRange(i, (eq < 0 ? end : eq) - i).Select(x => x.Text));
            if (eq > 0) d.Default = part.GetRange(eq + 1, end - eq - 1);
            r.Add(d);
        }
        return r;
    }

    static string ProcName(string name)
    {
        name = name.ToLowerInvariant().Replace("[", "").Replace("]", "");
        if (name.StartsWith("dbo.")) name = name.Substring(4);
        int semi = name.IndexOf(';');
        return semi >= 0 ? name.Substring(0, semi) : name;
    }

    int RunProc(string name, List<ProcArg> args, List<(ProcArg, object)> outs)
    {
        name = ProcName(name);
        string ptext, body;
        using (var cmd = new NpgsqlCommand("select params, body from _tds_procs where name=@n", Pg))
        {
            cmd.Parameters.AddWithValue("n", name);
            using var r = cmd.ExecuteReader();
            // Procedures are looked up only in _tds_procs of the current database. A system
            // procedure SQL Server provides gives error 2812 here unless a row of that name
            // exists.
            if (!r.Read()) throw new SqlErr(2812, "Could not find stored procedure '" + name + "'.");
            ptext = r.GetString(0); body = r.GetString(1);
        }
        var decls = ParseParams(ptext);
        var scope = new Scope { InProc = true };
        var bound = new Dictionary<string, ProcArg>(StringComparer.OrdinalIgnoreCase);
        int pos = 0;
        foreach (var a in args)
        {
            ParamDecl d = a.Name != null ? decls.FirstOrDefault(x => x.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)) : (pos < decls.Count ? decls[pos] : null);
            pos++;
            if (d == null) throw new SqlErr(8144, a.Name != null ? "@" + a.Name.TrimStart('@') + " is not a parameter for procedure " + name + "." : "Procedure or function " + name + " has too many arguments specified.");
            bound[d.Name] = a;
        }
        foreach (var d in decls)
        {
            object v;
            if (bound.TryGetValue(d.Name, out var a) && !a.IsDefault) v = a.Value;
            else if (d.Default != null) v = Eval(d.Default, new Scope());
            else throw new SqlErr(201, "Procedure or function '" + name + "' expects parameter '" + d.Name + "', which was not supplied.");
            scope.Vars[d.Name] = new Var { Type = d.Type, Value = Coerce(v, d.Type) };
        }
        bool saveNoCount = NoCount;
        try { Run(Parser.Parse(body), scope); }
        finally { NoCount = saveNoCount; }
        foreach (var d in decls)
            if (d.Output && bound.TryGetValue(d.Name, out var a) && a.Output) outs.Add((a, scope.Vars[d.Name].Value));
        return scope.Return ?? 0;
    }

    // Converts a value to a declared T-SQL type, as assignment to a variable does.
    static object Coerce(object v, string type)
    {
        if (v == null || v is DBNull) return null;
        var tt = Lexer.Sig(Lexer.Lex(type));
        if (tt.Count == 0) return v;
        string t = Translator.Name(tt[0]);
        int len = -1;
        if (tt.Count > 2 && tt[1].IsOp("(") && int.TryParse(tt[2].Text, out int l)) len = l;
        var ci = CultureInfo.InvariantCulture;
        try
        {
            switch (t)
            {
                case "int": case "integer": case "smallint": case "tinyint": case "bigint":
                    if (v is string s1) return long.Parse(s1.Trim(), ci);
                    if (v is bool b1) return b1 ? 1L : 0L;
                    // A datetime assigned to an integer type stays a DateTime here. SQL Server
                    // converts it to a count of days from 1900-01-01.
                    if (v is DateTime) return v;
                    // Every integer type gives a long with no range check. For example, 300
                    // assigned to a tinyint stays 300 here, where SQL Server raises an arithmetic
                    // overflow error.
                    return Convert.ToInt64(Math.Truncate(Convert.ToDecimal(v, ci)));
                case "bit":
                    if (v is string s2) return s2.Trim() == "1" || s2.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
                    return Convert.ToDecimal(v, ci) != 0;
                case "float": case "real": return Convert.ToDouble(v, ci);
                case "decimal": case "numeric": case "money": case "smallmoney": return Convert.ToDecimal(v is string s3 ? s3.Trim() : v, ci);
                case "datetime": case "smalldatetime": case "date": case "datetime2":
                    if (v is string s4) return DateTime.Parse(s4, ci);
                    return v;
                case "char": case "nchar": case "varchar": case "nvarchar": case "text": case "ntext": case "sysname":
                    // A datetime becomes "yyyy-MM-dd HH:mm:ss" text, such as 2020-01-05 13:04:00.
                    // SQL Server's default conversion of a datetime to a character type uses the
                    // form "Jan  5 2020  1:04PM".
                    string str = v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss", ci) : v is bool bb ? (bb ? "1" : "0") : Convert.ToString(v, ci);
                    if (len < 0 && (t == "varchar" || t == "nvarchar" || t == "char" || t == "nchar") && !(tt.Count > 2 && tt[2].Is("max"))) len = tt.Count > 1 ? len : 1;
                    if (len >= 0 && str.Length > len) str = str.Substring(0, len);
                    return str;
                default: return v;
            }
        }
        catch (FormatException) { throw new SqlErr(245, "Conversion failed when converting the value '" + v + "' to data type " + t + "."); }
    }

    // ---- DDL the stand-in handles itself -----------------------------------------------------

    bool Ddl(List<Tok> toks, List<Tok> sig, Scope s)
    {
        string k0 = sig[0].U, k1 = sig[1].U;
        if ((k1 == "PROC" || k1 == "PROCEDURE"))
        {
            if (k0 == "DROP")
            {
                foreach (var n in Lexer.SplitCommas(sig.GetRange(2, sig.Count - 2)))
                    PgExec("delete from _tds_procs where name=@n", ProcName(string.Concat(n.Select(x => x.IsOp(".") ? "." : Translator.Name(x)))));
                Done(0, 0);
                return true;
            }
            // CREATE|ALTER PROC name params AS body : body kept as written
            int i = 0;
            while (toks[i].Kind == K.Ws) i++;
            i++; while (toks[i].Kind == K.Ws) i++;
            i++; while (toks[i].Kind == K.Ws) i++;
            var name = new StringBuilder();
            while (i < toks.Count && (toks[i].IsName || toks[i].IsOp(".") || toks[i].IsOp(";") || toks[i].Kind == K.Num)) { name.Append(toks[i].IsName ? Translator.Name(toks[i]) : toks[i].Text); i++; }
            int asAt = i, d = 0;
            for (; asAt < toks.Count; asAt++)
            {
                if (toks[asAt].IsOp("(")) d++; else if (toks[asAt].IsOp(")")) d--;
                else if (d == 0 && toks[asAt].Is("as")) break;
            }
            var pt = toks.GetRange(i, asAt - i);
            int with = pt.FindIndex(x => x.Is("with"));
            if (with >= 0) pt = pt.GetRange(0, with);
            string body = asAt + 1 <= toks.Count ? Lexer.Join(toks.Skip(asAt + 1)) : "";
            PgExec("insert into _tds_procs(name, params, body) values (@n, @p, @b) on conflict (name) do update set params=excluded.params, body=excluded.body",
                ProcName(name.ToString()), Lexer.Join(pt).Trim(), body);
            Done(0, 0);
            return true;
        }
        if ((k0 == "CREATE" || k0 == "DROP") && k1 == "DATABASE")
        {
            string db = Translator.Name(sig[2]);
            // A database in use is closed and then dropped WITH (FORCE), which also ends the other
            // connections to it. SQL Server refuses to drop a database that is in use.
            if (Db == db) { Pg.Dispose(); Pg = null; Db = null; }
            NpgsqlConnection.ClearAllPools();
            // CREATE DATABASE first drops any database of the same name, losing its data. SQL
            // Server raises an error when the database already exists.
            Admin("DROP DATABASE IF EXISTS \"" + db + "\" WITH (FORCE)");
            if (k0 == "CREATE") Admin("CREATE DATABASE \"" + db + "\" ENCODING 'UTF8' TEMPLATE template0");
            Done(0, 0);
            return true;
        }
        if (k0 == "CREATE" && k1 == "TABLE")
        {
            RunPg(Translator.CreateTable(Lexer.Sig(Subst(sig, s)), IsNumericColumn), 0);
            return true;
        }
        if (k0 == "CREATE" && (k1 == "INDEX" || k1 == "UNIQUE" || k1 == "CLUSTERED" || k1 == "NONCLUSTERED"))
        {
            // index names are per table in SQL Server, per schema in PostgreSQL
            var tk = sig.Where(x => !x.Is("clustered") && !x.Is("nonclustered")).ToList();
            int ix = tk.FindIndex(x => x.Is("index")), on = tk.FindIndex(x => x.Is("on"));
            string table = Translator.Name(tk[on + 1].IsName && Translator.Name(tk[on + 1]) == "dbo" ? tk[on + 3] : tk[on + 1]);
            tk[ix + 1] = new Tok(K.QIdent, "\"" + table + "_" + Translator.Name(tk[ix + 1]) + "\"");
            int close = Lexer.Match(tk, tk.FindIndex(on, x => x.IsOp("(")));
            // ASC and DESC are removed, so every index column is kept in ascending order, unlike
            // SQL Server, which keeps the declared direction.
            var cols = tk.Take(close + 1).Where(x => !x.Is("asc") && !x.Is("desc")).ToList();
            RunPg(Translator.Translate(cols, null), 0);
            return true;
        }
        if (k0 == "ALTER" && k1 == "TABLE")
        {
            var t = Lexer.Sig(Subst(sig, s));
            int i = 3;
            string table = Translator.Name(t[2]);
            if (table == "dbo" && t[3].IsOp(".")) { table = Translator.Name(t[4]); i = 5; }
            var tq = "\"" + table + "\"";
            if (t[i].Is("add") && t[i + 1].Is("constraint") && t.Count > i + 3 && t[i + 3].Is("default"))
            {
                // ADD CONSTRAINT name DEFAULT expr FOR col
                int f = t.FindLastIndex(x => x.Is("for"));
                // Only the column default is set. No constraint with the given name is created, so
                // a later DROP CONSTRAINT of that name has nothing to drop, whereas SQL Server
                // keeps the named default constraint.
                RunPg("ALTER TABLE " + tq + " ALTER COLUMN \"" + Translator.Name(t[f + 1]) + "\" SET DEFAULT " + Translator.Translate(t.GetRange(i + 4, f - i - 4), IsNumericColumn), 0);
                return true;
            }
            if (t[i].Is("add") && !t[i + 1].Is("constraint") && !t[i + 1].Is("primary") && !t[i + 1].Is("foreign") && !t[i + 1].Is("unique") && !t[i + 1].Is("check"))
            {
                // ADD col type ..., col type ...
                var ct = Translator.CreateTable(new List<Tok> { Tok.W("CREATE"), Tok.W("TABLE"), Tok.W("x"), Tok.O("(") }.Concat(t.Skip(i + 1)).Append(Tok.O(")")).ToList(), IsNumericColumn);
                var cols = ct.Substring(ct.IndexOf('(') + 1).TrimEnd().TrimEnd(')').Split(",\n", StringSplitOptions.TrimEntries);
                RunPg("ALTER TABLE " + tq + " " + string.Join(", ", cols.Select(c => "ADD " + c)), 0);
                return true;
            }
            if (t[i].Is("alter") && t[i + 1].Is("column"))
            {
                int j = i + 3;
                string col = "\"" + Translator.Name(t[i + 2]) + "\"";
                string ty = Translator.ReadType(t, ref j);
                var parts = new List<string> { "ALTER COLUMN " + col + " TYPE " + ty + " USING " + col + "::" + ty };
                if (j + 1 < t.Count && t[j].Is("not") && t[j + 1].Is("null")) parts.Add("ALTER COLUMN " + col + " SET NOT NULL");
                else if (j < t.Count && t[j].Is("null")) parts.Add("ALTER COLUMN " + col + " DROP NOT NULL");
                RunPg("ALTER TABLE " + tq + " " + string.Join(", ", parts), 0);
                return true;
            }
            if (t[i].Is("drop") && !t[i + 1].Is("constraint"))
            {
                int j = t[i + 1].Is("column") ? i + 2 : i + 1;
                RunPg("ALTER TABLE " + tq + " " + string.Join(", ", Lexer.SplitCommas(t.GetRange(j, t.Count - j)).Select(c => "DROP COLUMN \"" + Translator.Name(c[0]) + "\"")), 0);
                return true;
            }
            return false;
        }
        if (k0 == "CREATE" && k1 == "VIEW" || k0 == "ALTER" && k1 == "VIEW")
        {
            var t = Lexer.Sig(Subst(toks, s));
            int asAt = t.FindIndex(x => x.Is("as"));
            string view = string.Concat(t.GetRange(2, asAt - 2).Where(x => x.IsName && Translator.Name(x) != "dbo").Select(Translator.Name));
            // ALTER VIEW drops the view and creates it again. SQL Server changes the view in
            // place.
            if (k0 == "ALTER") RunPg("DROP VIEW IF EXISTS \"" + view + "\"", 0);
            RunPg("CREATE VIEW \"" + view + "\" AS " + Translator.Translate(t.GetRange(asAt + 1, t.Count - asAt - 1), IsNumericColumn), 0);
            return true;
        }
        return false;
    }

    static void Admin(string sql)
    {
        var b = new NpgsqlConnectionStringBuilder(PgConn) { Database = "postgres", Pooling = false };
        using var c = new NpgsqlConnection(b.ConnectionString);
        c.Open();
        using var cmd = new NpgsqlCommand(sql, c);
        try { cmd.ExecuteNonQuery(); } catch (PostgresException e) { throw Map(e); }
    }

    void PgExec(string sql, params object[] args)
    {
        using var cmd = new NpgsqlCommand(sql, Pg);
        string[] names = { "n", "p", "b" };
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue(names[i], args[i]);
        try { cmd.ExecuteNonQuery(); } catch (PostgresException e) { throw Map(e); }
    }

    // After explicit ids (IDENTITY_INSERT or a load), identity values go on after the max id.
    public void FixIdentity(string table)
    {
        var list = new List<(string, string)>();
        using (var cmd = new NpgsqlCommand("select table_name, column_name from information_schema.columns where table_schema='public' and is_identity='YES'" + (table != null ? " and table_name=@t" : ""), Pg))
        {
            if (table != null) cmd.Parameters.AddWithValue("t", table);
            using var r = cmd.ExecuteReader();
            while (r.Read()) list.Add((r.GetString(0), r.GetString(1)));
        }
        foreach (var (t, c) in list)
            Exec($"select setval(pg_get_serial_sequence('\"{t}\"', '{c}'), coalesce(max(\"{c}\"), 0) + 1, false) from \"{t}\"");
    }

    // BACKUP DATABASE x TO DISK='f' / RESTORE DATABASE x FROM DISK='f': a real pg_dump file.
    void BackupRestore(List<Tok> sig, bool backup)
    {
        string db = Translator.Name(sig[2]);
        var file = sig.FirstOrDefault(x => x.Kind == K.Str)?.Val;
        if (file == null) throw new SqlErr(102, "Incorrect syntax near '" + sig[sig.Count - 1].Text + "'.", 15);
        file = file.Replace('\\', '/');
        var b = new NpgsqlConnectionStringBuilder(PgConn);
        string bin = Directory.Exists("/usr/lib/postgresql") ? Directory.GetDirectories("/usr/lib/postgresql").OrderBy(x => x).Select(x => Path.Combine(x, "bin")).LastOrDefault(x => File.Exists(Path.Combine(x, "pg_dump"))) : null;
        var psi = new ProcessStartInfo(bin != null ? Path.Combine(bin, backup ? "pg_dump" : "pg_restore") : (backup ? "pg_dump" : "pg_restore"))
        { RedirectStandardError = true, RedirectStandardOutput = true, UseShellExecute = false };
        foreach (var a in new[] { "-h", b.Host ?? "127.0.0.1", "-p", b.Port.ToString(), "-U", b.Username ?? "postgres", "-d", db }) psi.ArgumentList.Add(a);
        string list = null;
        if (backup) { psi.ArgumentList.Add("-Fc"); psi.ArgumentList.Add("-f"); psi.ArgumentList.Add(file); }
        else
        {
            if (!File.Exists(file)) throw new SqlErr(3201, "Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
            // Extensions (citext) are left as they are, so their types keep the ids that open connections know.
            using var l = Process.Start(new ProcessStartInfo(psi.FileName) { ArgumentList = { "-l", file }, RedirectStandardOutput = true, UseShellExecute = false });
            list = Path.GetTempFileName();
            File.WriteAllLines(list, l.StandardOutput.ReadToEnd().Split('\n').Where(x => !x.Contains(" EXTENSION ")));
            l.WaitForExit();
            foreach (var a in new[] { "--clean", "--if-exists", "--single-transaction", "-L", list, file }) psi.ArgumentList.Add(a);
        }
        if (b.Password != null) psi.Environment["PGPASSWORD"] = b.Password;
        using var p = Process.Start(psi);
        p.StandardOutput.ReadToEnd();
        string err = p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (list != null) File.Delete(list);
        if (p.ExitCode != 0) throw new SqlErr(3013, (backup ? "BACKUP" : "RESTORE") + " DATABASE is terminating abnormally. " + err.Trim());
        if (!backup) Pg.ReloadTypes();
        numericCols = null; primaryKeys = null;
    }
}

// Functions, operators and views that give PostgreSQL SQL Server's behaviour; created once per database.
static class PgSetup
{
    public static string Sql => Build();
    static string Build()
    {
        // Unlike SQL Server, scope_identity() returns the session's most recent sequence value
        // from any table or scope, including one drawn inside a trigger. datepart 'wk' gives the
        // ISO week, so 1 January can fall in week 52 or 53, where SQL Server counts 1 January as
        // week 1. 'dw' always counts Sunday as 1, as SQL Server does only under DATEFIRST 7.
        // sysobjects lists tables, views and procedures only, never constraints or other objects.
        // A string compared with an integer is compared as numeric, so '1.5' = 1 is false here,
        // where SQL Server fails to convert '1.5' to int.
        var sb = new StringBuilder(@"
CREATE EXTENSION IF NOT EXISTS citext;
UPDATE pg_cast SET castcontext='a' WHERE castsource='int4'::regtype AND casttarget='bool'::regtype;
UPDATE pg_cast SET castcontext='a' WHERE castsource='bool'::regtype AND casttarget='int4'::regtype;
CREATE TABLE IF NOT EXISTS _tds_procs(id int GENERATED ALWAYS AS IDENTITY (START WITH 1000000000), name text PRIMARY KEY, params text, body text);
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp(3) LANGUAGE sql STABLE AS $$select localtimestamp(3)$$;
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp(3) LANGUAGE sql STABLE AS $$select (now() at time zone 'utc')::timestamp(3)$$;
CREATE OR REPLACE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS $$select coalesce($1,$2)$$;
CREATE OR REPLACE FUNCTION len(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$select length(rtrim($1))$$;
CREATE OR REPLACE FUNCTION charindex(text, text) RETURNS int LANGUAGE sql IMMUTABLE AS $$select strpos($2,$1)$$;
CREATE OR REPLACE FUNCTION charindex(text, text, int) RETURNS int LANGUAGE sql IMMUTABLE AS $$select case when strpos(substr($2,greatest($3,1)),$1)=0 then 0 else strpos(substr($2,greatest($3,1)),$1)+greatest($3,1)-1 end$$;
CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$select gen_random_uuid()$$;
CREATE OR REPLACE FUNCTION year(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$select extract(year from $1)::int$$;
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$select extract(month from $1)::int$$;
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$select extract(day from $1)::int$$;
CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$select case lower($1)
  when 'yy' then extract(year from $2) when 'yyyy' then extract(year from $2) when 'mm' then extract(month from $2) when 'm' then extract(month from $2)
  when 'dd' then extract(day from $2) when 'd' then extract(day from $2) when 'hh' then extract(hour from $2) when 'mi' then extract(minute from $2) when 'n' then extract(minute from $2)
  when 'ss' then extract(second from $2)::int when 's' then extract(second from $2)::int when 'dw' then extract(dow from $2)+1 when 'weekday' then extract(dow from $2)+1
  when 'dy' then extract(doy from $2) when 'dayofyear' then extract(doy from $2) when 'wk' then extract(week from $2) when 'ww' then extract(week from $2) when 'qq' then extract(quarter from $2) when 'q' then extract(quarter from $2)
  when 'ms' then extract(milliseconds from $2)::int % 1000 when 'millisecond' then extract(milliseconds from $2)::int % 1000
  else extract(epoch from now()) * 0 + (case lower($1) when 'year' then extract(year from $2) when 'month' then extract(month from $2) when 'day' then extract(day from $2)
  when 'hour' then extract(hour from $2) when 'minute' then extract(minute from $2) when 'second' then extract(second from $2)::int when 'quarter' then extract(quarter from $2) when 'week' then extract(week from $2) end) end::int$$;
CREATE OR REPLACE FUNCTION _tds_part(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$select case lower($1) when 'yy' then 'year' when 'yyyy' then 'year' when 'mm' then 'month' when 'm' then 'month'
  when 'dd' then 'day' when 'd' then 'day' when 'hh' then 'hour' when 'mi' then 'minute' when 'n' then 'minute' when 'ss' then 'second' when 's' then 'second'
  when 'ms' then 'millisecond' when 'wk' then 'week' when 'ww' then 'week' when 'qq' then 'quarter' when 'q' then 'quarter' when 'dy' then 'day' when 'y' then 'day' else lower($1) end$$;
CREATE OR REPLACE FUNCTION dateadd(text, numeric, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$select case _tds_part($1)
  when 'quarter' then $3 + make_interval(months => 3 * $2::int) when 'week' then $3 + make_interval(days => 7 * $2::int)
  when 'millisecond' then $3 + $2 * interval '1 millisecond' else $3 + $2::int * ('1 ' || _tds_part($1))::interval end$$;
CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$select (case _tds_part($1)
  when 'year' then extract(year from $3) - extract(year from $2)
  when 'quarter' then (extract(year from $3) - extract(year from $2)) * 4 + extract(quarter from $3) - extract(quarter from $2)
  when 'month' then (extract(year from $3) - extract(year from $2)) * 12 + extract(month from $3) - extract(month from $2)
  when 'week' then (date_trunc('week', $3 + interval '1 day')::date - date_trunc('week', $2 + interval '1 day')::date) / 7
  when 'day' then $3::date - $2::date
  when 'hour' then extract(epoch from date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600
  when 'minute' then extract(epoch from date_trunc('minute', $3) - date_trunc('minute', $2)) / 60
  when 'second' then extract(epoch from date_trunc('second', $3) - date_trunc('second', $2))
  else extract(epoch from $3 - $2) * 1000 end)::int$$;
CREATE OR REPLACE FUNCTION scope_identity() RETURNS bigint LANGUAGE plpgsql VOLATILE AS $$begin return lastval(); exception when others then return null; end$$;
CREATE OR REPLACE FUNCTION object_id(text) RETURNS int LANGUAGE sql STABLE AS $$
  select coalesce((select c.oid::int from pg_class c where c.relnamespace = 'public'::regnamespace and c.relname = lower(regexp_replace(replace(replace($1,'[',''),']',''),'^dbo\.','','i'))),
                  (select id from _tds_procs where name = lower(regexp_replace(replace(replace($1,'[',''),']',''),'^dbo\.','','i'))))$$;
CREATE OR REPLACE FUNCTION objectproperty(int, text) RETURNS int LANGUAGE sql STABLE AS $$select case lower($2)
  when 'isusertable' then (select count(*)::int from pg_class where oid = $1 and relkind = 'r')
  when 'isview' then (select count(*)::int from pg_class where oid = $1 and relkind = 'v')
  when 'isprocedure' then (select count(*)::int from _tds_procs where id = $1) else 0 end$$;
CREATE OR REPLACE VIEW syscolumns AS select a.attrelid::int as id, a.attname::text as name, a.attnum::int as colid, format_type(a.atttypid, a.atttypmod) as typename
  from pg_attribute a join pg_class c on c.oid = a.attrelid where c.relnamespace = 'public'::regnamespace and a.attnum > 0 and not a.attisdropped;
CREATE OR REPLACE VIEW sysobjects AS select c.oid::int as id, c.relname::text as name, case c.relkind when 'r' then 'U' else 'V' end::text as xtype, case c.relkind when 'r' then 'U' else 'V' end::text as type
  from pg_class c where c.relnamespace = 'public'::regnamespace and c.relkind in ('r','v') and c.relname not in ('_tds_procs','syscolumns','sysobjects')
  union all select id, name, 'P', 'P' from _tds_procs;
CREATE OR REPLACE FUNCTION _tds_tplus(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS $$select $1 || $2$$;
DO $$begin CREATE OPERATOR + (leftarg = text, rightarg = text, function = _tds_tplus); exception when duplicate_function then null; end$$;
");
        // datetime plus or minus a number of days
        foreach (var num in new[] { "integer", "numeric", "double precision" })
        {
            string fn = "_tds_tsadd_" + num.Split(' ')[0];
            sb.Append($"CREATE OR REPLACE FUNCTION {fn}(timestamp, {num}) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$select $1 + $2 * interval '1 day'$$;\n");
            sb.Append($"CREATE OR REPLACE FUNCTION {fn}_m(timestamp, {num}) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$select $1 - $2 * interval '1 day'$$;\n");
            sb.Append($"DO $$begin CREATE OPERATOR + (leftarg = timestamp, rightarg = {num}, function = {fn}); exception when duplicate_function then null; end$$;\n");
            sb.Append($"DO $$begin CREATE OPERATOR - (leftarg = timestamp, rightarg = {num}, function = {fn}_m); exception when duplicate_function then null; end$$;\n");
        }
        var ops = new[] { ("=", "eq"), ("<>", "ne"), ("<", "lt"), ("<=", "le"), (">", "gt"), (">=", "ge") };
        foreach (var (op, nm) in ops)
        {
            // datetime difference (a datetime in SQL Server) against a number of days
            sb.Append($"CREATE OR REPLACE FUNCTION _tds_iv_{nm}(interval, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$select extract(epoch from $1) / 86400.0 {op} $2$$;\n");
            sb.Append($"DO $$begin CREATE OPERATOR {op} (leftarg = interval, rightarg = integer, function = _tds_iv_{nm}); exception when duplicate_function then null; end$$;\n");
            // a string against a number converts the string to a number
            sb.Append($"CREATE OR REPLACE FUNCTION _tds_tn_{nm}(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$select trim($1)::numeric {op} $2$$;\n");
            sb.Append($"CREATE OR REPLACE FUNCTION _tds_nt_{nm}(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$select $1 {op} trim($2)::numeric$$;\n");
            sb.Append($"DO $$begin CREATE OPERATOR {op} (leftarg = text, rightarg = integer, function = _tds_tn_{nm}); exception when duplicate_function then null; end$$;\n");
            sb.Append($"DO $$begin CREATE OPERATOR {op} (leftarg = integer, rightarg = text, function = _tds_nt_{nm}); exception when duplicate_function then null; end$$;\n");
        }
        foreach (var (op, nm) in ops.Take(2))
        {
            // bit columns (boolean here) against 0/1
            sb.Append($"CREATE OR REPLACE FUNCTION _tds_bi_{nm}(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$select $1::int {op} $2$$;\n");
            sb.Append($"CREATE OR REPLACE FUNCTION _tds_ib_{nm}(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$select $1 {op} $2::int$$;\n");
            sb.Append($"DO $$begin CREATE OPERATOR {op} (leftarg = boolean, rightarg = integer, function = _tds_bi_{nm}); exception when duplicate_function then null; end$$;\n");
            sb.Append($"DO $$begin CREATE OPERATOR {op} (leftarg = integer, rightarg = boolean, function = _tds_ib_{nm}); exception when duplicate_function then null; end$$;\n");
        }
        return sb.ToString();
    }
}
