// Stand-in for the maker's LORVAVEX.PROCNASA framework (GLOBAL, CLS_Config99, CLS_USUARIO, SqlHelper) and
// LORVAVEX.CLS_Customization, written from BlackListsNET's callers. SQL Server is stood in for by MariaDB:
// SqlHelper runs the program's T-SQL through MySqlConnector, mapped to the MariaDB dialect.
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.PROCNASA.DataAccess;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace LORVAVEX
{
    public class CLS_Customization
    {
        public string CultureFormat { get; set; }
        public string Theme { get; set; }
    }
}

namespace LORVAVEX.PROCNASA
{
    public static class GLOBAL
    {
        public static string SateliteProductName { get; set; }
        public static string SateliteProductVersion { get; set; }
        public static CLS_Config99 CONFIG { get; set; }
        public static CLS_Customization Customization { get; set; }
        public static CLS_USUARIO gUsuario { get; set; }
    }
}

namespace LORVAVEX.PROCNASA.Classes
{
    /// <summary>Configuracion de conexion, leida del archivo [nombre].ini junto al programa (Clave=Valor por linea).</summary>
    public class CLS_Config99
    {
        readonly string name;
        public CLS_Config99(string name) { this.name = name; }

        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string DbSystem { get; set; }
        public string DbPass { get; set; }
        public string DbEstuder { get; set; }
        public string ProjectName { get; set; }
        public string ProjectCode { get; set; }
        public string LicenseCode { get; set; }
        public string LicenseObjectId { get; set; }
        public string LicenseSerial { get; set; }
        public string SystemConnectionString { get; set; }
        public string PassConnectionString { get; set; }
        public string EstuderConnectionString { get; set; }
        public string CONN_STRING_SIST { get; set; }
        public string CONN_STRING_PASS { get; set; }
        public string CONN_STRING_BOOK { get; set; }
        public string CLAVE_SISTEMA { get; set; }

        public void Read()
        {
            ReadInto(this, name);
            const string connection = "server={0};uid={1};pwd={2};database={3}";
            SystemConnectionString = string.Format(connection, Server, Username, Password, DbSystem);
            PassConnectionString = string.Format(connection, Server, Username, Password, DbPass);
            EstuderConnectionString = string.Format(connection, Server, Username, Password, DbEstuder);
        }

        /// <summary>Asigna a las propiedades del objeto los valores del archivo de configuracion que llevan su nombre.</summary>
        public static void ReadInto(object target, string name)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".ini")))
            {
                int equal = line.IndexOf('=');
                if (equal > 0) target.GetType().GetProperty(line.Substring(0, equal).Trim())?.SetValue(target, line.Substring(equal + 1).Trim());
            }
        }
    }
}

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>Usuario del sistema (tabla USUARIOS de la base de contraseñas).</summary>
    public class CLS_USUARIO
    {
        public string Login { get; set; }
        public string Password { get; set; }

        public static bool ExistUsuario_(string login, string password)
        {
            return SqlHelper.ExecuteDatatable(string.Format("select LOGIN from USUARIOS where LOGIN = '{0}' and PASSWORD = '{1}'",
                login.Replace("'", "''"), password.Replace("'", "''")), GLOBAL.CONFIG.PassConnectionString).Rows.Count > 0;
        }

        public static CLS_USUARIO GetUsuaurioByLogin_(string login)
        {
            DataTable users = SqlHelper.ExecuteDatatable(string.Format("select LOGIN, PASSWORD from USUARIOS where LOGIN = '{0}'",
                login.Replace("'", "''")), GLOBAL.CONFIG.PassConnectionString);
            return users.Rows.Count == 0 ? null : new CLS_USUARIO { Login = users.Rows[0]["LOGIN"].ToString(), Password = users.Rows[0]["PASSWORD"].ToString() };
        }
    }
}

namespace LORVAVEX.PROCNASA.DataAccess
{
    public static class SqlHelper
    {
        static MySqlConnection Open(string connectionString)
        {
            MySqlConnection connection = new MySqlConnection(new MySqlConnectionStringBuilder(connectionString) { AllowUserVariables = true }.ConnectionString);
            connection.Open();
            new MySqlCommand("SET SESSION sql_mode = 'MSSQL'", connection).ExecuteNonQuery();
            return connection;
        }

