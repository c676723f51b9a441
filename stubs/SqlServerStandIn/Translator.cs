// Stands in for SQL Server (a TDS listener handing statements to PostgreSQL): this file reads
// T-SQL into tokens and rewrites what PostgreSQL spells otherwise (TOP, [names], N'..', types,
// CREATE TABLE, LIKE, count(*) as int). SQL Server semantics that PostgreSQL can carry itself
// (getdate, isnull, datetime +/- days, string +, syscolumns) live in PgSetup, created per database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

enum K { Ws, Word, QIdent, Str, Num, Var, Op, Hex }

class Tok
{
    public K Kind;
    public string Text;   // as written (Ws: the white space)
    public string Val;    // Str: content; QIdent: name; Word: text
    public Tok(K k, string text, string val = null) { Kind = k; Text = text; Val = val ?? text; }
    public string U => Kind == K.Word ? Text.ToUpperInvariant() : null;
    public bool Is(string word) => Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string op) => Kind == K.Op && Text == op;
    public bool IsName => Kind == K.Word || Kind == K.QIdent;
    public override string ToString() => Text;
    public static Tok Ws1 => new Tok(K.Ws, " ");
    public static Tok W(string s) => new Tok(K.Word, s);
    public static Tok O(string s) => new Tok(K.Op, s);
    public static Tok S(string s) => new Tok(K.Str, "'" + s.Replace("'", "''") + "'", s);
}

static class Lexer
{
    static bool WordStart(char c) => char.IsLetter(c) || c == '_' || c == '#' || c > 127;
    static bool WordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@' || c > 127;

    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            int st = i;
            if (char.IsWhiteSpace(c))
            {
                while (i < n && char.IsWhiteSpace(s[i])) i++;
                r.Add(new Tok(K.Ws, s.Substring(st, i - st)));
            }
            else if (c == '-' && i + 1 < n && s[i + 1] == '-')
            {
                while (i < n && s[i] != '\n') i++;
                r.Add(new Tok(K.Ws, " "));
            }
            else if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int depth = 0;
                while (i < n)
                {
                    if (i + 1 < n && s[i] == '/' && s[i + 1] == '*') { depth++; i += 2; }
                    else if (i + 1 < n && s[i] == '*' && s[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                    else i++;
                }
                r.Add(new Tok(K.Ws, " "));
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                i++;
                var sb = new StringBuilder();
                while (i < n)
                {
                    if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                r.Add(new Tok(K.Str, s.Substring(st, i - st), sb.ToString()));
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                i++;
                var sb = new StringBuilder();
                while (i < n)
                {
                    if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                r.Add(new Tok(K.QIdent, s.Substring(st, i - st), sb.ToString()));
            }
            else if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2;
                while (i < n && Uri.IsHexDigit(s[i])) i++;
                r.Add(new Tok(K.Hex, s.Substring(st, i - st), s.Substring(st + 2, i - st - 2)));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < n && char.IsDigit(s[i + 2]))))
                {
                    i += 2;
                    while (i < n && char.IsDigit(s[i])) i++;
                }
                r.Add(new Tok(K.Num, s.Substring(st, i - st)));
            }
            else if (c == '@')
            {
                i++;
                while (i < n && (WordChar(s[i]))) i++;
                r.Add(new Tok(K.Var, s.Substring(st, i - st)));
            }
            else if (WordStart(c))
            {
                while (i < n && WordChar(s[i])) i++;
                r.Add(new Tok(K.Word, s.Substring(st, i - st)));
            }
            else
            {
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "!<" || two == "!>" || two == "::")
                { r.Add(new Tok(K.Op, two)); i += 2; }
                else { r.Add(new Tok(K.Op, c.ToString())); i++; }
            }
        }
        return r;
    }

    public static string Join(IEnumerable<Tok> toks)
    {
        var sb = new StringBuilder();
        foreach (var t in toks) sb.Append(t.Text);
        return sb.ToString();
    }

    // Significant tokens only (no white space).
    public static List<Tok> Sig(IEnumerable<Tok> toks) => toks.Where(t => t.Kind != K.Ws).ToList();

    // Splits at commas at paren depth 0.
    public static List<List<Tok>> SplitCommas(List<Tok> toks)
    {
        var res = new List<List<Tok>>();
        var cur = new List<Tok>();
        int d = 0;
        foreach (var t in toks)
        {
            if (t.IsOp("(")) d++;
            else if (t.IsOp(")")) d--;
            if (d == 0 && t.IsOp(",")) { res.Add(cur); cur = new List<Tok>(); continue; }
            cur.Add(t);
        }
        if (cur.Any(t => t.Kind != K.Ws) || res.Count > 0) res.Add(cur);
        return res;
    }

    // Index of the ')' matching the '(' at index open, or -1.
    public static int Match(List<Tok> t, int open)
    {
        int d = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsOp("(")) d++;
            else if (t[i].IsOp(")")) { d--; if (d == 0) return i; }
        }
        return -1;
    }
}

