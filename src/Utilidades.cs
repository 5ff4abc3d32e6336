using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace Util
{
    public static class Utilidades
    {
        /// <summary>
        /// This is read once, when the class is first used, so a later change of the current
        /// culture is not seen. ConvertirAMoneda splits the input on it but always writes "." and
        /// "," in the output.
        /// </summary>
        static string separador = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

        /// <summary>
        /// Retorna la representación (conversión binaria) del string entregado.
        /// </summary>
        /// <param name="str">String entregado, en un formato encondig Latin1
        /// O con el infaltable ISO-8859-1</param>
        /// <returns>Arreglo de bytes, lista para 
        /// insertar en un campo pdf, doc, xls, etc. de
        /// SQL Server (document, varbinary, imagen, etc.)
        /// </returns>
        public static Byte[] GetBytesDesdeString(String str)
        {
            //OJO con la codificacion... si no no salen los acentos :D
            //http://msdn.microsoft.com/es-es/library/system.text.encoding.getencoding.aspx
            //http://msdn.microsoft.com/es-es/library/system.text.encoding.getencoding(v=vs.71).aspx
            return System.Text.Encoding.GetEncoding(28591).GetBytes(str);
        }

        /// <summary>
        /// Retorna un string, en un formato encondig Latin1
        /// o con el infaltable ISO-8859-1, con la representación del
        /// campo binario entregado (byte[])
        /// </summary>
        /// <param name="bytes">arreglo de bytes </param>
        /// <returns>String, en un formato encondig Latin1
        /// O con el infaltable ISO-8859-1</returns>
        public static String GetStringDesdeBytes(byte[] bytes)
        {
            // This must use the same code page as GetBytesDesdeString so that text written by one
            // is read back by the other.
            return System.Text.Encoding.GetEncoding(28591).GetString(bytes);
        }

        /// <summary>
        /// Guarda un archivo binario en el path dado.
        /// </summary>
        /// <param name="path">Path donde se desea guardar el binario</param>
        /// <param name="bytes">arreglo de bytes</param>
        public static void GuardarBytesEnArchivo(String path, Byte[] bytes)
        {
            // An existing file at path is overwritten.
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Retorna un arreglo de bytes, para la ruta dada.
        /// </summary>
        /// <param name="ruta"></param>
        /// <returns>arreglo de bytes</returns>
        public static Byte[] GetBytesDesdeArchivo(String ruta)
        {
            return File.ReadAllBytes(ruta);
        }//fin GetBytesDesdeArchivo
        /// <summary>
        /// Convertir un DataGridView en una tabla
        /// </summary>
        /// <param name="miDataGrid"></param>
        public static DataTable ConvertirADataTable(DataGridView miDataGrid)
        {
            //http://msdn.microsoft.com/en-us/library/ms171639(v=vs.80).aspx
            DataTable miDataTable = new DataTable();
            DataColumn miDataColumn;
            DataRow miDataRow;
            int iColumns;
            int iColumna;
            foreach (DataGridViewColumn dgc in miDataGrid.Columns)
            {
                // This changes ValueType on the grid's own columns: null becomes object, and
                // checkbox columns become bool.
                if (dgc.ValueType == null)
                    dgc.ValueType = typeof(object);
                else if (dgc.CellType == typeof(DataGridViewCheckBoxCell))
                    dgc.ValueType = typeof(bool);
                miDataColumn = new DataColumn(dgc.Name, dgc.ValueType);
                miDataTable.Columns.Add(miDataColumn);
            }
            iColumns = miDataTable.Columns.Count; //nro columnas

            foreach (DataGridViewRow dgr in miDataGrid.Rows)
            {

                // Rows whose first cell is null are skipped entirely.
                if (dgr.Cells[0].Value != null)
                {
                    miDataRow = miDataTable.NewRow();
                    for (iColumna = 0; iColumna <= iColumns - 1; iColumna++)
                    {
                        // Cells are copied by position, so cell i must belong to column i.
                        miDataRow[iColumna] = dgr.Cells[iColumna].Value;

                    }
                    miDataTable.Rows.Add(miDataRow);
                }

            }
            return miDataTable;
        }

        /// <summary>
        /// Ajusta el autosize en el datagrid para que ocupe al menos 40 pixeles cada columna, mientras pueda
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="forzarFill"></param>
        public static void FillAllCells(System.Windows.Forms.DataGridView datagrid, Boolean forzarFill)
        {
            getFillAllCells(datagrid, forzarFill, 40);
        }

        /// <summary>
        /// Ajusta el autosize en el datagrid para que ocupe en anchoMinimoColumna el ancho de cada columna, mientras pueda
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="forzarFill"></param>
        /// <param name="anchoMinimoColumna"></param>
        public static void FillAllCells(System.Windows.Forms.DataGridView datagrid, Boolean forzarFill, int anchoMinimoColumna)
        {
            getFillAllCells(datagrid, forzarFill, anchoMinimoColumna);
        }

        /// <summary>
        /// Each visible column needs the larger of its MinimumWidth and its AllCells preferred
        /// width. anchototal sums these to decide whether the grid can be filled.
        /// </summary>
        private static void getFillAllCells(System.Windows.Forms.DataGridView datagrid, Boolean forzarFill, int anchoMinimoColumna)
        {
            datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            int anchototal = 0;
            int aceptadas = 0;

            foreach (DataGridViewColumn r in datagrid.Columns)
            {
                if (r.Visible)
                {
                    // MinimumWidth is only raised to anchoMinimoColumna, never lowered.
                    if (r.MinimumWidth < anchoMinimoColumna)
                        r.MinimumWidth = anchoMinimoColumna;

                    if (r.MinimumWidth > r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false))
                        anchototal = anchototal + r.MinimumWidth;
                    else
                        anchototal = anchototal + r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false);

                    aceptadas++;
                }
            }
            int restantesExtra = 0;
            // With no visible columns, only the mode reset to None takes effect.
            if (aceptadas > 0)
            {
                if (forzarFill)
                {
                    datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    // Leftover width is shared evenly with integer division. A width of 800 with
                    // row headers of 40 and 560 needed over 4 columns gives 50 extra each. When
                    // the columns already overflow, the share is clamped to 0.
                    restantesExtra = (datagrid.Width - anchototal - datagrid.RowHeadersWidth) / aceptadas;
                    if (restantesExtra < 0) restantesExtra = 0;
                    foreach (DataGridViewColumn r in datagrid.Columns)
                    {
                        if (r.Visible)
                        {
                            if (r.MinimumWidth > r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + restantesExtra)
                                r.Width = r.MinimumWidth;
                            else
                                r.Width = r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + restantesExtra;

                        }
                    }
                }
                else
                {
                    // Without forzarFill, Fill mode is used only when the columns fit. Otherwise
                    // the columns keep their needed width in AllCells mode.
                    if (anchototal + datagrid.RowHeadersWidth < datagrid.Width)
                    {
                        datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                        restantesExtra = (datagrid.Width - anchototal - datagrid.RowHeadersWidth) / aceptadas;
                        if (restantesExtra < 0) restantesExtra = 0;

                        foreach (DataGridViewColumn r in datagrid.Columns)
                        {


                            if (r.Visible)
                            {
                                r.Width = r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + restantesExtra;
                            }

                        }
                    }
                    else
                    {
                        datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

                        foreach (DataGridViewColumn r in datagrid.Columns)
                        {
                            if (r.Visible)
                            {
                                if (r.MinimumWidth > r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false))
                                    r.Width = r.MinimumWidth;
                                else
                                    r.Width = r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ajusta el autosize en el datagrid
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="autoSize"></param>
        public static void FillAllCells(System.Windows.Forms.DataGridView datagrid, DataGridViewAutoSizeColumnMode autoSize, Boolean forzar_fill)
        {
            datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            int anchototal = 0;
            int aceptadas = 0;

            foreach (DataGridViewColumn r in datagrid.Columns)
            {
                if (r.Visible)
                {
                    // MinimumWidth is set to 40 here even if it was larger. The loops below set
                    // the width of every column, hidden ones included, while only visible ones are
                    // counted.
                    r.MinimumWidth = 40;
                    anchototal = anchototal + r.GetPreferredWidth(autoSize, false);
                    aceptadas++;
                }
            }
            int restantesExtra = 0;
            if (aceptadas > 0)
            {
                if (forzar_fill)
                {
                    datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    restantesExtra = (datagrid.Width - anchototal - datagrid.RowHeadersWidth) / aceptadas;
                    if (restantesExtra < 0) restantesExtra = 0;
                    foreach (DataGridViewColumn r in datagrid.Columns)
                    {
                        // In this branch the width uses AllCells whatever autoSize is, while the
                        // total above used autoSize.
                        r.Width = r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + restantesExtra;
                    }
                }
                else
                {
                    if (anchototal + datagrid.RowHeadersWidth < datagrid.Width)
                    {
                        datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                        restantesExtra = (datagrid.Width - anchototal - datagrid.RowHeadersWidth) / aceptadas;
                        if (restantesExtra < 0) restantesExtra = 0;
                        foreach (DataGridViewColumn r in datagrid.Columns)
                        {
                            r.Width = r.GetPreferredWidth(autoSize, false) + restantesExtra;
                        }
                    }
                    else
                    {
                        // The cast relies on both enums sharing numeric values. NotSet has no
                        // counterpart in DataGridViewAutoSizeColumnsMode.
                        datagrid.AutoSizeColumnsMode = (DataGridViewAutoSizeColumnsMode)autoSize;
                        foreach (DataGridViewColumn r in datagrid.Columns)
                        {
                            r.Width = r.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Convierte una cadena ingresada a un número con formato definido por cada 3 dígitos con punto
        /// </summary>
        /// <param name="cadena">Cadena a ser formateada</param>
        /// <returns>Devuelve la cadena formateada</returns>
        public static string ConvertirAMoneda(string cadena)
        {
            //Se define la cantidad de dígitos que deben existir como división dentro de los decimales  
            int longitud = 0, totalDigitos = 3;
            bool esNegativo = false;
            string decimales = "", sufijo = "";
            // The leading minus is removed first so it is not taken as the suffix separator below.
            // With a "," separator, "-1234567,89-A" ends as "-1.234.567,89-A". Pieces after a
            // second "-" or a second separator are dropped.
            if (cadena.StartsWith("-"))
            {
                cadena = cadena.Substring(1);
                esNegativo = true;
            }
            //Se separa el sufijo que viene después de un guion  
            if (cadena.Contains("-"))
            {
                string[] sufijos = cadena.Split("-".ToCharArray());
              if(sufijos.GetLength(0)>0)cadena = sufijos[0];
              if (sufijos.GetLength(0) > 1) sufijo = sufijos[1];
            }
           
            //Se divide la cadena en 2 valores en caso de ingresar decimales  
            if (cadena.Contains(separador))
            {
            string[] cadenaTemp = cadena.Split(separador.ToCharArray());
           if(cadenaTemp.GetLength(0)>0)cadena = cadenaTemp[0];
           if (cadenaTemp.GetLength(0) > 1) decimales = cadenaTemp[1];
            }
            //Recorremos la cadena entera de derecha a izquierda  
            for (int i = cadena.Length; i > 0; i--)
            {
                if (longitud == totalDigitos)
                {
                    // Inserting at i only shifts characters already visited, so walking from the
                    // right keeps the remaining indexes valid. For example, "1234567" gets a dot
                    // at 4 and then at 1, giving "1.234.567".
                    cadena = cadena.Insert(i, ".");
                    longitud = 0;
                }
                longitud++;
            }

            if (esNegativo)
                cadena = "-" + cadena;

            if (!decimales.Equals("")) { cadena = cadena + "," + decimales; }
            if (!sufijo.Equals("")) { cadena = cadena + "-" + sufijo; }

            return cadena;
        }

        /// <summary>
        /// Convierte una cadena toda en minúscula al tipo Capital...
        /// </summary>
        /// <param name="cadena">Cadena a convertir</param>
        /// <returns>Devuelve la cadena convertida</returns>
        public static string ConvertirACapital(string cadena)
        {
            // ToTitleCase leaves all-uppercase words unchanged, so the text is lowered first:
            // "CASA GRANDE" becomes "Casa Grande".
            cadena = cadena.ToLower();
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(cadena);
        }

        /// <summary>
        /// Convierte una cadena a una Separando mediante espacios.
        /// </summary>
        /// <param name="texto">Cadena a convertir</param>
        /// <param name="preservarAcronimos">Si es true no separa las letras de un acronimo</param>
        /// <returns>Cadena convertida</returns>
        public static string AgregarEspaciosEnLetraCapital(string texto, Boolean preservarAcronimos)
        {
            if (texto == null | texto == string.Empty)
                return string.Empty;
            // At most one space is added per character, so twice the length is always enough.
            StringBuilder newText = new StringBuilder(texto.Length * 2);
            newText.Append(texto[0]);
            for (int i = 1; i < texto.Length; i++)
            {
                if (Char.IsUpper(texto[i]))
                {
                    // A space goes before an uppercase letter that follows a lowercase one. With
                    // preservarAcronimos, a space also goes before the last capital of a run when
                    // a lowercase letter follows. So "IDCliente" becomes "ID Cliente", or stays
                    // "IDCliente" without the flag, and "NombreCliente" gives "Nombre Cliente"
                    // either way. The i < texto.Length - 1 test keeps texto[i + 1] in range.
                    if ((texto[i - 1] != ' ' && !Char.IsUpper(texto[i - 1])) ||
                        (preservarAcronimos && Char.IsUpper(texto[i - 1]) &&
                         i < texto.Length - 1 && !Char.IsUpper(texto[i + 1])))
                        newText.Append(' ');
                }
                newText.Append(texto[i]);
            }
            return newText.ToString();
        }

        /// <summary>
        /// Transpone una tabla, de columnas en filas y de filas en columnas
        /// </summary>
        /// <param name="inputTable">Tabla a Transponer</param>
        /// <param name="dividirResultadosEn">Si es mayor a 1, hace que la tabla resultantes sea dividida en tantas partes simtiricas como el numero indicado</param>
        /// <param name="conEspaciador">Si se divide la tabla final, se puede forzar a que se agregue un espaciador entre las partes</param>
        /// <returns></returns>
        public static DataTable TransponerTabla(DataTable inputTable, int dividirResultadosEn, Boolean conEspaciador)
        {
            // Each input column becomes an output row: its first cell is the column name plus ":",
            // followed by one cell per input row. Output columns get default names, and a
            // dividirResultadosEn of 1 or less returns this table as is.
            DataTable outputTable = new DataTable();

            // First column holds inputTable's column names
            outputTable.Columns.Add();

            // One more column for each of inputTable's rows
            foreach (DataRow Row in inputTable.Rows)
            {
                outputTable.Columns.Add();
            }

            // Loop through the rows in inputTable
            for (int rCount = 0; rCount <= inputTable.Columns.Count - 1; rCount++)
            {
                // Create a new Row in outputTable
                DataRow newRow = outputTable.NewRow();

                // First column is inputTable's Header row's second column
                newRow[0] = inputTable.Columns[rCount].ColumnName + ":";

                // Loop through the columns of inputTable

                for (int cCount = 0; cCount <= inputTable.Rows.Count - 1; cCount++)
                {
                    string colValue = inputTable.Rows[cCount][rCount].ToString();

                    // Add the value to the second column onwards (Column 0 is the Header Row)
                    newRow[cCount + 1] = colValue;
                }
                // Add the Row to outputTable 
                outputTable.Rows.Add(newRow);
            }
            // return the transposed table
            if (dividirResultadosEn <= 1)
                return outputTable;

            int espaciador = 0, numeroPorFila = 0, totalColumnas = outputTable.Columns.Count;

            // Rows per part is the ceiling of rows divided by parts. For 10 rows in 3 parts, the
            // division gives 3 and the decimal remainder test adds one, giving 4.
            numeroPorFila = outputTable.Rows.Count / dividirResultadosEn;
            if ((decimal)outputTable.Rows.Count / dividirResultadosEn % 1 > 0)
                numeroPorFila++;

            DataTable nuevaDT = new DataTable();
            for (int i = 0; i < dividirResultadosEn * totalColumnas; i++)
            {
                nuevaDT.Columns.Add();
            }
            if (conEspaciador)
                for (int i = 0; i < dividirResultadosEn - 1; i++)
                {
                    nuevaDT.Columns.Add();
                    espaciador++;
                }


            for (int j = 0; j < numeroPorFila; j++)
            {
                DataRow row = nuevaDT.NewRow();
                for (int f = 0; f < totalColumnas; f++)
                {

                    // Values are written by part index before the spacers are moved. SetOrdinal
                    // carries each column's values with it, so this order must be kept.
                    for (int p = 0; p < dividirResultadosEn; p++)
                    {
                        // Slots past the last source row are filled with "". For example, row 2 of
                        // part 2 with 4 per part would need source row 10 of 10.
                        if (j + p * numeroPorFila >= outputTable.Rows.Count)
                            row[f + p * totalColumnas] = "";
                        else
                            row[f + p * totalColumnas] = outputTable.Rows[j + p * numeroPorFila][f].ToString();
                    }

                }
                nuevaDT.Rows.Add(row);
            }
            if (conEspaciador)
                for (int h = 1; h <= espaciador; h++)
                {
                    // The spacer columns were added last, so each pass moves the current last
                    // column. h*totalColumnas+(h-1) places spacer h right after part h, counting
                    // the spacers already moved. With 3 columns and 3 parts, the 11 columns end as
                    // data 0-2, spacer 3, data 4-6, spacer 7, data 8-10.
                    nuevaDT.Columns[nuevaDT.Columns.Count - 1].SetOrdinal(h * totalColumnas + (h - 1));

                }
            return nuevaDT;
        }

        /// <summary>
        /// Convierte un DataTable en un tipo crudo de ListViewItem ... sirve alimentar un Listview, con
        /// estetica Enum.Details
        /// </summary>
        /// <param name="dt">Tabla origen</param>
        /// <returns>Lista de datos de tipo ListViewItem</returns>
        public static ListViewItem[] ConvertirAListviewItem(DataTable dt)
        {
            ListViewItem[] r = new ListViewItem[dt.Rows.Count];
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // The first column becomes the item text and the rest become subitems, with "True"
                // and "False" shown as "Si" and "No".
                ListViewItem lvi = new ListViewItem(dr[0].ToString());
                for (int x = 1; x < dt.Columns.Count; x++)
                {
                    if (dr[x].ToString().Equals("True"))
                    {
                        lvi.SubItems.Add("Si");
                    }
                    else if (dr[x].ToString().Equals("False"))
                    {
                        lvi.SubItems.Add("No");
                    }
                    else
                    {
                        lvi.SubItems.Add(dr[x].ToString());
                    }

                }
                r[i] = lvi;
                i++;
            }
            return r;
        }

        /// <summary>
        /// Retorna una lista de decimales con los siguientes datos cada uno -> total , promedio , diferencia
        /// </summary>
        /// <param name="celdas"></param>
        /// <param name="redondeo"></param>
        /// <returns></returns>
        public static List<decimal> SumarCeldasDataGridView(DataGridViewSelectedCellCollection celdas, int redondeo)
        {
            decimal total = new decimal(0), promedio = new decimal(0), restar = new decimal(0);
            List<decimal> resultados = new List<decimal>();
            List<DataGridViewColumn> noMas = new List<DataGridViewColumn>();
            try
            {
                foreach (DataGridViewCell item in celdas)
                {
                    try
                    {
                        Boolean ok = true;
                        foreach (DataGridViewColumn col in noMas)
                        {
                            if (item.OwningColumn == col)
                                ok = false;
                        }
                        if (ok && !Convert.ToString(item.Value).Equals(""))
                        {
                            // decimal.Parse uses the current culture's separators.
                            total += decimal.Parse(item.Value.ToString());
                            // The first non-zero value seeds restar, and later values are
                            // subtracted from it, so 10, 3, 2 gives 5. A zero seed is replaced by
                            // the next value.
                            if (restar == new decimal(0))
                                restar = decimal.Parse(item.Value.ToString());
                            else
                                restar -= decimal.Parse(item.Value.ToString());
                        }
                    }
                    catch
                    {
                        // A column is excluded after its first unparsable cell. Values from that
                        // column parsed earlier stay in the total.
                        noMas.Add(item.OwningColumn);
                    }
                }

                total = decimal.Round(total, redondeo);
                // The average divides by every selected cell, empty and excluded ones too, so 10,
                // 20 and an empty cell give 10. With no cells the division throws, the outer catch
                // swallows it, and the list is 0, 0, 0.
                promedio = decimal.Round(total / celdas.Count, redondeo);
                restar = decimal.Round(Math.Abs(restar), redondeo);
            }
            catch
            {
            }
            // The list always holds total, average and difference, in that order.
            resultados.Add(total);
            resultados.Add(promedio);
            resultados.Add(restar);
            return resultados;
        }

        /// <summary>
        /// Convierte un decimal a la unidad dada Ejemplo si el decimal es 997 y se entrega KG
        /// retorna 0.997
        /// </summary>
        /// <param name="conversiones"></param>
        /// <param name="tamano"></param>
        /// <param name="unidadMedida"></param>
        /// <returns></returns>
        public static decimal GetTamanoGranel(DataTable conversiones, string tamano, string unidadMedida)
        {
            decimal converTamano = decimal.Parse(tamano);
            // KG and LT are returned as parsed. For any other unit, the last row from unidadMedida
            // to KG or LT wins, and its factor is applied to the original tamano, so 997 with "/"
            // and factor 1000 gives 0.997. Operators other than * or / leave the value unchanged.
            if (!unidadMedida.ToUpper().Equals("KG") & !unidadMedida.ToUpper().Equals("LT"))
                foreach (DataRow de in conversiones.Rows)
                {
                    if (de["Desde"].ToString().ToUpper().Equals(unidadMedida.ToUpper()) & de["Hasta"].ToString().ToUpper().Equals("KG")
                        |
                        de["Desde"].ToString().ToUpper().Equals(unidadMedida.ToUpper()) & de["Hasta"].ToString().ToUpper().Equals("LT"))
                    {
                        string Operando = de["Operando"].ToString();
                        string Factor = de["Factor"].ToString();

                        if (Operando.Equals("*"))
                        {
                            converTamano = decimal.Parse(tamano) * decimal.Parse(Factor);
                        }
                        else if (Operando.Equals("/"))
                        {
                            converTamano = decimal.Parse(tamano) / decimal.Parse(Factor);
                        }
                    }
                }

            return converTamano;
        }

        /// <summary>
        /// Dada un cantidadOTamano convierte al tipo de unidad indicada si esque aparece el factor del tipo de operando * o /
        /// en la tabla entregada por el parametro conversiones
        /// </summary>
        /// <param name="conversiones"></param>
        /// <param name="cantidadOTamano"></param>
        /// <param name="desde"></param>
        /// <param name="hasta"></param>
        /// <returns></returns>
        public static decimal ConvertirUnidadMedida(DataTable conversiones, string cantidadOTamano, string desde, string hasta)
        {
            decimal converTamano = decimal.Parse(cantidadOTamano);
            // Units are compared ignoring case. With no matching row the parsed quantity is
            // returned, and when several rows match, the last one wins.
            if (!desde.ToUpper().Equals(hasta.ToUpper()))
                foreach (DataRow de in conversiones.Rows)
                {
                    if (de["Desde"].ToString().ToUpper().Equals(desde.ToUpper()) && de["Hasta"].ToString().ToUpper().Equals(hasta.ToUpper()))
                    {
                        string operando = de["Operando"].ToString();
                        string factor = de["Factor"].ToString();

                        if (operando.Equals("*"))
                        {
                            converTamano = decimal.Parse(cantidadOTamano) * decimal.Parse(factor);
                        }
                        else if (operando.Equals("/"))
                        {
                            converTamano = decimal.Parse(cantidadOTamano) / decimal.Parse(factor);
                        }
                    }
                }

            return converTamano;
        }

        /// <summary>
        /// Copia una grilla en otra completamente
        /// </summary>
        /// <param name="origen"></param>
        /// <returns></returns>
        public static DataGridView CopiarDataGridView(DataGridView origen)
        {
            DataGridView destino = new DataGridView();
            if (destino.ColumnCount == 0)
            {
                foreach (DataGridViewColumn dgvc in origen.Columns)
                {
                    // Columns are cloned and values copied by position. The new grid has no
                    // DataSource and is not placed on any form.
                    destino.Columns.Add(dgvc.Clone() as DataGridViewColumn);
                }
            }

            for (int i = 0; i < origen.Rows.Count; i++)
            {
                DataGridViewRow row = (DataGridViewRow)destino.Rows[i].Clone();
                int iCelda = 0;
                foreach (DataGridViewCell dgc in origen.Rows[i].Cells)
                {
                    row.Cells[iCelda].Value = dgc.Value;
                    iCelda++;
                }
                destino.Rows.Add(row);
            }

            return destino;
        }

        /// <summary>
        /// Setea el bloque de posiciones SortMode para un Datagridview
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="sortMode"></param>
        public static void SetGridViewSortMode(DataGridView dgv, DataGridViewColumnSortMode sortMode)
        {
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                col.SortMode = sortMode;
            }
        }

        /// <summary>
        /// AYUDA:
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nombreColumnaVigente"></param>
        /// <param name="color"></param>
        public static void BuscarYColorearNoVigentes(System.Windows.Forms.DataGridView data, string nombreColumnaVigente, Color color)
        {
            foreach (DataGridViewRow dgr in data.Rows)
            {
                // The new row is skipped because it has no value. Every other row must hold text
                // that bool.Parse accepts. Nothing resets the colour, so a row that becomes
                // vigente again keeps it.
                if (!dgr.IsNewRow && !bool.Parse(dgr.Cells[nombreColumnaVigente].Value.ToString()))
                    dgr.DefaultCellStyle.BackColor = color;
            }
        }

        /// <summary>
        /// Retorna el literal del primer dia del mes de una fecha dada
        /// </summary>
        /// <param name="dtDate">Fecha ingresada</param>
        /// <returns>El primer dia del mes  de la fecha ingresada</returns>
        public static DateTime getPrimerDiadelMes(DateTime dtDate)
        {
            DateTime firstDay = dtDate.Date;
            // This moves back Day - 1 days, so the 17th goes back 16 days. .Date drops the time.
            firstDay = firstDay.AddDays(-(firstDay.Day - 1));
            return firstDay;
        }

        /// <summary>
        /// Retorna el  literal del primer dia del mes ingresado en el año actual
        /// </summary>
        /// <param name="iMonth">Mes</param>      
        /// <returns>Primer dia del mes del año actual</returns>
        public static DateTime getPrimerDiadelMes(int iMonth)
        {
            DateTime firstDay;
            DateTime hoy = DateTime.Now;
            // An iMonth outside 1 to 12 throws, and the year comes from the local clock.
            firstDay = new DateTime(hoy.Year, iMonth, 1).Date;
            firstDay = firstDay.AddDays(-(firstDay.Day - 1));
            return firstDay;
        }

        /// <summary>
        /// Retorna el literal del ultimo dia del mes de una fecha dada
        /// </summary>
        /// <param name="dtDate">Fecha ingresada</param>
        /// <returns>El ultimo  literal del mes de la fecha ingresada</returns>
        public static DateTime getUltimoDiadelMes(DateTime dtDate)
        {
            DateTime lastDay = dtDate.Date;
            lastDay = lastDay.AddMonths(1);
            // AddMonths clamps to the shorter month, and subtracting the new Day lands on the last
            // day of the original month. January 31 becomes February 28 or 29, then goes back 28
            // or 29 days to January 31.
            lastDay = lastDay.AddDays(-lastDay.Day);
            return lastDay;
        }

        /// <summary>
        /// Retorna el  literal del ultimo dia del mes ingresado en el año actual
        /// </summary>
        /// <param name="iMonth">Mes</param>      
        /// <returns>El utlimo dia del mes del año actual</returns>
        public static DateTime getUltimoDiadelMes(int iMonth)
        {
            DateTime lastDay;
            DateTime hoy = DateTime.Now;
            // An iMonth outside 1 to 12 throws, and the year comes from the local clock.
            lastDay = new DateTime(hoy.Year, iMonth, 1).Date;
            lastDay = lastDay.AddMonths(1);
            lastDay = lastDay.AddDays(-lastDay.Day);
            return lastDay;
        }

        /// <summary>
        /// Obtener el primer dia de la semana segun Fecha
        /// </summary>
        /// <param name="fecha"></param>
        /// <returns></returns>
        public static DateTime getPrimerDiaSemana(DateTime fecha)
        {
            DateTime fechaRetorno = fecha;
            int NroSemana;


            NroSemana = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fecha,
                System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            while (fechaRetorno.DayOfWeek != DayOfWeek.Monday) //si es lunes, no entra!
                fechaRetorno = fechaRetorno.AddDays(-1);

            DateTime fechaValidacion = fecha;

            if (fecha.Month == 1 && fecha.Day <= 7)//si la semana es la 01, buscamos el jueves y el domingo para saber en que semana estan
            {
                if (fechaValidacion.DayOfWeek == DayOfWeek.Sunday)//si es domingo retrocedemos hasta llegar al sabado
                    fechaValidacion = fechaValidacion.AddDays(-1);
                // This lands on the Thursday of fecha's Monday-to-Sunday week. When that Thursday
                // falls on January 1 to 4 with the same week number, the week is week 1, and the
                // start becomes January 1 instead of a Monday in December.
                while (fechaValidacion.DayOfWeek > DayOfWeek.Thursday) //retrocedemos hasta llegar al jueves
                    fechaValidacion = fechaValidacion.AddDays(-1);
                while (fechaValidacion.DayOfWeek < DayOfWeek.Thursday)//avanzamos hasta el jueves
                    fechaValidacion = fechaValidacion.AddDays(1);

                int NroSemanaJueves = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fechaValidacion,
                   System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

                if (fechaValidacion.DayOfWeek == DayOfWeek.Thursday && NroSemana == NroSemanaJueves && fechaValidacion.Day <= 4) //es la semana 01
                    fechaRetorno = DateTime.Parse("01-01-" + fecha.Year.ToString());
            }

            return fechaRetorno;
        }

        /// <summary>
        /// Obtener el primer dia de la semana en base a la semana(1 a 53) y año ingresado
        /// </summary>
        /// <param name="anio"></param>
        /// <param name="semana"></param>
        /// <returns></returns>
        public static DateTime getPrimerDiaSemana(int anio, int semana)
        {
            DateTime fechaRetorno, fechaEnSemana;
            fechaEnSemana = DateTime.Parse("01-01-" + anio.ToString());
            // For example, semana 3 starts from January 18, which is then moved back to its
            // Monday. A semana past the last week of anio lands in the next year.
            fechaEnSemana = fechaEnSemana.AddDays(3 + (semana - 1) * 7); //el 4 de enero siempre esta en la semana 01
            fechaRetorno = fechaEnSemana;
            int NroSemana;

            NroSemana = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fechaRetorno,
                System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            while (fechaRetorno.DayOfWeek != DayOfWeek.Monday) //si es lunes, no entra!
                fechaRetorno = fechaRetorno.AddDays(-1);

            DateTime fechaValidacion = fechaEnSemana;

            if (fechaEnSemana.Month == 1 && fechaEnSemana.Day <= 7)//si la semana es la 01, buscamos el jueves y el domingo para saber en que semana estan
            {
                if (fechaValidacion.DayOfWeek == DayOfWeek.Sunday)//si es domingo retrocedemos hasta llegar al sabado
                    fechaValidacion = fechaValidacion.AddDays(-1);
                while (fechaValidacion.DayOfWeek > DayOfWeek.Thursday) //retrocedemos hasta llegar al jueves
                    fechaValidacion = fechaValidacion.AddDays(-1);
                while (fechaValidacion.DayOfWeek < DayOfWeek.Thursday)//avanzamos hasta el jueves
                    fechaValidacion = fechaValidacion.AddDays(1);

                int NroSemanaJueves = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fechaValidacion,
                   System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

                if (fechaValidacion.DayOfWeek == DayOfWeek.Thursday && NroSemana == NroSemanaJueves && fechaValidacion.Day <= 4) //es la semana 01
                    fechaRetorno = DateTime.Parse("01-01-" + fechaEnSemana.Year.ToString());
            }

            return fechaRetorno;
        }

        /// <summary>
        /// Obtener el último dia de la semana segun Fecha
        /// </summary>
        /// <param name="fecha"></param>
        /// <returns></returns>
        public static DateTime getUltimoDiaSemana(DateTime fecha)
        {
            DateTime fechaRetorno = fecha;
            int NroSemana, NroSemanaCompara;

            // The time of day of fecha is kept.
            while (fechaRetorno.DayOfWeek != DayOfWeek.Sunday) // es Domingo???
                fechaRetorno = fechaRetorno.AddDays(1);

            NroSemana = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fechaRetorno,
           System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            NroSemanaCompara = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fecha,
                System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            // When the week number changes across the year boundary, stepping back from Sunday
            // stops at December 31.
            while (NroSemana != NroSemanaCompara)
            {
                fechaRetorno = fechaRetorno.AddDays(-1);
                NroSemana = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fechaRetorno,
           System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            }
            return fechaRetorno;
        }

        /// <summary>
        /// Obtener el ultimo día de la semana en base a la semana(1 a 53) y año ingresado
        /// </summary>
        /// <param name="anio"></param>
        /// <param name="semana"></param>
        /// <returns></returns>
        public static DateTime getUltimoDiaSemana(int anio, int semana)
        {
            return getUltimoDiaSemana(getPrimerDiaSemana(anio, semana));

        }
        /// <summary>
        /// Obtiene diferencia entre 2 fechas
        /// </summary>
        /// <param name="fechaDesde"></param>
        /// <param name="fechaHasta"></param>
        /// <returns></returns>
        public static TimeSpan diferenciaFechas(DateTime fechaDesde, DateTime fechaHasta)
        {
            // The result is negative when fechaHasta is earlier, and it includes the time of day,
            // not only whole days.
            TimeSpan diasTranscurridos = fechaHasta - fechaDesde;
            return diasTranscurridos;
        }

    }//fin class
}
