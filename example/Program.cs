// Hace lo que hace el cliente Delphi: crea KNmMempt, lo apunta al servidor de aplicaciones,
// inicia sesion y pide la fecha del servidor.
// Uso: mono Cliente.exe HOST PUERTO USUARIO CLAVE
namespace Cliente
{
    using System;
    using KNmMemptBD;

    public static class Program
    {
        public static void Main(string[] args)
        {
            using (KNmMempt kactus = new KNmMempt())
            {
                kactus.Set_Appserver(args[0], args[1]);
                object datos;
                string error;
                int resultado = kactus.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error);
                // Null whenever login gave back no array, as on a rejected login, so only the
                // result code and error text are printed.
                object[] arreglo = datos as object[];
                if (arreglo == null)
                {
                    Console.WriteLine("ProgramLogin: " + resultado + " " + error);
                    return;
                }
                Console.WriteLine("ProgramLogin: " + resultado + " " + string.Join(", ", arreglo));
                Console.WriteLine("BuscarFechaServidor: " + kactus.BuscarFechaServidor());
            }
        }
    }
}