static class Translator
{
    static readonly HashSet<string> DateParts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    { "year","yy","yyyy","quarter","qq","q","month","mm","m","dayofyear","dy","y","day","dd","d","week","wk","ww","weekday","dw","hour","hh","minute","mi","n","second","ss","s","millisecond","ms" };

    public static string Lit(object v)
    {
        switch (v)
        {
            case null: return "NULL";
            case DBNull _: return "NULL";
            // NUL characters are removed from strings here, because PostgreSQL text cannot hold
            // them; SQL Server keeps them in the stored value.
            case string s: return "'" + s.Replace("\0", "").Replace("'", "''") + "'";
            case bool b: return b ? "1" : "0";
            case DateTime d: return "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'::timestamp";
            case byte[] bytes: return "'\\x" + Convert.ToHexString(bytes) + "'::bytea";
            case Guid g: return "'" + g + "'";
            case double f: return double.IsFinite(f) ? Paren(f.ToString("R", CultureInfo.InvariantCulture)) : "'NaN'::float8";
            case float f: return Paren(f.ToString("R", CultureInfo.InvariantCulture));
            case TimeSpan ts: return "'" + ts + "'::interval";
            case IFormattable fo: return Paren(fo.ToString(null, CultureInfo.InvariantCulture));
            default: return Lit(v.ToString());
        }
    }
    static string Paren(string s) => s.StartsWith("-") ? "(" + s + ")" : s;

    public static string Name(Tok t) => t.Kind == K.QIdent ? t.Val.ToLowerInvariant() : t.Text.ToLowerInvariant();

    /// <summary>
    /// Every name is turned to lower case, so PostgreSQL reports column names in lower case, while
    /// SQL Server returns them in the case they were declared with.
    /// </summary>
    static string QName(string n) => "\"" + n.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

    // Maps a SQL Server type (name and its arguments) to a PostgreSQL type.
    public static string MapType(string name, List<string> args, bool forCast = false)
    {
        string a0 = args.Count > 0 ? args[0] : null;
        bool max = a0 != null && a0.Equals("max", StringComparison.OrdinalIgnoreCase);
        switch (name.ToLowerInvariant())
        {
            case "int": case "integer": return "integer";
            // tinyint becomes smallint, which accepts negative values and values above 255 that
            // SQL Server's tinyint rejects.
            case "smallint": case "tinyint": return "smallint";
            case "bigint": return "bigint";
            case "float": return a0 != null && int.TryParse(a0, out int fp) && fp <= 24 ? "real" : "double precision";
            case "real": return "real";
            case "decimal": case "numeric": case "dec":
                return args.Count == 0 ? "numeric(18,0)" : "numeric(" + string.Join(",", args) + ")";
            case "money": return "numeric(19,4)";
            case "smallmoney": return "numeric(10,4)";
            case "bit": return "boolean";
            case "datetime": return "timestamp(3)";
            case "datetime2": return "timestamp";
            // smalldatetime keeps its seconds here, while SQL Server rounds it to the minute.
            case "smalldatetime": return "timestamp(0)";
            case "date": return "date";
            case "time": return "time";
            // Stored text compares as SQL Server's default collation does: ignoring case (citext).
            case "char": case "nchar": case "varchar": case "nvarchar": case "sysname": case "text": case "ntext":
                return forCast ? (a0 == null || max || name.EndsWith("text") ? "text" : "varchar(" + a0 + ")") : "citext";
            case "xml": case "sql_variant": return "text";
            // timestamp and rowversion become plain bytea, so nothing fills them or changes them
            // on insert or update; SQL Server sets a new row version on each.
            case "image": case "varbinary": case "binary": case "timestamp": case "rowversion": return "bytea";
            case "uniqueidentifier": return "uuid";
            default: return name;
        }
    }

