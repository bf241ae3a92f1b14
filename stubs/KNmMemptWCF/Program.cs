// Stand-in for the Kactus application server: hosts the WCF service IKNmMemptWCF at
// net.tcp://localhost:PORT/KNmMemptWCF, one instance per session, until it is stopped (Ctrl+C).
// Each answer is made from the call's input; the MIDAS packets are kept in memory by provider name.
namespace KNmMemptWCF
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using KNmMemptBD.ServiceReference;

    // Mono solo manda el texto de una FaultException sin FaultContract con IncludeExceptionDetailInFaults.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class Servicio : IKNmMemptWCF
    {
        private static readonly Dictionary<string, object> Paquetes = new Dictionary<string, object>();
        private static readonly Dictionary<string, object> Parametros = new Dictionary<string, object>();
        private string usuario;
        private object empresa;

        public static ServiceHost Abrir(string puerto)
        {
            ServiceHost host = new ServiceHost(typeof(Servicio));
            host.AddServiceEndpoint(typeof(IKNmMemptWCF), new NetTcpBinding(), "net.tcp://localhost:" + puerto + "/KNmMemptWCF");
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            Abrir(args[0]);
            Console.WriteLine("KNmMemptWCF escuchando en el puerto " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            pStError = "";
            if (pDataIN == null || pDataIN.Length < 2 || string.IsNullOrEmpty(pDataIN[0] as string) || string.IsNullOrEmpty(pDataIN[1] as string))
            {
                pStError = "Usuario o clave vacios";
                return 1;
            }
            this.usuario = (string) pDataIN[0];
            pDataOUT = new object[] { this.usuario, DateTime.Now };
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Console.WriteLine(this.usuario + ": salida de " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = pArrPrograma.Select(p => (object) (p + ".exe " + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Console.WriteLine(this.usuario + ": RMT " + string.Join(",", pDataIN));
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            this.empresa = pDataIN[0];
            Console.WriteLine(this.usuario + ": empresa " + this.empresa);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            pStError = "";
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Sentencia SQL vacia";
                return 1;
            }
            pDataOUT = new object[] { this.empresa, pDataIN[0] };
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            lock (Paquetes)
            {
                Paquetes[ProviderName] = Delta;
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            lock (Paquetes)
            {
                if (!Paquetes.ContainsKey(ProviderName))
                {
                    throw new FaultException("El proveedor " + ProviderName + " no tiene datos");
                }
                RecsOut = 1;
                return Paquetes[ProviderName];
            }
        }

        public object AS_GetProviderNames()
        {
            lock (Paquetes)
            {
                return string.Join(",", Paquetes.Keys);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            lock (Parametros)
            {
                Parametros[ProviderName] = Params;
            }
            Console.WriteLine(ProviderName + ": " + CommandText);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            lock (Parametros)
            {
                object parametros;
                Parametros.TryGetValue(ProviderName, out parametros);
                return parametros;
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            return Row;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            return string.Join(",", Data);
        }
    }
}
