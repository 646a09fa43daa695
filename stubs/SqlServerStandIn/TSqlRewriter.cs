// Stand-in for SQL Server: rewrites the T-SQL that the project and its schema send into
// MariaDB's dialect. Only the forms the code sends are handled; this is no general translator.
namespace SqlServerStandIn
{
    using System.Text;
    using System.Text.RegularExpressions;

    public static class TSqlRewriter
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public static string Rewrite(string nSql)
        {
            StringBuilder tResult = new StringBuilder();
            foreach (string tStatement in splitStatements(nSql))
            {
                tResult.Append(rewriteStatement(tStatement));
            }
            return tResult.ToString();
        }

        /// <summary>Splits on the semicolons outside string literals, keeping them.</summary>
        private static string[] splitStatements(string nSql)
        {
            System.Collections.Generic.List<string> tStatements = new System.Collections.Generic.List<string>();
            bool tInString = false;
            int tStart = 0;
            for (int i = 0; i < nSql.Length; i++)
            {
                if (nSql[i] == '\'')
                {
                    tInString = !tInString;
                }
                else if (nSql[i] == ';' && !tInString)
                {
                    tStatements.Add(nSql.Substring(tStart, i + 1 - tStart));
                    tStart = i + 1;
                }
            }
            tStatements.Add(nSql.Substring(tStart));
            return tStatements.ToArray();
        }

        private static string rewriteStatement(string nStatement)
        {
            string tEnd = "";
            string tSql = nStatement;
            if (tSql.TrimEnd().EndsWith(";"))
            {
                tSql = tSql.TrimEnd();
                tSql = tSql.Substring(0, tSql.Length - 1);
                tEnd = ";";
            }
            tSql = Regex.Replace(tSql, @"^(\s*delete\s+)(?!from\b)", "$1from ", Options);
            tSql = Regex.Replace(tSql, @"^(\s*insert\s+)(?!into\b)", "$1into ", Options);
            bool tIsTable = Regex.IsMatch(tSql, @"^\s*(create|alter)\s+table\b", Options);
            tSql = outsideStrings(tSql, tCode => rewriteCode(tCode, tIsTable));

            // select top n ... -> select ... limit n
            Match tTop = Regex.Match(tSql, @"^(\s*select\s+(?:distinct\s+)?)top\s+(\d+)\s+", Options);
            // Only a statement that begins with SELECT [DISTINCT] TOP and a bare number is
            // rewritten. TOP (n), or TOP inside a subquery, reaches MariaDB unchanged, though SQL
            // Server accepts both.
            if (tTop.Success)
            {
                tSql = tTop.Groups[1].Value + tSql.Substring(tTop.Length) + " limit " + tTop.Groups[2].Value;
            }
            return tSql + tEnd;
        }

        private static string rewriteCode(string nCode, bool nIsTable)
        {
            string tCode = Regex.Replace(nCode, @"\[([^\]]+)\]", "`$1`");
            // DATEDIFF is rewritten only with a seconds unit. With any other unit, such as day or
            // minute, it reaches MariaDB unchanged.
            tCode = Regex.Replace(tCode, @"\bdatediff\s*\(\s*(ss|s|second)\s*,", "timestampdiff(SECOND,", Options);
            tCode = Regex.Replace(tCode, @"\bcharindex\s*\(", "locate(", Options);
            tCode = Regex.Replace(tCode, @"\bisnull\s*\(", "ifnull(", Options);
            tCode = Regex.Replace(tCode, @"\bgetdate\s*\(\s*\)", "now()", Options);
            if (nIsTable)
            {
                tCode = Regex.Replace(tCode, @"\bidentity\s*\(\s*\d+\s*,\s*\d+\s*\)", "auto_increment", Options);
                tCode = Regex.Replace(tCode, @"\bnvarchar\s*\(\s*max\s*\)|\bntext\b", "longtext", Options);
                tCode = Regex.Replace(tCode, @"\bbit\b", "boolean", Options);
                tCode = Regex.Replace(tCode, @"\bfloat\b", "double", Options);
                tCode = Regex.Replace(tCode, @"\b(non)?clustered\b", "", Options);
            }
            return tCode;
        }

        /// <summary>Applies nRewrite to the parts of nSql outside '...' literals.</summary>
        private static string outsideStrings(string nSql, System.Func<string, string> nRewrite)
        {
            StringBuilder tResult = new StringBuilder();
            StringBuilder tCode = new StringBuilder();
            int i = 0;
            while (i < nSql.Length)
            {
                if (nSql[i] == '\'')
                {
                    int tEnd = i + 1;
                    while (tEnd < nSql.Length && !(nSql[tEnd] == '\'' && (tEnd + 1 >= nSql.Length || nSql[tEnd + 1] != '\'')))
                    {
                        tEnd += nSql[tEnd] == '\'' ? 2 : 1;
                    }
                    tResult.Append(nRewrite(tCode.ToString()));
                    tCode.Length = 0;
                    tResult.Append(nSql, i, System.Math.Min(tEnd + 1, nSql.Length) - i);
                    i = tEnd + 1;
                }
                else
                {
                    tCode.Append(nSql[i]);
                    i++;
                }
            }
            tResult.Append(nRewrite(tCode.ToString()));
            return tResult.ToString();
        }
    }
}
