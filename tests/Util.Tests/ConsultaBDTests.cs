using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SqlServer;
using Util;
using Xunit;

namespace Util.Tests
{
    /// <summary>
    /// El sustituto de SQL Server (stubs/SqlServer) en un puerto libre, con sus tablas
    /// </summary>
    public class BaseDeDatos
    {
        public readonly string Cadena;

        public BaseDeDatos()
        {
            // Port 0 lets the server choose a free port, and Iniciar returns the port it chose, so
            // the connection string names the port actually listening.
            int puerto = new Servidor(0, ":memory:").Iniciar();
            Cadena = "Data Source=127.0.0.1," + puerto + ";Initial Catalog=Prueba;User ID=sa;Password=clave";
            using (SqlConnection con = new SqlConnection(Cadena))
            {
                con.Open();
                new SqlCommand("create table Personas(Id integer primary key, Rut varchar(12), Nombre varchar(50), Ciudad varchar(30), Vigente bit);" +
                    "insert into Personas(Rut, Nombre, Ciudad, Vigente) values ('11111111-1', 'Juan Soto', 'Talca', 1)," +
                    " ('22222222-2', 'Ana Soto', 'Arica', 0), ('33333333-3', 'Pedro Rojas', 'Soto', 1);" +
                    "create table Numeros(N int);" +
                    "create table [Ciudades Sur]([Nombre Ciudad] varchar(30)); insert into [Ciudades Sur] values ('Temuco'), ('Valdivia'), ('Osorno');" +
                    "with recursive s(i) as (select 1 union all select i + 1 from s where i < 250) insert into Numeros select i from s", con).ExecuteNonQuery();
            }
        }
    }

    public class ConsultaBDTests : IClassFixture<BaseDeDatos>
    {
        readonly SqlConnection con;

        public ConsultaBDTests(BaseDeDatos bd)
        {
            con = new SqlConnection(bd.Cadena);
        }

        static string[] Columna(DataTable tabla, string columna)
        {
            return tabla.Rows.Cast<DataRow>().Select(f => f[columna].ToString()).ToArray();
        }

        [Fact]
        public void GetLista()
        {
            SqlCommand com = new SqlCommand("select Nombre, Rut from Personas where Vigente = @vigente order by Id", con);
            com.Parameters.Add("@vigente", SqlDbType.Bit).Value = true;
            // Only rows with Vigente true qualify, which are Juan and Pedro in Id order. The
            // expected list starts with the second argument, and the connection must be closed
            // again after the call.
            Assert.Equal(new[] { "Todas", "Juan Soto", "Pedro Rojas" }, ConsultaBD.GetLista(com, "Todas"));
            Assert.Equal(ConnectionState.Closed, con.State);
        }

        [Fact]
        public void GetTablaConParametro()
        {
            SqlCommand com = new SqlCommand("select Rut, Nombre, Vigente from Personas where Rut = @rut", con);
            com.Parameters.Add("@rut", SqlDbType.VarChar).Value = "22222222-2";
            DataTable tabla = ConsultaBD.GetTabla(com);
            Assert.Equal(new[] { "Ana Soto" }, Columna(tabla, "Nombre"));
            // The bit column must come back as a bool, so the cell is compared with false rather
            // than 0.
            Assert.Equal(false, tabla.Rows[0]["Vigente"]);
        }

        [Fact]
        public void GetDataSetTablas()
        {
            DataSet ds = ConsultaBD.GetDataSetTablas(new SqlCommand("select * from Personas; select count(*) from Numeros", con));
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal(3, ds.Tables[0].Rows.Count);
            // count(*) has no declared type, so its value is compared as text, whichever integer
            // type it arrives as.
            Assert.Equal("250", ds.Tables[1].Rows[0][0].ToString());
        }

        [Fact]
        public void BuscarEnUnaColumna()
        {
            DataTable tabla = ConsultaBD.BuscarCualquierColumna("[Nombre]", "%soto", null, null, "Rut", "Personas", "[Id]", false, con);
            // Searching only Nombre with %soto finds the two Soto surnames but not Pedro, whose
            // Soto is his city. Ordering by Rut puts 11111111-1 before 22222222-2.
            Assert.Equal(new[] { "Juan Soto", "Ana Soto" }, Columna(tabla, "Nombre"));
        }

