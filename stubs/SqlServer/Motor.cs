// Stand-in for Microsoft SQL Server (see Servidor.cs): runs the SQL on SQLite through
// Mono.Data.Sqlite, after rewriting the T-SQL that ConsultaBD writes, and answers the stored
// procedure BuscarCualquierColumna (sql/BuscarCualquierColumna.sql) the same way on SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class Motor
    {
        readonly SqliteConnection conexion;

        public Motor(string baseDatos)
        {
            conexion = new SqliteConnection("Data Source=" + baseDatos);
            conexion.Open();
        }

        /// <summary>
        /// Ejecuta un lote y escribe sus resultados; con rpc los cierra como los de un procedimiento
        /// </summary>
        public void Ejecutar(string sql, Dictionary<string, object> parametros, Respuesta r, bool rpc)
        {
            int fin = rpc ? 0xFE : 0xFD;
            lock (conexion)
            {
                try
                {
                    using (SqliteCommand com = new SqliteCommand(Traducir(sql), conexion))
                    {
                        foreach (KeyValuePair<string, object> p in parametros)
                            com.Parameters.AddWithValue(p.Key, p.Value);
                        using (SqliteDataReader rd = com.ExecuteReader())
                        {
                            do
                            {
                                if (rd.FieldCount > 0)
                                    Resultado(rd, r, rpc ? 0xFF : 0xFD);
                            } while (rd.NextResult());
                            r.Done(fin, rd.RecordsAffected >= 0 ? 0x10 : 0, 0, Math.Max(rd.RecordsAffected, 0));
                        }
                    }
                }
                catch (Exception ex)
                {
                    r.Error(ex.Message);
                    r.Done(fin, 0x02, 0, 0);
                }
            }
        }

        /// <summary>
        /// BuscarCualquierColumna: las filas de @tabla en que alguna columna contiene @buscarTermino
        /// </summary>
        public void Procedimiento(string nombre, Dictionary<string, object> p, Respuesta r)
        {
            // Only a name ending in BuscarCualquierColumna, with brackets dropped and in any case,
            // is served here, whatever prefix it carries. Every other procedure gets a not-found
            // error, while SQL Server would run any procedure that exists.
            if (!nombre.Replace("]", "").EndsWith("BuscarCualquierColumna", StringComparison.OrdinalIgnoreCase))
            {
                r.Error("Could not find stored procedure '" + nombre + "'.");
                r.Done(0xFE, 0x02, 0, 0);
                return;
            }
            string tabla = p["@tabla"].ToString().Replace("[", "").Replace("]", "");
            List<string> condiciones = new List<string>();
            lock (conexion)
            {
                using (SqliteCommand com = new SqliteCommand("select name from pragma_table_info(@tabla)", conexion))
                {
                    com.Parameters.AddWithValue("@tabla", tabla);
                    using (SqliteDataReader rd = com.ExecuteReader())
                        while (rd.Read())
                            condiciones.Add("[" + rd.GetString(0) + "] like '%' + @buscarTermino + '%'");
                }
            }
            string sql = "select " + (true.Equals(p["@top200"]) ? "top 200 " : "") + "* from [" + tabla + "]" +
                         " where (" + (condiciones.Count > 0 ? string.Join(" or ", condiciones) : "0") + ")" +
                         p["@vigente"] + p["@filtrosAdicionales"] + " " + p["@orderBy"];
            Ejecutar(sql, new Dictionary<string, object> { { "@buscarTermino", p["@buscarTermino"] } }, r, true);
        }

        /// <summary>
        /// Reescribe para SQLite: quita execute as y revert, top N pasa a limit N y + junto a un texto a ||
        /// </summary>
        public static string Traducir(string sql)
        {
            // Execute as and revert are removed before the batch runs, so the statements run with
            // no change of user. SQL Server instead switches the security context until revert.
            sql = Regex.Replace(sql, @"\bexec(ute)?\s+as\s+\w+(\s*=\s*'[^']*')?|\brevert\b", "", RegexOptions.IgnoreCase);
            StringBuilder salida = new StringBuilder();
            StringBuilder sentencia = new StringBuilder();
            bool enTexto = false;
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] == '\'')
                    enTexto = !enTexto;
                // Only a + next to a quoted literal becomes ||. A + between two text columns stays
                // addition in SQLite, which turns the text into numbers, where SQL Server would
                // join the strings.
                if (!enTexto && sql[i] == '+' && (Vecino(sql, i, -1) == '\'' || Vecino(sql, i, 1) == '\''))
                    sentencia.Append("||");
                else if (!enTexto && sql[i] == ';')
                {
                    salida.Append(Limitar(sentencia.ToString())).Append(';');
                    sentencia.Clear();
                }
                else
                    sentencia.Append(sql[i]);
            }
            return salida.Append(Limitar(sentencia.ToString())).ToString();
        }

        static char Vecino(string sql, int i, int paso)
        {
            do
                i += paso;
            while (i >= 0 && i < sql.Length && char.IsWhiteSpace(sql[i]));
            return i >= 0 && i < sql.Length ? sql[i] : ' ';
        }

        static string Limitar(string sentencia)
        {
            Match m = Regex.Match(sentencia, @"^(\s*select\s+)top\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value + sentencia.Substring(m.Length) + " limit " + m.Groups[2].Value : sentencia;
        }

        /// <summary>
        /// COLMETADATA, las filas y DONE de un resultado; el tipo de cada columna sale del tipo declarado
        /// en SQLite, o del primer valor cuando no lo tiene
        /// </summary>
        static void Resultado(SqliteDataReader rd, Respuesta r, int token)
        {
            List<object[]> filas = new List<object[]>();
            while (rd.Read())
            {
                object[] fila = new object[rd.FieldCount];
                rd.GetValues(fila);
                filas.Add(fila);
            }
            string[] tipos = new string[rd.FieldCount];
            int[] escalas = new int[rd.FieldCount];
            r.Byte(0x81);
            r.Corto(rd.FieldCount);
            for (int c = 0; c < rd.FieldCount; c++)
            {
                // Columns are sent only as bit, int, bigint, float, decimal or nvarchar(max). A
                // varchar, date or any other declared type comes back as nvarchar(max) text,
                // unlike SQL Server, which reports each column's own type.
                tipos[c] = Tipo(rd.GetDataTypeName(c), filas.Find(f => !(f[c] is DBNull)), c, out int precision, out escalas[c]);
                r.Bytes(0, 0, 0, 0, 1, 0);
                if (tipos[c] == "bit")
                    r.Bytes(0x68, 1);
                else if (tipos[c] == "int")
                    r.Bytes(0x26, 4);
                else if (tipos[c] == "bigint")
                    r.Bytes(0x26, 8);
                else if (tipos[c] == "float")
                    r.Bytes(0x6D, 8);
                else if (tipos[c] == "decimal")
                    r.Bytes(0x6A, 17, (byte)precision, (byte)escalas[c]);
                else
                    r.Bytes(0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34);
                r.BVarChar(rd.GetName(c));
            }
            foreach (object[] fila in filas)
            {
                r.Byte(0xD1);
                for (int c = 0; c < fila.Length; c++)
                {
                    object v = fila[c];
                    if (v is DBNull)
                        r.Bytes(tipos[c] == "nvarchar" ? new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF } : new byte[] { 0 });
                    else if (tipos[c] == "bit")
                        r.Bytes(1, (byte)(Convert.ToBoolean(v) ? 1 : 0));
                    else if (tipos[c] == "int")
                        r.Bytes(4).Bytes(BitConverter.GetBytes(Convert.ToInt32(v)));
                    else if (tipos[c] == "bigint")
                        r.Bytes(8).Bytes(BitConverter.GetBytes(Convert.ToInt64(v)));
                    else if (tipos[c] == "float")
                        r.Bytes(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                    else if (tipos[c] == "decimal")
                    {
                        decimal d = decimal.Round(Convert.ToDecimal(v), escalas[c]);
                        int[] partes = decimal.GetBits(decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, escalas[c])));
                        r.Bytes(17, (byte)(d < 0 ? 0 : 1));
                        for (int k = 0; k < 4; k++)
                            r.Bytes(BitConverter.GetBytes(k < 3 ? partes[k] : 0));
                    }
                    else
                    {
                        byte[] texto = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                        r.Bytes(BitConverter.GetBytes((long)texto.Length));
                        if (texto.Length > 0)
                            r.Bytes(BitConverter.GetBytes(texto.Length)).Bytes(texto);
                        r.Bytes(0, 0, 0, 0);
                    }
                }
            }
            r.Done(token, 0x11, 0xC1, filas.Count);
        }

        static string Tipo(string declarado, object[] ejemplo, int c, out int precision, out int escala)
        {
            string d = declarado.ToUpperInvariant();
            object v = ejemplo == null ? null : ejemplo[c];
            if (d == "")
                d = v is bool ? "BIT" : v is long || v is int ? "BIGINT" : v is double ? "FLOAT" : v is decimal ? "DECIMAL" : "";
            Match m = Regex.Match(d, @"\((\d+)\s*(,\s*(\d+))?\)");
            precision = m.Success ? int.Parse(m.Groups[1].Value) : d.Contains("MONEY") ? 19 : 18;
            escala = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : d.Contains("MONEY") ? 4 : 0;
            if (d.Contains("BIT") || d.Contains("BOOL"))
                return "bit";
            if (d.Contains("BIGINT") || d.Contains("INTEGER"))
                return "bigint";
            if (d.Contains("INT"))
                return "int";
            if (d.Contains("DEC") || d.Contains("NUMERIC") || d.Contains("MONEY"))
                return "decimal";
            if (d.Contains("REAL") || d.Contains("FLOA") || d.Contains("DOUB"))
                return "float";
            return "nvarchar";
        }
    }
}
