// Stand-in for Microsoft SQL Server (see Program.cs): turns the few T-SQL forms that clients send
// into PostgreSQL, splits batches into statements, and gives result columns back the spelling of
// the identifiers written under Database/ (PostgreSQL folds unquoted names to lower case).
using System.Text;
using System.Text.RegularExpressions;

namespace StoreMan.Stubs.SqlServer;

static class Sql
{
    /// <summary>Splits a batch on ';' outside quotes and comments; empty statements are dropped.</summary>
    public static List<string> Split(string batch)
    {
        var list = new List<string>();
        var cur = new StringBuilder();
        for (int i = 0; i < batch.Length; i++)
        {
            char c = batch[i];
            int end = SkipQuoted(batch, i);
            if (end > i) { cur.Append(batch, i, end - i); i = end - 1; continue; }
            if (c == ';') { Add(list, cur); continue; }
            cur.Append(c);
        }
        Add(list, cur);
        return list;
    }

    // Mono's client appends " SET FMTONLY OFF" to a schema query without a ';'.
    static readonly Regex TrailingSet = new(@"^(?<stmt>.*\S)\s+(?<set>SET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF))$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    static void Add(List<string> list, StringBuilder sb)
    {
        var s = sb.ToString().Trim();
        sb.Clear();
        if (s.Length == 0) return;
        var m = TrailingSet.Match(s);
        if (m.Success) { list.Add(m.Groups["stmt"].Value); list.Add(m.Groups["set"].Value); }
        else list.Add(s);
    }

    /// <summary>If a quoted string, quoted name, bracket name, comment or dollar quote starts at i, the index after it.</summary>
    static int SkipQuoted(string s, int i)
    {
        char c = s[i];
        if (c == '\'' || c == '"' || c == '[')
        {
            char close = c == '[' ? ']' : c;
            int j = i + 1;
            while (j < s.Length)
            {
                if (s[j] == close)
                {
                    if (j + 1 < s.Length && s[j + 1] == close) { j += 2; continue; }
                    return j + 1;
                }
                j++;
            }
            return s.Length;
        }
        if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
        {
            int j = s.IndexOf('\n', i);
            return j < 0 ? s.Length : j;
        }
        if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
        {
            int j = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
            return j < 0 ? s.Length : j + 2;
        }
        if (c == '$')
        {
            var m = Regex.Match(s.Substring(i), @"^\$[A-Za-z_]*\$");
            if (m.Success)
            {
                int j = s.IndexOf(m.Value, i + m.Length, StringComparison.Ordinal);
                return j < 0 ? s.Length : j + m.Length;
            }
        }
        return i;
    }

    static readonly Regex Functions = new(@"\b(?:GETDATE\s*\(\s*\)|(?<f>ISNULL|LEN)(?=\s*\()|dbo\.)", RegexOptions.IgnoreCase);
    static readonly Regex Top = new(@"^\s*SELECT\s+(DISTINCT\s+)?(?<top>TOP\s*(\(\s*(?<n>[^)]+)\)|(?<n>\d+)))", RegexOptions.IgnoreCase);

    /// <summary>Rewrites one T-SQL statement into PostgreSQL: [names], N'text', GETDATE(), ISNULL, LEN, dbo., TOP n.</summary>
    public static string Translate(string stmt)
    {
        var sb = new StringBuilder();
        int plainStart = 0;
        void Flush(int upTo)
        {
            if (upTo > plainStart) sb.Append(Functions.Replace(stmt.Substring(plainStart, upTo - plainStart), m =>
                m.Value.StartsWith("GETDATE", StringComparison.OrdinalIgnoreCase) ? "LOCALTIMESTAMP"
                : m.Groups["f"].Value.ToUpperInvariant() switch { "ISNULL" => "COALESCE", "LEN" => "LENGTH", _ => "" }));
        }
        for (int i = 0; i < stmt.Length; i++)
        {
            int end = SkipQuoted(stmt, i);
            if (end <= i) continue;
            Flush(i);
            string q = stmt.Substring(i, end - i);
            if (q[0] == '[')
            {
                string name = q.Substring(1, q.Length - 2);
                if (name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && end < stmt.Length && stmt[end] == '.')
                {
                    plainStart = end + 1; i = end; continue;
                }
                q = "\"" + name.Replace("\"", "\"\"").ToLowerInvariant() + "\"";
            }
            else if (q[0] == '\'' && sb.Length > 0 && (sb[^1] == 'N' || sb[^1] == 'n') &&
                     (sb.Length == 1 || !char.IsLetterOrDigit(sb[^2]) && sb[^2] != '_'))
                sb.Length--;
            sb.Append(q);
            i = end - 1;
            plainStart = end;
        }
        Flush(stmt.Length);
        string r = sb.ToString();
        var top = Top.Match(r);
        if (top.Success)
            r = r.Substring(0, top.Groups["top"].Index) + r.Substring(top.Index + top.Length) +
                " LIMIT NULLIF(" + top.Groups["n"].Value.Trim() + ", 0)";
        return r;
    }

    static readonly Regex SetOption = new(@"^\s*SET\s+(?<opt>[A-Z_]+)\s+(?<val>ON|OFF|\d+|\w+)\s*$", RegexOptions.IgnoreCase);

    /// <summary>Recognises a T-SQL session "SET option value" statement.</summary>
    public static bool IsSetOption(string stmt, out string option, out bool on)
    {
        var m = SetOption.Match(stmt);
        option = m.Success ? m.Groups["opt"].Value.ToUpperInvariant() : null;
        on = m.Success && m.Groups["val"].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
        return m.Success && option != "ROLE" && option != "SEARCH_PATH";
    }
}

/// <summary>
/// Spelling of identifiers as written in Database/*.sql: a lower-case result column name gets back
/// the spelling used most often there (XQueryId for xqueryid).
/// </summary>
static class NameCase
{
    static Dictionary<string, string> _map = new();

    public static void Load(string dir, ISet<string> keywords)
    {
        var counts = new Dictionary<string, Dictionary<string, int>>();
        if (Directory.Exists(dir))
            foreach (var file in Directory.GetFiles(dir, "*.sql"))
                foreach (Match m in Regex.Matches(File.ReadAllText(file), @"[A-Za-z_][A-Za-z0-9_]*"))
                {
                    string w = m.Value, k = w.ToLowerInvariant();
                    if (w == k || w == w.ToUpperInvariant() && keywords.Contains(k)) continue;
                    if (!counts.TryGetValue(k, out var spellings)) counts[k] = spellings = new();
                    spellings[w] = spellings.GetValueOrDefault(w) + 1;
                }
        _map = counts.ToDictionary(p => p.Key, p => p.Value.OrderByDescending(s => s.Value).First().Key);
    }

    public static string Restore(string name) =>
        name == name.ToLowerInvariant() && _map.TryGetValue(name, out var s) ? s : name;
}
