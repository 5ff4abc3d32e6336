using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace Util
{    
    /// <summary>
    /// Helpers that run a prepared SqlCommand. Every failure is written to the console and then
    /// rethrown to the caller.
    /// </summary>
    public static class ConsultaBD
    {
        /// <summary>
        /// Retorna una lista de string mediante una sentencia sql CON parametros.
        /// </summary>
        /// <param name="com">Comando con la sentencia SQL, la conexion y los parametros si es necesario</param>
        /// <param name="nombrePrimerElemento">Primer elemento de la lista, si no es null</param>
        /// <returns>La lista de string</returns>
        public static List<String> GetLista(SqlCommand com, string nombrePrimerElemento)
        {
            List<String> lista = new List<string>();
            if (nombrePrimerElemento != null)
            {
                lista.Add(nombrePrimerElemento);
            }
            try
            {
                // GetLista opens the connection itself, so it must arrive closed. The finally
                // block closes it again whether or not the read succeeded.
                com.Connection.Open();
                SqlDataReader rd = com.ExecuteReader();
                while (rd.Read())
                {
                    // Only the first column of each row is read, and the optional first element
                    // stays ahead of all rows.
                    lista.Add(rd[0].ToString());
                }
            }
            catch (SqlException ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            finally
            {
                com.Connection.Close();
            }
            return lista;
        }

        /// <summary>
        /// Retorna un DataTable mediante una sentencia sql CON parametros.
        /// </summary>
        /// <param name="com">Comando con la sentencia SQL donde los parámetros estan
        /// del tipo @nomParam, la conexion y los parametros</param>
        /// <returns></returns>
        public static DataTable GetTabla(SqlCommand com)
        {
            DataTable tabla = new DataTable();
            try
            {
                // Fill opens the connection if it is closed and closes it again afterwards, so the
                // caller does not manage it here.
                SqlDataAdapter da = new SqlDataAdapter(com);
                da.Fill(tabla);
            }
            catch (SqlException ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return tabla;
        }

        /// <summary>
        /// Retorna un DataSet mediante una sentencia sql CON parametros.
        /// </summary>
        /// <param name="com">Comando con la sentencia SQL donde los parámetros estan
        /// del tipo @nomParam, la conexion y los parametros</param>
        /// <returns></returns>
        public static DataSet GetDataSetTablas(SqlCommand com)
        {
            DataSet ds = new DataSet();
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(com);
                // Fill adds one DataTable per result set returned by the command.
                da.Fill(ds);
            }
            catch (SqlException ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Método general que busca un campo dentro de todas las columnas de una tabla
        /// </summary>
        /// <param name="nombreColumnaABuscar">Nombre de la columna dentro de la vista que se desea ciclar para indagar la existencia del termino</param>
        /// <param name="valorEnColumna">Valor cuya existencia se comprueba en la columna</param>
        /// <param name="nombreColumnaVigente">Cuando la vista tiene columna vigente si la tiene</param>
        /// <param name="filtroAdicional">EJ: and Rut=’11111111’ o más de un filtro, Ejemplo: " and (ID_TipoDocumento like '" + this.iluTiposDoc.Text + "' and ID_ProgramaPlan like '" + this.iluProPlan.Text + "') and Estado like '" + this.iluEstado.Text + "'"
        /// </param>
        /// <param name="orderBy">Ordenamiento de la consulta ejemplo: Rut asc</param>
        /// <param name="nombreVista">Nombre de la vista a mostrar</param>
        /// <param name="nombreColumnaPK">Llave primaria de la vista que se consulta</param>
        /// <param name="top200">Solo muestra las 200 filas primeras resultados</param>
        /// <param name="con">Es de tipo SqlConnection</param>
        /// <returns>Puede devolver un DataTable asi : dataGrid_TipoDocPP.DataSource = TipoDocProPlaBD.buscarCualquierColumna(.....</returns>
        public static DataTable BuscarCualquierColumna(string nombreColumnaABuscar, string valorEnColumna, string nombreColumnaVigente, string filtroAdicional,
                                                string orderBy, string nombreVista, string nombreColumnaPK, bool top200, SqlConnection con)
        {
            // A null ejecutarCOMO means no prefix before the select and no revert after it.
            return doBuscarCualquierColumna(nombreColumnaABuscar, valorEnColumna, nombreColumnaVigente, filtroAdicional,
                                                orderBy, nombreVista, nombreColumnaPK, top200, null, con);
        }
        public static DataTable BuscarCualquierColumna(string nombreColumnaABuscar, string valorEnColumna, string nombreColumnaVigente, string filtroAdicional,
                                                string orderBy, string nombreVista, string nombreColumnaPK, bool top200, string ejecutarCOMO, SqlConnection con)
        {
            return doBuscarCualquierColumna(nombreColumnaABuscar, valorEnColumna, nombreColumnaVigente, filtroAdicional,
                                                orderBy, nombreVista, nombreColumnaPK, top200, ejecutarCOMO, con);
        }
        /// <summary>
        /// nombreColumnaABuscar is the only text argument not normalised from null. nombreColumnaPK
        /// must also be non-null outside the "Cualquiera" branch.
        /// </summary>
        private static DataTable doBuscarCualquierColumna(string nombreColumnaABuscar, string valorEnColumna, string nombreColumnaVigente, string filtroAdicional,
                                                string orderBy, string nombreVista, string nombreColumnaPK, bool top200, string ejecutarCOMO, SqlConnection con)
        {
            SqlCommand com = new SqlCommand();
            com.Connection = con;
            if (valorEnColumna == null)
            {
                valorEnColumna = string.Empty;
            }

            string strVigentes = string.Empty;
            if (nombreColumnaVigente == null)
            {
                nombreColumnaVigente = string.Empty;
            }
            // Brackets are removed before rewrapping so "[Vigente]" does not become "[[Vigente]]".
            // A non-empty name keeps only rows where that column equals 1.
            nombreColumnaVigente = nombreColumnaVigente.Replace("[", "").Replace("]", "");
            if (nombreColumnaVigente != string.Empty)
            {
                strVigentes = " and [" + nombreColumnaVigente + "]=1";
            }            

            if (filtroAdicional == null)
            {
                filtroAdicional = string.Empty;                
            }

            if (orderBy == null)
            {
                orderBy = string.Empty;
            }
            //Cada columna del ordenamiento va entre [] y solo admite asc o desc tras ella
            string[] columnasOrden = orderBy.Replace("order by", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Each order column is rewrapped in brackets, and only a trailing asc or desc is kept
            // outside them. "order by Rut asc, [Nombre]" becomes "[Rut] asc, [Nombre]". An empty
            // orderBy yields no entries and no order by clause.
            for (int i = 0; i < columnasOrden.Length; i++)
            {
                string columnaOrden = columnasOrden[i].Trim(), direccion = string.Empty;
                if (columnaOrden.ToLower().EndsWith(" asc") || columnaOrden.ToLower().EndsWith(" desc"))
                {
                    direccion = columnaOrden.Substring(columnaOrden.LastIndexOf(' '));
                    columnaOrden = columnaOrden.Remove(columnaOrden.LastIndexOf(' '));
                }
                columnasOrden[i] = "[" + columnaOrden.Trim().Replace("[", "").Replace("]", "") + "]" + direccion;
            }
            orderBy = string.Join(", ", columnasOrden);

            string strRevert = string.Empty;
            if (ejecutarCOMO == null)
            {
                ejecutarCOMO = string.Empty;
            }
            if (ejecutarCOMO != string.Empty)
            {
                strRevert = " revert ";
            }

            // Only the exact, case-sensitive "Cualquiera" goes to the stored procedure. In that
            // branch nombreColumnaPK is not used, and ejecutarCOMO is passed as a parameter
            // instead of being prefixed, so strRevert is not used.
            if (nombreColumnaABuscar.Equals("Cualquiera"))
            {
                if(orderBy != string.Empty)
                {
                    orderBy = " order by " + orderBy;
                }
                com.CommandType = CommandType.StoredProcedure;
                com.CommandText = "BuscarCualquierColumna";
                com.Parameters.Add("@buscarTermino", SqlDbType.VarChar).Value = valorEnColumna;
                com.Parameters.Add("@tabla", SqlDbType.VarChar).Value = nombreVista;
                com.Parameters.Add("@vigente", SqlDbType.VarChar).Value = strVigentes;
                com.Parameters.Add("@filtrosAdicionales", SqlDbType.VarChar).Value = filtroAdicional;
                com.Parameters.Add("@top200", SqlDbType.Bit).Value = top200;
                com.Parameters.Add("@orderBy", SqlDbType.VarChar).Value = orderBy;
                com.Parameters.Add("@ejecutarCOMO", SqlDbType.VarChar).Value = ejecutarCOMO;
            }
            else
            {
                // The search value is bound as a parameter here, before valorEnColumna is reused
                // below to hold the where fragment. Moving this line after the branches would send
                // the fragment as the value.
                com.Parameters.Add("@valorEnColumna", SqlDbType.VarChar).Value = valorEnColumna;
                if (nombreColumnaABuscar.Contains("+"))
                {
                    nombreColumnaPK = nombreColumnaPK.Replace("[", "").Replace("]", "");
                    string[] columnasABuscar = nombreColumnaABuscar.Split(new char[] { '+' });
                    string aux = " and (";
                    foreach (String columna in columnasABuscar)
                    {
                        // With "Rut+Nombre" this builds " and ([Rut] like '%' + @valorEnColumna +
                        // '%' or [Nombre] like '%' + @valorEnColumna + '%' )" once the trailing
                        // "or )" is replaced.
                        aux = aux + "[" + columna.Replace("[", "").Replace("]", "") + "] like '%' + @valorEnColumna + '%' or ";
                    }
                    aux += ")";
                    valorEnColumna = aux.Replace("or )", ")");
                }
                else
                {
                    nombreColumnaABuscar = nombreColumnaABuscar.Replace("[", "").Replace("]", "");
                    nombreColumnaPK = nombreColumnaPK.Replace("[", "").Replace("]", "");
                    // A single column gets no wildcards here, so the caller must put % in the
                    // value for a partial match.
                    valorEnColumna = " and [" + nombreColumnaABuscar + "] like @valorEnColumna";
                }            
                
                string top200F = string.Empty;
                if(top200)
                {
                    top200F = " top 200 ";
                }
                if (orderBy != string.Empty)
                {
                    orderBy = " order by " + orderBy;
                }

                // The view name loses its brackets and each dot becomes "].[", so "dbo.Vista" is
                // sent as "[dbo].[Vista]". The [PK]=[PK] condition gives a where clause that every
                // later fragment extends with " and ...", so filtroAdicional must begin with " and
                // ". The ejecutarCOMO text goes before the select and strRevert after the order
                // by.
                com.CommandText = ejecutarCOMO + " select " + top200F + " * from [" + nombreVista.Replace("[", "").Replace("]", "").Replace(".", "].[") + "]" +
                                    " where [" + nombreColumnaPK + "]=[" + nombreColumnaPK + "] " +
                                    valorEnColumna + strVigentes + filtroAdicional +
                                    orderBy + strRevert;
            }
            return ConsultaBD.GetTabla(com);
        }
    }
}