        public static bool VerifyDatabaseConnection(string connectionString)
        {
            try
            {
                using (Open(connectionString)) return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Ejecuta el lote en una sola sesion y regresa los renglones de su ultima sentencia que regresa renglones.</summary>
        public static DataTable ExecuteDatatable(string sql, string connectionString)
        {
            using (MySqlConnection connection = Open(connectionString))
                return Run(connection, sql, new DataTable());
        }

        static DataTable Run(MySqlConnection connection, string batch, DataTable last)
        {
            foreach (string statement in Split(batch))
            {
                if (Regex.IsMatch(statement, @"^\s*declare\b", RegexOptions.IgnoreCase)) continue;
                Match exec = Regex.Match(statement, @"^\s*exec\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (exec.Success)
                {
                    // exec('..'+@v+'..'): the server joins the literal with the variables' values, then the result runs as a batch
                    string text = new MySqlCommand("SELECT CONCAT(" + Outside(exec.Groups[1].Value, '+', ",") + ")", connection).ExecuteScalar().ToString();
                    last = Run(connection, text, last);
                    continue;
                }
                using (MySqlDataReader reader = new MySqlCommand(Map(statement), connection).ExecuteReader())
                {
                    if (reader.FieldCount == 0) continue;
                    last = new DataTable();
                    last.Load(reader);
                }
            }
            return last;
        }

        /// <summary>T-SQL a MariaDB (modo MSSQL): sin [dbo]., select into #t, STUFF/FOR XML PATH, ISNULL, LEN.</summary>
        static string Map(string statement)
        {
            statement = Regex.Replace(statement, @"\[dbo\]\.", "", RegexOptions.IgnoreCase);
            statement = Regex.Replace(statement, @"^\s*select\s+(.*?)\binto\s+#(\w+)", "create temporary table $2 as select $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            statement = Regex.Replace(statement, @"#(\w+)", "$1");
            statement = Regex.Replace(statement, @"\(\s*SELECT\s+('[^']*')\s*\+\s*([\w.]+)\s+(FROM\s.*?)\s+FOR\s+XML\s+PATH\s*\(''\)\s*\)",
                "( SELECT GROUP_CONCAT($1, $2 SEPARATOR '') $3 )", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            statement = Regex.Replace(statement, @"\bSTUFF\(", "INSERT(", RegexOptions.IgnoreCase);
            statement = Regex.Replace(statement, @"\bISNULL\(", "IFNULL(", RegexOptions.IgnoreCase);
            return Regex.Replace(statement, @"\bLEN\(", "CHAR_LENGTH(", RegexOptions.IgnoreCase);
        }

        /// <summary>Replaces a character outside quotes.</summary>
        static string Outside(string text, char from, string to)
        {
            StringBuilder result = new StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '\'') quoted = !quoted;
                if (c == from && !quoted) result.Append(to); else result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>Splits a batch at ';' and before select, drop, set, exec and declare (not after UNION), at depth 0 outside quotes.</summary>
        static List<string> Split(string batch)
        {
            List<string> statements = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            string previous = "";
            for (int i = 0; i < batch.Length; i++)
            {
                char c = batch[i];
                if (c == '\'') quoted = !quoted;
                if (quoted || c == '\'') continue;
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ';' && depth == 0)
                {
                    statements.Add(batch.Substring(start, i - start));
                    start = i + 1;
                }
                else if (char.IsLetter(c) && (i == 0 || !(char.IsLetterOrDigit(batch[i - 1]) || "_@#".IndexOf(batch[i - 1]) >= 0)))
                {
                    string word = Regex.Match(batch.Substring(i), @"^\w+").Value.ToLowerInvariant();
                    if (depth == 0 && previous != "union" && Array.IndexOf(new[] { "select", "drop", "set", "exec", "declare" }, word) >= 0)
                    {
                        statements.Add(batch.Substring(start, i - start));
                        start = i;
                    }
                    previous = word;
                    i += word.Length - 1;
                }
            }
            statements.Add(batch.Substring(start));
            return statements.FindAll(s => s.Trim().Length > 0);
        }
    }
}
