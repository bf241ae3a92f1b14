/*
 * Runs KNmMempt end to end against the Servicio host in the same process. xUnit builds a new
 * instance for each test, so each test gets its own free loopback port, its own open ServiceHost
 * and its own KNmMempt pointed at it, and Dispose tears both down. Servicio keeps its packets and
 * parameters in static dictionaries, so they outlive ReiniciarServidor and are shared by every
 * test; that is why each test uses its own provider name.
 */
namespace KNmMemptBD.Tests
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using Xunit;

    // Cada prueba levanta el servicio de KNmMemptWCF en un puerto libre y usa KNmMempt como su cliente Delphi.
    public class KNmMemptTests : IDisposable
    {
        /// <summary>
        /// Chosen once in the constructor and reused by every AbrirServidor, so a restarted host
        /// listens where the client already points.
        /// </summary>
        private readonly string puerto;
        private ServiceHost host;
        private readonly KNmMempt kactus = new KNmMempt();

        public KNmMemptTests()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped before the host opens
            // so that the host can bind it.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            this.puerto = ((IPEndPoint) libre.LocalEndpoint).Port.ToString();
            libre.Stop();
            this.AbrirServidor();
            this.kactus.Set_Appserver("localhost", this.puerto);
        }

        public void Dispose()
        {
            // DisposeCierraLaConexion has already disposed the client when this runs, so that test
            // calls Dispose on it twice.
            this.kactus.Dispose();
            this.host.Abort();
        }

        private void AbrirServidor()
        {
            this.host = KNmMemptWCF.Servicio.Abrir(this.puerto);
        }

        private void ReiniciarServidor()
        {
            // Abort drops every open session, and with it each session's usuario and empresa,
            // while the static Paquetes and Parametros keep their entries.
            this.host.Abort();
            this.AbrirServidor();
        }

        private int Login(string usuario, string clave, out string error)
        {
            object datos;
            return this.kactus.ProgramLogin(new object[] { usuario, clave }, out datos, out error);
        }

        /// <summary>
        /// Console.SetOut is process-wide, so the WriteLine calls that Servicio makes on its own
        /// dispatch threads land in salida; the finally restores the old writer even if accion
        /// throws.
        /// </summary>
        private string Consola(Action accion)
        {
            TextWriter anterior = Console.Out;
            StringWriter salida = new StringWriter();
            Console.SetOut(salida);
            try
            {
                accion();
            }
            finally
            {
                Console.SetOut(anterior);
            }
            return salida.ToString();
        }

        [Fact]
        public void ProgramLoginAceptadoDevuelveCeroYLosDatosDelServidor()
        {
            object datos;
            string error;
            Assert.Equal(0, this.kactus.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
            Assert.Equal("ana", ((object[]) datos)[0]);
        }

        [Fact]
        public void ProgramLoginRechazadoDevuelveUnoYElTextoDelServidor()
        {
            string error;
            // A rejected login comes back as the server's return code and error text, not as an
            // exception.
            Assert.Equal(1, this.Login("ana", "", out error));
            Assert.Equal("Usuario o clave vacios", error);
        }

        [Fact]
        public void GenericEnviaLosDatosYDevuelveLosDelServidor()
        {
            object datos;
            // Servicio echoes the array and returns its length: { "a", 7 } gives 2.
            Assert.Equal(2, this.kactus.Generic(new object[] { "a", 7 }, out datos));
            Assert.Equal(new object[] { "a", 7 }, (object[]) datos);
        }

        [Fact]
        public void BuscarFechaServidorDevuelveLaFechaDelServidor()
        {
            // Server and test read the same clock, so one minute either way is enough margin.
            Assert.InRange(this.kactus.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidasYGenerarRMTLleganAlServidorConElUsuario()
        {
            string error;
            this.Login("ana", "clave", out error);
            int items = 0;
            string consola = this.Consola(() =>
            {
                // Both calls run in the session where Login stored "ana", so the server prints
                // "ana: salida de NMPROG" and "ana: RMT r1,r2,r3", and GenerarRMT returns 3 for
                // three items.
                this.kactus.ActualizarSalidas("NMPROG");
                items = this.kactus.GenerarRMT(new object[] { "r1", "r2", "r3" });
            });
            Assert.Contains("ana: salida de NMPROG", consola);
            Assert.Contains("ana: RMT r1,r2,r3", consola);
            Assert.Equal(3, items);
        }

        [Fact]
        public void BuscarPathProgramaArregloDevuelveLaLineaDeCadaPrograma()
        {
            object rutas;
            // The server appends ".exe " and the parameters to each name, so "NmNomina" becomes
            // "NmNomina.exe -e 1".
            this.kactus.BuscarPathProgramaArreglo(new object[] { "NmNomina", "NmContab" }, "-e 1", "U", "ana", out rutas);
            Assert.Equal(new object[] { "NmNomina.exe -e 1", "NmContab.exe -e 1" }, (object[]) rutas);
        }

        [Fact]
        public void EjecutarSQLUsaLaEmpresaAsignadaYDevuelveElErrorDelServidor()
        {
            object datos;
            string error;
            // The company is kept in the session, and EjecutarSQL returns it ahead of the
            // statement; an empty statement gives 1 and the server's text.
            this.kactus.AsignaEmpresa(new object[] { "E01" });
            Assert.Equal(0, this.kactus.EjecutarSQL(new object[] { "select 1" }, out datos, out error));
            Assert.Equal(new object[] { "E01", "select 1" }, (object[]) datos);
            Assert.Equal(1, this.kactus.EjecutarSQL(new object[] { "" }, out datos, out error));
            Assert.Equal("Sentencia SQL vacia", error);
        }

        [Fact]
        public void ApplyUpdatesGuardaElPaqueteQueDevuelvenGetRecordsYGetProviderNames()
        {
            object owner = null;
            int errores;
            int leidos;
            object parametros = "p";
            // Servicio returns null here, yet KNmMempt is expected to give DBNull.Value. After
            // AS_GetRecords the ref parameters are expected back as "", not the "p" passed in.
            Assert.Same(DBNull.Value, this.kactus.AS_ApplyUpdates("dspEmpleados", "paquete", -1, out errores, ref owner));
            Assert.Equal(0, errores);
            Assert.Equal("paquete", this.kactus.AS_GetRecords("dspEmpleados", -1, out leidos, 0, null, ref parametros, ref owner));
            Assert.Equal(1, leidos);
            Assert.Equal("", parametros);
            // Other tests add their own providers to the shared static dictionary, so only
            // membership is checked.
            Assert.Contains("dspEmpleados", ((string) this.kactus.AS_GetProviderNames()).Split(','));
        }

        [Fact]
        public void DBNullSeEnviaComoCadenaVacia()
        {
            object datos;
            object owner = null;
            object parametros = DBNull.Value;
            int errores;
            int leidos;
            // DBNull.Value is expected to reach the server as a one-element array holding "", so
            // the echoed length is 1.
            Assert.Equal(1, this.kactus.Generic(DBNull.Value, out datos));
            Assert.Equal(new object[] { "" }, (object[]) datos);
            this.kactus.AS_ApplyUpdates("dspVacio", "vacio", -1, out errores, ref owner);
            Assert.Equal("vacio", this.kactus.AS_GetRecords("dspVacio", -1, out leidos, 0, null, ref parametros, ref owner));
            Assert.Equal("", parametros);
        }

        [Fact]
        public void ExecuteGuardaLosParametrosQueDevuelveGetParams()
        {
            object owner = null;
            object parametros = "p1";
            // AS_Execute stores Params under the provider name in the static Parametros, and
            // AS_GetParams reads them back.
            this.kactus.AS_Execute("dspCargos", "update cargos", ref parametros, ref owner);
            Assert.Equal("p1", this.kactus.AS_GetParams("dspCargos", ref owner));
        }

        [Fact]
        public void RowRequestYDataRequestDevuelvenLoEnviado()
        {
            object owner = null;
            Assert.Equal("fila", this.kactus.AS_RowRequest("dspEmpleados", "fila", 1, ref owner));
            Assert.Equal("a,b", this.kactus.AS_DataRequest("dspEmpleados", new object[] { "a", "b" }));
        }

        [Fact]
        public void LosErroresLleganComoCOMException()
        {
            object owner = null;
            object parametros = "";
            int leidos;
            // The FaultException thrown for an unknown provider is expected to surface as a
            // COMException whose Message is the fault text.
            COMException falla = Assert.Throws<COMException>(() => this.kactus.AS_GetRecords("dspInexistente", -1, out leidos, 0, "", ref parametros, ref owner));
            Assert.Equal("El proveedor dspInexistente no tiene datos", falla.Message);
            COMException otro = Assert.Throws<COMException>(() => this.kactus.GenerarRMT("no es arreglo"));
            // Passing a string where an array is expected is expected to give a COMException whose
            // text starts with the cast exception's type name.
            Assert.StartsWith("System.InvalidCastException", otro.Message);
        }

        [Fact]
        public void TrasPerderLaSesionVuelveAIniciarlaYRepiteLaLlamada()
        {
            object owner = null;
            object parametros = "p";
            object datos;
            string error;
            int errores;
            int leidos;
            this.Login("ana", "clave", out error);
            this.kactus.AS_ApplyUpdates("dspNomina", "nomina", -1, out errores, ref owner);
            // The restart loses the session. The test expects KNmMempt to log in again with the
            // credentials from Login and repeat the call, which still finds "nomina" because
            // Paquetes is static.
            this.ReiniciarServidor();
            Assert.Equal("nomina", this.kactus.AS_GetRecords("dspNomina", -1, out leidos, 0, "", ref parametros, ref owner));
            Assert.Equal("", parametros);
            // A second restart checks that re-login and retry work again, this time for
            // EjecutarSQL.
            this.ReiniciarServidor();
            Assert.Equal(0, this.kactus.EjecutarSQL(new object[] { "select 2" }, out datos, out error));
        }

        [Fact]
        public void SiElNuevoInicioDeSesionEsRechazadoLaCOMExceptionTraeElTextoDelServidor()
        {
            object datos;
            string error;
            // The stored password is empty, so the repeated login after the restart is rejected,
            // and its text becomes the COMException message.
            this.Login("ana", "", out error);
            this.ReiniciarServidor();
            COMException falla = Assert.Throws<COMException>(() => this.kactus.EjecutarSQL(new object[] { "select 1" }, out datos, out error));
            Assert.Equal("Usuario o clave vacios", falla.Message);
        }

        [Fact]
        public void DisposeCierraLaConexion()
        {
            // After Dispose every call is expected to fail with a COMException.
            this.kactus.Dispose();
            Assert.Throws<COMException>(() => this.kactus.BuscarFechaServidor());
        }
    }
}