    // Reads a type at t[i] (name with optional (args)); returns PG type and moves i past it.
    public static string ReadType(List<Tok> t, ref int i, bool forCast = false)
    {
        string name = Name(t[i]);
        if (name == "dbo" && i + 2 < t.Count && t[i + 1].IsOp(".")) { i += 2; name = Name(t[i]); }
        i++;
        if (name == "double" && i < t.Count && t[i].Is("precision")) { i++; name = "float"; }
        var args = new List<string>();
        if (i < t.Count && t[i].IsOp("("))
        {
            int close = Lexer.Match(t, i);
            foreach (var part in Lexer.SplitCommas(t.GetRange(i + 1, close - i - 1)))
                args.Add(Lexer.Join(part).Trim());
            i = close + 1;
        }
        return MapType(name, args, forCast);
    }

    // Rewrites one T-SQL statement (variables already replaced by literals) into PostgreSQL.
    public static string Translate(List<Tok> input, Func<string, bool> isNumericColumn, Func<string, string> primaryKey = null)
    {
        var t = Lexer.Sig(input);
        // dbo.x and [dbo].[x]
        for (int i = 0; i + 1 < t.Count; i++)
            if (t[i].IsName && Name(t[i]) == "dbo" && t[i + 1].IsOp(".") && (i == 0 || !t[i - 1].IsOp(".")))
            { t.RemoveRange(i, 2); i--; }
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Kind == K.QIdent) t[i] = new Tok(K.QIdent, QName(x.Val), x.Val);
            else if (x.Kind == K.Str && x.Text.Length > 0 && x.Text[0] != '\'') t[i] = Tok.S(x.Val);
            else if (x.Kind == K.Hex) t[i] = new Tok(K.Op, "'\\x" + x.Val + "'::bytea");
            else if (x.Kind == K.Var && x.Text.Equals("@@identity", StringComparison.OrdinalIgnoreCase)) t[i] = new Tok(K.Word, "scope_identity()");
            else if (x.Is("like")) t[i] = Tok.W("ILIKE");
            else if (x.Kind == K.Op && x.Text == "!=") t[i] = Tok.O("<>");
            else if (x.Kind == K.Str && i > 0 && t[i - 1].Is("as")) t[i] = new Tok(K.QIdent, QName(x.Val), x.Val);
        }
        if (t.Count > 1 && t[0].Is("delete") && !t[1].Is("from")) t.Insert(1, Tok.W("FROM"));
        if (t.Count > 1 && t[0].Is("insert") && !t[1].Is("into")) t.Insert(1, Tok.W("INTO"));
        // INSERT INTO x (cols) VALUES (...): '' for a number column is 0, as SQL Server reads it
        int cOpen = t.Count > 0 && t[0].Is("insert") ? t.FindIndex(x => x.IsOp("(")) : -1, cClose = cOpen < 0 ? -1 : Lexer.Match(t, cOpen);
        int vClose = cClose > 0 && cClose + 2 < t.Count && t[cClose + 1].Is("values") && t[cClose + 2].IsOp("(") ? Lexer.Match(t, cClose + 2) : -1;
        if (vClose > 0 && isNumericColumn != null)
        {
            var cols = Lexer.SplitCommas(t.GetRange(cOpen + 1, cClose - cOpen - 1));
            var vals = Lexer.SplitCommas(t.GetRange(cClose + 3, vClose - cClose - 3));
            for (int c = 0, j = cClose + 3; c < vals.Count; j += vals[c].Count + 1, c++)
                if (vals[c].Count == 1 && vals[c][0].Kind == K.Str && vals[c][0].Val == "" && c < cols.Count && cols[c].Count == 1 && isNumericColumn(Name(cols[c][0])))
                    t[j] = new Tok(K.Num, "0");
        }
        for (int i = 0; i < t.Count; i++)
        {
            // count(...) is int in SQL Server, bigint in PostgreSQL
            if ((t[i].Is("count")) && i + 1 < t.Count && t[i + 1].IsOp("(") && (i == 0 || !t[i - 1].IsOp(".")))
            {
                int close = Lexer.Match(t, i + 1);
                if (close > 0) t.Insert(close + 1, new Tok(K.Op, "::int"));
            }
            // col = '' where col is a number: SQL Server reads '' as 0
            if (t[i].Kind == K.Str && t[i].Val == "" && i >= 2 && t[i - 1].Kind == K.Op && "=<><=>=<>".Contains(t[i - 1].Text) && t[i - 2].IsName
                && isNumericColumn != null && isNumericColumn(Name(t[i - 2])))
                t[i] = new Tok(K.Num, "0");
            // datediff(day, a, b) and friends: the part is a keyword in T-SQL
            if ((t[i].Is("datediff") || t[i].Is("dateadd") || t[i].Is("datepart") || t[i].Is("datename")) && i + 2 < t.Count && t[i + 1].IsOp("(") && t[i + 2].Kind == K.Word && DateParts.Contains(t[i + 2].Text))
                t[i + 2] = Tok.S(t[i + 2].Text.ToLowerInvariant());
            // CONVERT(type, expr [, style]) -> CAST(expr AS type)
            if (t[i].Is("convert") && i + 1 < t.Count && t[i + 1].IsOp("("))
            {
                int close = Lexer.Match(t, i + 1);
                var parts = Lexer.SplitCommas(t.GetRange(i + 2, close - i - 2));
                int k = 0;
                string ty = ReadType(parts[0], ref k, true);
                var repl = new List<Tok> { Tok.W("CAST"), Tok.O("(") };
                // Only the type and the expression are kept, and a third style argument is
                // dropped, so CONVERT date and number styles have no effect here, unlike in SQL
                // Server.
                repl.AddRange(parts[1]);
                repl.Add(Tok.W(" AS " + ty));
                repl.Add(Tok.O(")"));
                t.RemoveRange(i, close - i + 1);
                t.InsertRange(i, repl);
            }
            // CAST(expr AS type): map the type
            if (t[i].Is("cast") && i + 1 < t.Count && t[i + 1].IsOp("("))
            {
                int close = Lexer.Match(t, i + 1);
                int d = 0;
                for (int j = i + 2; j < close; j++)
                {
                    if (t[j].IsOp("(")) d++; else if (t[j].IsOp(")")) d--;
                    else if (d == 0 && t[j].Is("as") && t[j + 1].Kind == K.Word)
                    {
                        int k = j + 1;
                        string ty = ReadType(t, ref k, true);
                        t.RemoveRange(j + 1, k - j - 1);
                        t.Insert(j + 1, Tok.W(ty));
                        break;
                    }
                }
            }
        }
        // TOP n -> LIMIT n at the end of that SELECT; a single-table SELECT without ORDER BY
        // comes in primary key order, as SQL Server's clustered index gives it
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("select")) continue;
            int j = i + 1;
            bool distinct = j < t.Count && t[j].Is("distinct");
            if (j < t.Count && (t[j].Is("distinct") || t[j].Is("all"))) j++;
            bool top = j < t.Count && t[j].Is("top");
            if (!top && i != 0) continue;
            List<Tok> count = null;
            bool percent = false;
            if (top)
            {
                int k = j + 1;
                if (t[k].IsOp("(")) { int c = Lexer.Match(t, k); count = t.GetRange(k, c - k + 1); k = c + 1; }
                else { count = new List<Tok> { t[k] }; k++; }
                // PERCENT adds no LIMIT, so TOP n PERCENT returns every row. WITH TIES is dropped,
                // so exactly n rows come back even where SQL Server would add rows that tie on the
                // ORDER BY.
                percent = k < t.Count && t[k].Is("percent");
                if (percent) k++;
                if (k + 1 < t.Count && t[k].Is("with") && t[k + 1].Is("ties")) k += 2;
                t.RemoveRange(j, k - j);
            }
            int d = 0, end = t.Count, from = -1;
            bool plain = !distinct;
            for (int m = j; m < t.Count; m++)
            {
                if (t[m].IsOp("(")) d++;
                else if (t[m].IsOp(")")) { if (d == 0) { end = m; break; } d--; }
                else if (d == 0 && (t[m].IsOp(";") || t[m].Is("union") || t[m].Is("except") || t[m].Is("intersect"))) { end = m; plain = false; break; }
                else if (d == 0 && t[m].Is("from") && from < 0) from = m;
                else if (d == 0 && from > 0 && (t[m].Is("join") || t[m].IsOp(",") || t[m].Is("group") || t[m].Is("order") || t[m].Is("having") || t[m].Is("into"))) plain = false;
                else if (from < 0 && (t[m].Is("count") || t[m].Is("sum") || t[m].Is("max") || t[m].Is("min") || t[m].Is("avg")) && m + 1 < t.Count && t[m + 1].IsOp("(")) plain = false;
            }
            var tail = new List<Tok>();
            if (plain && from > 0 && from + 1 < end && t[from + 1].IsName && primaryKey != null)
            {
                string pk = primaryKey(Name(t[from + 1]));
                if (pk != null) { tail.Add(Tok.W("ORDER BY")); tail.Add(Tok.W(pk)); }
            }
            if (top && !percent) { tail.Add(Tok.W("LIMIT")); tail.Add(count.Count == 1 ? count[0] : new Tok(K.Op, Lexer.Join(count))); }
            t.InsertRange(end, tail);
        }
        return Emit(t);
    }

    // Joins significant tokens with single spaces where needed.
    public static string Emit(List<Tok> t)
    {
        var sb = new StringBuilder();
        Tok prev = null;
        foreach (var x in t)
        {
            if (prev != null && !(prev.IsOp("(") || prev.IsOp(".") || x.IsOp(")") || x.IsOp(".") || x.IsOp(",") || x.Text.StartsWith("::") || (x.IsOp("(") && prev.Kind == K.Word)))
                sb.Append(' ');
            sb.Append(x.Text);
            prev = x;
        }
        return sb.ToString();
    }

    // CREATE TABLE name ( columns ) -> PostgreSQL, with IDENTITY, SQL Server types and defaults.
    public static string CreateTable(List<Tok> sig, Func<string, bool> isNumericColumn)
    {
        int open = sig.FindIndex(x => x.IsOp("("));
        int close = Lexer.Match(sig, open);
        var name = sig.GetRange(2, open - 2).Where(x => !(x.IsName && Name(x) == "dbo")).ToList();
        string table = string.Concat(name.Where(x => x.IsName).Select(Name));
        var defs = new List<string>();
        foreach (var part in Lexer.SplitCommas(sig.GetRange(open + 1, close - open - 1)))
        {
            var p = Lexer.Sig(part);
            if (p.Count == 0) continue;
            if (p[0].Is("constraint") || p[0].Is("primary") || p[0].Is("unique") || p[0].Is("foreign") || p[0].Is("check"))
            {
                defs.Add(Emit(CleanConstraint(p)));
                continue;
            }
            var sb = new StringBuilder(QName(Name(p[0])));
            int i = 1;
            // SQL Server computes this column from its expression; here it is an ordinary column
            // that stays null unless a value is inserted.
            if (p[i].Is("as")) { defs.Add(QName(Name(p[0])) + " text"); continue; } // computed column: unsupported
            sb.Append(' ').Append(ReadType(p, ref i));
            while (i < p.Count)
            {
                if (p[i].Is("identity"))
                {
                    string seed = "1", inc = "1";
                    i++;
                    if (i < p.Count && p[i].IsOp("("))
                    {
                        int c = Lexer.Match(p, i);
                        var a = Lexer.SplitCommas(p.GetRange(i + 1, c - i - 1));
                        seed = Lexer.Join(a[0]).Trim();
                        if (a.Count > 1) inc = Lexer.Join(a[1]).Trim();
                        i = c + 1;
                    }
                    sb.Append(" GENERATED BY DEFAULT AS IDENTITY (START WITH " + seed + " INCREMENT BY " + inc + ")");
                }
                else if (p[i].Is("not") && i + 1 < p.Count && p[i + 1].Is("null")) { sb.Append(" NOT NULL"); i += 2; }
                else if (p[i].Is("null")) { sb.Append(" NULL"); i++; }
                else if (p[i].Is("constraint")) i += 2;
                else if (p[i].Is("default"))
                {
                    i++;
                    int st = i;
                    if (p[i].IsOp("(")) i = Lexer.Match(p, i) + 1;
                    else { i++; if (i < p.Count && p[i].IsOp("(")) i = Lexer.Match(p, i) + 1; }
                    sb.Append(" DEFAULT ").Append(Translate(p.GetRange(st, i - st), isNumericColumn));
                }
                else if (p[i].Is("primary")) { sb.Append(" PRIMARY KEY"); i += 2; }
                else if (p[i].Is("unique")) { sb.Append(" UNIQUE"); i++; }
                else if (p[i].Is("collate")) i += 2;
                else if (p[i].Is("references"))
                {
                    sb.Append(" REFERENCES");
                    i++;
                    while (i < p.Count && !p[i].IsOp("(")) { if (!(p[i].IsName && Name(p[i]) == "dbo") && !p[i].IsOp(".")) sb.Append(' ').Append(QName(Name(p[i]))); i++; }
                    int c = Lexer.Match(p, i);
                    sb.Append(' ').Append(Emit(p.GetRange(i, c - i + 1)));
                    i = c + 1;
                }
                else i++; // CLUSTERED, ROWGUIDCOL, NOT FOR REPLICATION ...
            }
            defs.Add(sb.ToString());
        }
        return "CREATE TABLE " + QName(table) + " (\n  " + string.Join(",\n  ", defs) + "\n)";
    }

    static List<Tok> CleanConstraint(List<Tok> p)
    {
        var r = new List<Tok>();
        for (int i = 0; i < p.Count; i++)
        {
            var x = p[i];
            if (x.Is("clustered") || x.Is("nonclustered") || x.Is("asc") || x.Is("desc")) continue;
            if (x.Is("with") && i + 1 < p.Count && p[i + 1].IsOp("(")) { i = Lexer.Match(p, i + 1); continue; }
            if (x.Is("on") && i + 1 < p.Count && p[i + 1].IsName && !p[i + 1].Is("delete") && !p[i + 1].Is("update")) { i++; continue; }
            if (x.IsName && Name(x) == "dbo" && i + 1 < p.Count && p[i + 1].IsOp(".")) { i++; continue; }
            r.Add(x.Kind == K.QIdent ? new Tok(K.QIdent, QName(x.Val), x.Val) : x);
        }
        return r;
    }
}