        [Fact]
        public void BuscarEnVariasColumnas()
        {
            DataTable tabla = ConsultaBD.BuscarCualquierColumna("Rut+Nombre", "Soto", "Vigente", null, null, "Personas", "Id", false, "execute as user = 'lector'", con);
            // Ana is removed by the Vigente filter, and Pedro has Soto in neither Rut nor Nombre,
            // which leaves only Juan.
            Assert.Equal(new[] { "Juan Soto" }, Columna(tabla, "Nombre"));
            tabla = ConsultaBD.BuscarCualquierColumna("Rut+Nombre", "3333", null, null, null, "Personas", "Id", false, con);
            Assert.Equal(new[] { "Pedro Rojas" }, Columna(tabla, "Nombre"));
        }

        [Fact]
        public void BuscarEnCualquierColumna()
        {
            DataTable tabla = ConsultaBD.BuscarCualquierColumna("Cualquiera", "soto", "[Vigente]", null, "Rut desc", "Personas", null, false, con);
            // Cualquiera searches every column, so Pedro matches by city. The Vigente filter drops
            // Ana, and Rut desc puts 33333333-3 first.
            Assert.Equal(new[] { "Pedro Rojas", "Juan Soto" }, Columna(tabla, "Nombre"));
            tabla = ConsultaBD.BuscarCualquierColumna("Cualquiera", "soto", null, " and Ciudad <> 'Talca'", "order by Rut", "Personas", null, false, "execute as user = 'lector'", con);
            // The extra filter text drops Juan of Talca. The ordering argument here already
            // carries its own order by keywords and must still sort 22222222-2 before 33333333-3.
            Assert.Equal(new[] { "Ana Soto", "Pedro Rojas" }, Columna(tabla, "Nombre"));
        }

        [Fact]
        public void BuscarConEspaciosEnTablaYOrden()
        {
            DataTable tabla = ConsultaBD.BuscarCualquierColumna("Nombre Ciudad", "%o%", null, null, "Nombre Ciudad desc", "Ciudades Sur", "Nombre Ciudad", false, con);
            // Of Temuco, Valdivia and Osorno only the two containing an o match, and descending
            // order puts Temuco first.
            Assert.Equal(new[] { "Temuco", "Osorno" }, Columna(tabla, "Nombre Ciudad"));
            tabla = ConsultaBD.BuscarCualquierColumna("Cualquiera", "o", null, null, "[Nombre Ciudad] asc", "Ciudades Sur", null, false, con);
            Assert.Equal(new[] { "Osorno", "Temuco" }, Columna(tabla, "Nombre Ciudad"));
        }

        [Fact]
        public void BuscarTop200()
        {
            // An empty term matches all 250 rows, and top200 true cuts the result to 200.
            Assert.Equal(200, ConsultaBD.BuscarCualquierColumna("Cualquiera", "", null, null, null, "Numeros", null, true, con).Rows.Count);
            Assert.Equal(250, ConsultaBD.BuscarCualquierColumna("Cualquiera", "", null, null, null, "Numeros", null, false, con).Rows.Count);
            Assert.Equal(200, ConsultaBD.BuscarCualquierColumna("N", "%", null, null, "N", "Numeros", "N", true, con).Rows.Count);
        }

        [Fact]
        public void TablaInexistente()
        {
            Assert.Throws<SqlException>(() => ConsultaBD.GetTabla(new SqlCommand("select * from NoExiste", con)));
            // A missing table must surface as SqlException from each helper.
            Assert.Throws<SqlException>(() => ConsultaBD.GetLista(new SqlCommand("select * from NoExiste", con), null));
            // A failing GetLista must still leave the connection closed.
            Assert.Equal(ConnectionState.Closed, con.State);
            Assert.Throws<SqlException>(() => ConsultaBD.BuscarCualquierColumna("Cualquiera", "x", null, null, null, "NoExiste", null, false, con));
        }
    }
}
