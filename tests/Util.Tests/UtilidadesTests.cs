/*
 * Tests the Utilidades helpers: Latin-1 text and byte files, conversions from grids and tables,
 * column sizing, number and capital-letter formatting, table transposition, sums over selected
 * cells, unit conversions driven by a rule table, and month and week boundaries. The assembly
 * attribute turns off parallel runs for every test class in it, ConsultaBDTests included. Several
 * tests build their grids with Grilla, which gives a text Nombre column and a checkbox Vigente
 * column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Util.Tests
{
    public class UtilidadesTests
    {
        static DataGridView Grilla(bool filaNueva, params object[][] filas)
        {
            // With filaNueva true the grid keeps its empty new-row placeholder, so tests can check
            // that the helpers skip it.
            DataGridView grilla = new DataGridView { AllowUserToAddRows = filaNueva };
            grilla.Columns.Add("Nombre", "Nombre");
            grilla.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Vigente" });
            foreach (object[] fila in filas)
                grilla.Rows.Add(fila);
            return grilla;
        }

        [Fact]
        public void TextoABytesLatin1()
        {
            byte[] bytes = Utilidades.GetBytesDesdeString("Ñandú");
            // Ñ and ú each become one byte holding their Latin-1 code, so five characters give
            // five bytes and the round trip restores the text.
            Assert.Equal(new byte[] { 0xD1, 0x61, 0x6E, 0x64, 0xFA }, bytes);
            Assert.Equal("Ñandú", Utilidades.GetStringDesdeBytes(bytes));
        }

        [Fact]
        public void BytesAArchivo()
        {
            string ruta = Path.GetTempFileName();
            Utilidades.GuardarBytesEnArchivo(ruta, new byte[] { 1, 2, 255 });
            Assert.Equal(new byte[] { 1, 2, 255 }, Utilidades.GetBytesDesdeArchivo(ruta));
            File.Delete(ruta);
        }

        [Fact]
        public void ConvertirADataTable()
        {
            DataGridView grilla = Grilla(true, new object[] { "Ana", true }, new object[] { "Luis", false });
            // The column's ValueType is CheckState, yet the resulting DataTable column must be
            // bool, and the placeholder row must not become a third row.
            grilla.Columns["Vigente"].ValueType = typeof(CheckState);
            DataTable tabla = Utilidades.ConvertirADataTable(grilla);
            Assert.Equal(2, tabla.Rows.Count);
            Assert.Equal(typeof(bool), tabla.Columns["Vigente"].DataType);
            Assert.Equal("Luis", tabla.Rows[1]["Nombre"]);
            Assert.Equal(false, tabla.Rows[1]["Vigente"]);
        }

        [Fact]
        public void FillAllCells()
        {
            DataGridView grilla = Grilla(false, new object[] { "Ana", true });
            grilla.Width = 600;
            Utilidades.FillAllCells(grilla, false);
            Assert.Equal(DataGridViewAutoSizeColumnsMode.Fill, grilla.AutoSizeColumnsMode);
            // At 600 pixels wide the grid is expected to be set to Fill, with a minimum column
            // width of 40.
            Assert.Equal(40, grilla.Columns[0].MinimumWidth);

            grilla.Width = 100;
            // At 100 pixels wide with 200 as the third argument, the mode becomes AllCells and
            // column 1 is 200 wide.
            Utilidades.FillAllCells(grilla, false, 200);
            Assert.Equal(DataGridViewAutoSizeColumnsMode.AllCells, grilla.AutoSizeColumnsMode);
            Assert.Equal(200, grilla.Columns[1].Width);

            // With true as the second argument, Fill is expected even at 100 pixels, and column 1
            // keeps its width of 200.
            Utilidades.FillAllCells(grilla, true, 200);
            Assert.Equal(DataGridViewAutoSizeColumnsMode.Fill, grilla.AutoSizeColumnsMode);
            Assert.Equal(200, grilla.Columns[1].Width);

            // The overload taking a column mode applies that mode when the grid is not set to
            // Fill, and still sets the minimum width of 40.
            Utilidades.FillAllCells(grilla, DataGridViewAutoSizeColumnMode.DisplayedCells, false);
            Assert.Equal(DataGridViewAutoSizeColumnsMode.DisplayedCells, grilla.AutoSizeColumnsMode);
            Assert.Equal(40, grilla.Columns[0].MinimumWidth);
            grilla.Width = 600;
            Utilidades.FillAllCells(grilla, DataGridViewAutoSizeColumnMode.AllCells, true);
            Assert.Equal(DataGridViewAutoSizeColumnsMode.Fill, grilla.AutoSizeColumnsMode);
        }

        [Fact]
        public void ConvertirAMoneda()
        {
            string separador = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            Assert.Equal("1.234.567", Utilidades.ConvertirAMoneda("1234567"));
            Assert.Equal("-1.234", Utilidades.ConvertirAMoneda("-1234"));
            Assert.Equal("123", Utilidades.ConvertirAMoneda("123"));
            // The input uses the current culture's decimal separator, but the expected output
            // always groups thousands with dots and uses a decimal comma. A -K suffix, as in a
            // RUT, is kept.
            Assert.Equal("12.345,67", Utilidades.ConvertirAMoneda("12345" + separador + "67"));
            Assert.Equal("12.345-K", Utilidades.ConvertirAMoneda("12345-K"));
        }

        [Fact]
        public void TextoCapital()
        {
            Assert.Equal("Juan Pérez", Utilidades.ConvertirACapital("jUAN pÉREZ"));
            Assert.Equal("Hola Mundo SQLServer", Utilidades.AgregarEspaciosEnLetraCapital("HolaMundoSQLServer", false));
            // With false the capital run SQLServer stays whole. With true a space also goes before
            // the last capital of a run when a lower-case letter follows that capital.
            Assert.Equal("Hola Mundo SQL Server", Utilidades.AgregarEspaciosEnLetraCapital("HolaMundoSQLServer", true));
            Assert.Equal("", Utilidades.AgregarEspaciosEnLetraCapital("", true));
        }

        [Fact]
        public void TransponerTabla()
        {
            DataTable tabla = new DataTable();
            tabla.Columns.Add("A");
            tabla.Columns.Add("B");
            tabla.Columns.Add("C");
            tabla.Rows.Add("a1", "b1", "c1");
            tabla.Rows.Add("a2", "b2", "c2");

            // With 1, each source column becomes a row that starts with its name and a colon,
            // followed by that column's values.
            DataTable t = Utilidades.TransponerTabla(tabla, 1, false);
            Assert.Equal(new object[] { "B:", "b1", "b2" }, t.Rows[1].ItemArray);

            t = Utilidades.TransponerTabla(tabla, 2, false);
            // With 2, columns alternate between two rows: A and C go to row 0 and B to row 1, and
            // the shorter row is padded with empty strings.
            Assert.Equal(new object[] { "A:", "a1", "a2", "C:", "c1", "c2" }, t.Rows[0].ItemArray);
            Assert.Equal(new object[] { "B:", "b1", "b2", "", "", "" }, t.Rows[1].ItemArray);

            t = Utilidades.TransponerTabla(tabla, 2, true);
            // With true, a DBNull column separates the two groups on each row.
            Assert.Equal(new object[] { "A:", "a1", "a2", DBNull.Value, "C:", "c1", "c2" }, t.Rows[0].ItemArray);
        }

        [Fact]
        public void ConvertirAListviewItem()
        {
            DataTable tabla = new DataTable();
            tabla.Columns.Add("Nombre");
            tabla.Columns.Add("Vigente", typeof(bool));
            tabla.Columns.Add("Edad", typeof(int));
            tabla.Rows.Add("Ana", true, 30);
            tabla.Rows.Add("Luis", false, 40);
            ListViewItem[] items = Utilidades.ConvertirAListviewItem(tabla);
            // Bools become Si or No and the int 30 becomes the text 30. The first column goes to
            // Text and the rest go to subitems.
            Assert.Equal(new[] { "Ana", "Si", "30" }, new[] { items[0].Text, items[0].SubItems[1].Text, items[0].SubItems[2].Text });
            Assert.Equal("No", items[1].SubItems[1].Text);
        }

        [Fact]
        public void SumarCeldasDataGridView()
        {
            DataGridView grilla = new DataGridView { AllowUserToAddRows = false };
            grilla.Columns.Add("A", "A");
            grilla.Columns.Add("B", "B");
            // decimal.Parse usa la cultura actual
            grilla.Rows.Add(1.5m.ToString(), "x");
            grilla.Rows.Add("2", "");
            grilla.Rows[0].Cells[0].Selected = true;
            grilla.Rows[1].Cells[0].Selected = true;
            // The cells 1.5 and 2 give a sum of 3.5 and 3.5 / 2 = 1.75. The third value, 0.5,
            // equals 2 - 1.5.
            Assert.Equal(new List<decimal> { 3.5m, 1.75m, 0.5m }, Utilidades.SumarCeldasDataGridView(grilla.SelectedCells, 2));

            grilla.Rows[0].Cells[1].Selected = true;
            // Selecting the cell x leaves the sum at 3.5, but the second value becomes 1.17, which
            // is 3.5 / 3 rounded to two places, so the text cell counts in the divisor only.
            Assert.Equal(new List<decimal> { 3.5m, 1.17m, 0.5m }, Utilidades.SumarCeldasDataGridView(grilla.SelectedCells, 2));

            // una celda vacia entre numeros no deja fuera su columna
            grilla.Rows.Add();
            grilla.Rows.Add("4", "");
            grilla.ClearSelection();
            foreach (DataGridViewRow fila in grilla.Rows)
                fila.Cells[0].Selected = true;
            // The selected cells are 1.5, 2, an empty cell and 4, and 1.5 + 2 + 4 = 7.5.
            Assert.Equal(7.5m, Utilidades.SumarCeldasDataGridView(grilla.SelectedCells, 2)[0]);
        }

        [Fact]
        public void ConversionesDeUnidad()
        {
            DataTable conversiones = new DataTable();
            conversiones.Columns.Add("Desde");
            conversiones.Columns.Add("Hasta");
            conversiones.Columns.Add("Operando");
            conversiones.Columns.Add("Factor");
            conversiones.Rows.Add("GR", "KG", "/", "1000");
            conversiones.Rows.Add("TON", "KG", "*", "1000");
            conversiones.Rows.Add("KG", "GR", "*", "1000");

            // Each call converts to KG: 500 gr / 1000 = 0.5 with the unit matched regardless of
            // case, 2 TON * 1000 = 2000, and KG, which has no rule to itself, stays 7.
            Assert.Equal(0.5m, Utilidades.GetTamanoGranel(conversiones, "500", "gr"));
            Assert.Equal(2000m, Utilidades.GetTamanoGranel(conversiones, "2", "TON"));
            Assert.Equal(7m, Utilidades.GetTamanoGranel(conversiones, "7", "KG"));
            // Each conversion uses the row with matching Desde and Hasta: 2 * 1000 = 2000 and 2000
            // / 1000 = 2. kg to KG needs no rule and keeps 5.
            Assert.Equal(2000m, Utilidades.ConvertirUnidadMedida(conversiones, "2", "KG", "GR"));
            Assert.Equal(2m, Utilidades.ConvertirUnidadMedida(conversiones, "2000", "GR", "KG"));
            Assert.Equal(5m, Utilidades.ConvertirUnidadMedida(conversiones, "5", "kg", "KG"));
        }

        [Fact]
        public void CopiarDataGridView()
        {
            DataGridView copia = Utilidades.CopiarDataGridView(Grilla(false, new object[] { "Ana", true }, new object[] { "Luis", false }));
            Assert.Equal(new[] { "Nombre", "Vigente" }, new[] { copia.Columns[0].Name, copia.Columns[1].Name });
            Assert.Equal("Luis", copia.Rows[1].Cells[0].Value);
            // The copy must keep the column names and the cell values, including the checkbox
            // value false.
            Assert.Equal(false, copia.Rows[1].Cells[1].Value);
        }

        [Fact]
        public void SetGridViewSortMode()
        {
            DataGridView grilla = Grilla(false);
            Utilidades.SetGridViewSortMode(grilla, DataGridViewColumnSortMode.Programmatic);
            Assert.All(new[] { grilla.Columns[0], grilla.Columns[1] }, c => Assert.Equal(DataGridViewColumnSortMode.Programmatic, c.SortMode));
        }

        [Fact]
        public void BuscarYColorearNoVigentes()
        {
            DataGridView grilla = Grilla(true, new object[] { "Ana", true }, new object[] { "Luis", false });
            Utilidades.BuscarYColorearNoVigentes(grilla, "Vigente", Color.Red);
            // Ana's row, Vigente true, keeps no background color, while Luis's row, Vigente false,
            // turns red.
            Assert.Equal(Color.Empty, grilla.Rows[0].DefaultCellStyle.BackColor);
            Assert.Equal(Color.Red, grilla.Rows[1].DefaultCellStyle.BackColor);
        }

        [Fact]
        public void Fechas()
        {
            DateTime hoy = DateTime.Now;
            Assert.Equal(new DateTime(2024, 2, 1), Utilidades.getPrimerDiadelMes(new DateTime(2024, 2, 15, 10, 30, 0)));
            // The year is a leap year, so the last day of February is the 29th. The overloads
            // taking a month number use the current year.
            Assert.Equal(new DateTime(2024, 2, 29), Utilidades.getUltimoDiadelMes(new DateTime(2024, 2, 15, 10, 30, 0)));
            Assert.Equal(new DateTime(hoy.Year, 4, 1), Utilidades.getPrimerDiadelMes(4));
            Assert.Equal(new DateTime(hoy.Year, 4, 30), Utilidades.getUltimoDiadelMes(4));

            // Jueves 17 de diciembre de 2026: semana de lunes 14 a domingo 20
            Assert.Equal(new DateTime(2026, 12, 14), Utilidades.getPrimerDiaSemana(new DateTime(2026, 12, 17)));
            Assert.Equal(new DateTime(2026, 12, 20), Utilidades.getUltimoDiaSemana(new DateTime(2026, 12, 17)));
            // Weeks run Monday to Sunday. Week 1 of that year is the partial week that starts on
            // its first day, a Thursday, so week 3 spans Monday the 12th to Sunday the 18th.
            Assert.Equal(new DateTime(2026, 1, 12), Utilidades.getPrimerDiaSemana(2026, 3));
            Assert.Equal(new DateTime(2026, 1, 18), Utilidades.getUltimoDiaSemana(2026, 3));
            // La semana del lunes 29 de diciembre de 2025 cruza el año: cada año tiene su parte
            Assert.Equal(new DateTime(2026, 1, 1), Utilidades.getPrimerDiaSemana(new DateTime(2026, 1, 2)));
            Assert.Equal(new DateTime(2026, 1, 1), Utilidades.getPrimerDiaSemana(2026, 1));
            // el 1 de enero de 2021 es viernes: la semana 01 empieza el lunes 4
            Assert.Equal(new DateTime(2021, 1, 4), Utilidades.getPrimerDiaSemana(2021, 1));
            // Week 3 starts two weeks after week 1's Monday: 4 + 14 = 18.
            Assert.Equal(new DateTime(2021, 1, 18), Utilidades.getPrimerDiaSemana(2021, 3));
            // The Sunday of Tuesday the 30th falls in the next year, so the expected end of that
            // week is the 31st.
            Assert.Equal(new DateTime(2025, 12, 31), Utilidades.getUltimoDiaSemana(new DateTime(2025, 12, 30)));

            // From midnight on the first to noon on the fourth is 3 days and 12 hours, which is
            // 3.5 days.
            Assert.Equal(TimeSpan.FromDays(3.5), Utilidades.diferenciaFechas(new DateTime(2026, 1, 1), new DateTime(2026, 1, 4, 12, 0, 0)));
        }
    }
}
