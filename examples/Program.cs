using System;
using System.Data;
using System.Data.SqlClient;
using Util;

namespace Ejemplo
{
    static class Program
    {
        /// <summary>
        /// Ejemplo.exe patente [patente ...]: dice si S_Patente acepta cada patente.
        /// Ejemplo.exe --bd "cadena de conexion" tabla termino: lo que ConsultaBD.BuscarCualquierColumna encuentra.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length == 4 && args[0] == "--bd")
            {
                using (SqlConnection con = new SqlConnection(args[1]))
                {
                    DataTable tabla = ConsultaBD.BuscarCualquierColumna("Cualquiera", args[3], null, null, null, args[2], null, false, con);
                    foreach (DataRow fila in tabla.Rows)
                        Console.WriteLine(string.Join(" | ", fila.ItemArray));
                }
                return;
            }
            foreach (string patente in args)
                Console.WriteLine(patente + ": " + (new S_Patente().Validar(patente) ? "valida" : "no valida"));
        }
    }
}
