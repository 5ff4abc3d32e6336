// Stand-in for Microsoft SQL Server, which does not run on these machines; it is not the real
// server. It listens on 127.0.0.1 and speaks enough of TDS for System.Data.SqlClient: prelogin
// (encryption not supported), login (always accepted), SQL batches and RPC calls. The SQL itself
// runs on SQLite through Mono.Data.Sqlite (see Motor.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public class Servidor
    {
        const int TamanoPaquete = 4096;
        readonly TcpListener escucha;
        readonly Motor motor;

        /// <param name="puerto">Puerto en 127.0.0.1; 0 toma uno libre</param>
        /// <param name="baseDatos">Archivo SQLite, o :memory:</param>
        public Servidor(int puerto, string baseDatos)
        {
            motor = new Motor(baseDatos);
            escucha = new TcpListener(IPAddress.Loopback, puerto);
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("uso: mono SqlServer.exe PUERTO [archivo.db]");
                return 2;
            }
            int puerto = new Servidor(int.Parse(args[0]), args.Length > 1 ? args[1] : ":memory:").Iniciar();
            Console.WriteLine("Escuchando en 127.0.0.1," + puerto);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Empieza a escuchar y retorna el puerto
        /// </summary>
        public int Iniciar()
        {
            escucha.Start();
            new Thread(Aceptar) { IsBackground = true }.Start();
            return ((IPEndPoint)escucha.LocalEndpoint).Port;
        }

        void Aceptar()
        {
            while (true)
            {
                TcpClient cliente = escucha.AcceptTcpClient();
                new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
            }
        }

        void Atender(TcpClient cliente)
        {
            using (cliente)
            using (NetworkStream red = cliente.GetStream())
            {
                try
                {
                    byte tipo;
                    byte[] mensaje;
                    while ((mensaje = LeerMensaje(red, out tipo)) != null)
                    {
                        Respuesta r = new Respuesta();
                        try
                        {
                            // The prelogin reply is the same fixed bytes, whatever options the
                            // client sent.
                            if (tipo == 0x12)
                                r.Bytes(0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 7, 0xD0, 0, 0, 2);
                            else if (tipo == 0x10)
                                Login(r);
                            else if (tipo == 0x01)
                            {
                                int pos = BitConverter.ToInt32(mensaje, 0);
                                motor.Ejecutar(Encoding.Unicode.GetString(mensaje, pos, mensaje.Length - pos), new Dictionary<string, object>(), r, false);
                            }
                            else if (tipo == 0x03)
                                Rpc(mensaje, r);
                            else if (tipo == 0x06)
                                r.Done(0xFD, 0x20, 0, 0);
                            else
                                return;
                        }
                        catch (Exception ex)
                        {
                            r = new Respuesta();
                            r.Error(ex.Message);
                            r.Done(0xFD, 0x02, 0, 0);
                        }
                        Enviar(red, r.ToArray());
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        static void Login(Respuesta r)
        {
            // ENVCHANGE con la intercalacion SQL_Latin1_General_CP1_CI_AS (pagina 1252)
            r.Bytes(0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0);
            string programa = "SqlServer stand-in";
            r.Byte(0xAD);
            r.Corto(10 + 2 * programa.Length);
            r.Bytes(1, 0x74, 0, 0, 4);
            r.BVarChar(programa);
            r.Bytes(15, 0, 7, 0xD0);
            r.Done(0xFD, 0, 0, 0);
        }

        void Rpc(byte[] m, Respuesta r)
        {
            int pos = BitConverter.ToInt32(m, 0);
            int largo = BitConverter.ToUInt16(m, pos);
            pos += 2;
            string procedimiento;
            if (largo == 0xFFFF)
            {
                // Of the procedures named by id, only sp_executesql is recognized. Any other
                // becomes a #-name that Motor.Procedimiento reports as not found, while SQL Server
                // runs several such system procedures.
                procedimiento = BitConverter.ToUInt16(m, pos) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(m, pos);
                pos += 2;
            }
            else
            {
                procedimiento = Encoding.Unicode.GetString(m, pos, 2 * largo);
                pos += 2 * largo;
            }
            pos += 2;
            List<string> nombres = new List<string>();
            List<object> valores = new List<object>();
            while (pos < m.Length)
            {
                int n = m[pos++];
                nombres.Add(Encoding.Unicode.GetString(m, pos, 2 * n));
                pos += 2 * n + 1;
                valores.Add(LeerValor(m, ref pos));
            }
            // sp_executesql trae primero la sentencia y la declaracion de los parametros
            bool executeSql = procedimiento.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            Dictionary<string, object> parametros = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = executeSql ? 2 : 0; i < nombres.Count; i++)
                parametros[nombres[i]] = valores[i];
            if (executeSql)
                motor.Ejecutar((string)valores[0], parametros, r, true);
            else
                motor.Procedimiento(procedimiento, parametros, r);
        }

        /// <summary>
        /// Lee el valor de un parametro RPC: int, bit, varchar, char, nvarchar y nchar
        /// </summary>
        static object LeerValor(byte[] m, ref int pos)
        {
            byte tipo = m[pos++];
            if (tipo == 0x26 || tipo == 0x68)
            {
                int n = m[pos + 1];
                pos += 2 + n;
                if (n == 0)
                    return DBNull.Value;
                if (tipo == 0x68)
                    return m[pos - 1] != 0;
                if (n == 8)
                    return BitConverter.ToInt64(m, pos - n);
                return n == 4 ? BitConverter.ToInt32(m, pos - n) : n == 2 ? BitConverter.ToInt16(m, pos - n) : m[pos - 1];
            }
            // A parameter of any other type, such as datetime or decimal, ends the call with an
            // error that the client raises as SqlException, though SQL Server accepts these types.
            if (tipo != 0xA7 && tipo != 0xAF && tipo != 0xE7 && tipo != 0xEF)
                throw new NotSupportedException("Tipo de parametro TDS no soportado: 0x" + tipo.ToString("X2"));
            int maximo = BitConverter.ToUInt16(m, pos);
            pos += 7;
            MemoryStream datos = new MemoryStream();
            if (maximo == 0xFFFF)
            {
                long total = BitConverter.ToInt64(m, pos);
                pos += 8;
                if (total == -1)
                    return DBNull.Value;
                int trozo;
                while ((trozo = BitConverter.ToInt32(m, pos)) > 0)
                {
                    datos.Write(m, pos + 4, trozo);
                    pos += 4 + trozo;
                }
                pos += 4;
            }
            else
            {
                int n = BitConverter.ToUInt16(m, pos);
                pos += 2;
                if (n == 0xFFFF)
                    return DBNull.Value;
                datos.Write(m, pos, n);
                pos += n;
            }
            return (tipo == 0xE7 || tipo == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(datos.ToArray());
        }

        static byte[] LeerMensaje(Stream red, out byte tipo)
        {
            MemoryStream mensaje = new MemoryStream();
            byte[] cabecera = new byte[8];
            do
            {
                tipo = 0;
                if (!Leer(red, cabecera))
                    return null;
                tipo = cabecera[0];
                byte[] datos = new byte[(cabecera[2] << 8 | cabecera[3]) - 8];
                if (!Leer(red, datos))
                    return null;
                mensaje.Write(datos, 0, datos.Length);
            } while ((cabecera[1] & 1) == 0);
            return mensaje.ToArray();
        }

        static bool Leer(Stream red, byte[] b)
        {
            int leidos = 0, n;
            while (leidos < b.Length)
            {
                if ((n = red.Read(b, leidos, b.Length - leidos)) <= 0)
                    return false;
                leidos += n;
            }
            return true;
        }

        static void Enviar(Stream red, byte[] datos)
        {
            int pos = 0;
            byte paquete = 1;
            do
            {
                int n = Math.Min(TamanoPaquete - 8, datos.Length - pos);
                bool ultimo = pos + n == datos.Length;
                red.Write(new byte[] { 0x04, (byte)(ultimo ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, paquete++, 0 }, 0, 8);
                red.Write(datos, pos, n);
                pos += n;
            } while (pos < datos.Length);
            red.Flush();
        }
    }

    /// <summary>
    /// Los tokens de una respuesta TDS
    /// </summary>
    public class Respuesta
    {
        readonly MemoryStream datos = new MemoryStream();

        public void Byte(int b)
        {
            datos.WriteByte((byte)b);
        }

        public Respuesta Bytes(params byte[] b)
        {
            datos.Write(b, 0, b.Length);
            return this;
        }

        public void Corto(int n)
        {
            Bytes(BitConverter.GetBytes((ushort)n));
        }

        public void BVarChar(string s)
        {
            Byte(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        public void Done(int token, int estado, int comando, long filas)
        {
            Byte(token);
            Corto(estado);
            Corto(comando);
            Bytes(BitConverter.GetBytes(filas));
        }

        public void Error(string mensaje)
        {
            Byte(0xAA);
            Corto(4 + 1 + 1 + 2 + 2 * mensaje.Length + 1 + 1 + 4);
            // Every failure carries the same error number, state and severity, with empty server
            // and procedure names. SQL Server gives each kind of error its own number.
            Bytes(BitConverter.GetBytes(50000));
            Bytes(1, 16);
            Corto(mensaje.Length);
            Bytes(Encoding.Unicode.GetBytes(mensaje));
            Bytes(0, 0);
            Bytes(BitConverter.GetBytes(1));
        }

        public byte[] ToArray()
        {
            return datos.ToArray();
        }
    }
}
