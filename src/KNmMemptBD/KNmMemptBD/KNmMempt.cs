/*
 * Exposes a remote service to COM clients: each public method forwards its arguments to a service
 * channel and hands back the reply, so COM callers see ordinary variants while the calls travel
 * over the service contract. Set_Appserver must run first, since it creates the channel the other
 * calls use. ProgramLogin saves its input so the private InicializaServer can rebuild the channel
 * and log in again. Service errors are turned into COMException, and for some operations a
 * communication failure or timeout triggers that reconnect and one repeated call instead. Dispose
 * closes or aborts the current channel.
 */
namespace KNmMemptBD
{
    using System;
    using System.Runtime.InteropServices;
    using System.ServiceModel;

    /// <summary>
    /// Registered for COM under a fixed ProgId and class GUID with an auto-dual class interface, so
    /// clients can bind early or late. Besides IKNmMempt it implements the IAppServer calls, which
    /// go through the same channel.
    /// </summary>
    [Guid("4547033A-DCB9-41C4-8429-5FB79166FBCB"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), ProgId("KNmMemptBD.KNmMempt")]
    public class KNmMempt : IKNmMempt, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Service channel used by every call, and null until Set_Appserver runs. A call made
        /// before that fails with a NullReferenceException inside its try, and the catch-all
        /// reports it as a COMException.
        /// </summary>
        private KNmMemptBD.ServiceReference.IKNmMemptWCF com = null;
        /// <summary>
        /// Error text from the last reconnect login; InicializaServer throws it as the COMException
        /// message when that login returns 1.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// Login input saved by ProgramLogin so that InicializaServer can replay the same login
        /// after rebuilding the channel.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Receives the output of the reconnect login.
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// Host and port are kept by Set_Appserver so InicializaServer can rebuild the channel to
        /// the same server.
        /// </summary>
        private string g_host;
        private string g_port;
        /// <summary>
        /// Fixed text appended to the exception type name when a timeout, or in some methods a
        /// communication failure, becomes a COMException. It tells the user the inactivity period
        /// was exceeded and asks them to sign in again.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// Sends a delta to the named provider. Unlike most calls here, both a communication
        /// failure and a timeout lead to a reconnect and one repeat of the call.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try 
            {
                object result = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null reply is returned as DBNull.Value, which COM interop marshals as a null
                // variant rather than an empty one.
                if (result == null)
                {
                    return DBNull.Value;
                }
                return result;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // FaultException derives from CommunicationException, so this catch must stay
                // ahead of the next one or server faults would trigger a reconnect. The fault's
                // own message becomes the COMException text.
                System.Runtime.InteropServices.COMException exception = new System.Runtime.InteropServices.COMException(ex.Message);
                throw exception;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Rebuilds the channel and logs in with the saved input, then repeats the call
                // with the same arguments. A login returning 1 makes InicializaServer throw a
                // COMException instead.
                this.InicializaServer();
                object result = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                {
                    return DBNull.Value;
                }
                return result;
            }
            catch (TimeoutException)
            {
                // A timeout is handled exactly like a lost connection in this method.
                this.InicializaServer();
                object result = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                {
                    return DBNull.Value;
                }
                return result;
            }
            catch (System.Exception exception)
            {
                // Any other exception reaches COM as a COMException whose message is the exception
                // type name followed directly by its message, with no separator.
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception.GetType().FullName + exception.Message);
                throw exception4;
            }
        }

        /// <summary>
        /// Data must be DBNull or an object array. The cast runs before the try, so any other type
        /// fails there without being converted to a COMException.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] dataRequest;
            if (!(Data is DBNull))
            {
                dataRequest = (object[]) Data;
            }
            else
            {
                // A COM null arrives as DBNull, and the contract takes an object array, so it is
                // sent as a one-element array holding an empty string.
                dataRequest = new object[] { "" };
            }
            try
            {
                return this.com.AS_DataRequest(ProviderName, dataRequest);
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Only a communication failure is retried here; a timeout is reported with the
                // inactivity text and is not repeated.
                this.InicializaServer();
                return this.com.AS_DataRequest(ProviderName, dataRequest);
            }
            catch (TimeoutException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + this.Message);
                throw exception4;
            }
            catch (System.Exception exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + exception5.Message);
                throw exception6;
            }
        }

        /// <summary>
        /// Runs a command on the named provider with no reconnect at all. Params and OwnerData are
        /// passed by reference, so they come back as the service returned them.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                this.com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                // Unlike most calls, a communication failure keeps only its own message, without
                // the type name in front.
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.Message);
                throw exception4;
            }
            catch (TimeoutException exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + this.Message);
                throw exception6;
            }
            catch (System.Exception exception7)
            {
                System.Runtime.InteropServices.COMException exception8 = new System.Runtime.InteropServices.COMException(exception7.GetType().FullName + exception7.Message);
                throw exception8;
            }
        }

        /// <summary>
        /// Returns the provider names. A communication failure leads to one reconnect and retry,
        /// while a timeout is reported.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                // The reply is returned as received; there is no null-to-DBNull step as in
                // AS_ApplyUpdates.
                return this.com.AS_GetProviderNames();
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_GetProviderNames();
            }
            catch (TimeoutException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + this.Message);
                throw exception4;
            }
            catch (System.Exception exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + exception5.Message);
                throw exception6;
            }
        }

        /// <summary>
        /// Fetches the named provider's parameters. OwnerData travels by reference both ways, and
        /// the retry after a reconnect reuses whatever value the failed attempt left in it.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + this.Message);
                throw exception4;
            }
            catch (System.Exception exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + exception5.Message);
                throw exception6;
            }
        }

        /// <summary>
        /// The contract needs an object array for Params, so the value is normalized first. DBNull
        /// becomes an empty string wrapped as {""}, an object array is sent unchanged, and any
        /// other value, for example 5, is wrapped as {5}.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
            {
                // A null command text is sent as an empty string.
                CommandText = "";
            }
            if (Params is DBNull)
            {
                Params = "";
            }
            object[] parameters = null;
            if ((Params is object[]) && !(Params is DBNull))
            {
                parameters = (object[]) Params;
            }
            else
            {
                parameters = new object[] { Params };
            }
            try
            {
                object result = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parameters, ref OwnerData);
                // Params is reset to an empty string after each successful call, so the caller
                // does not get back the array the service returned in parameters.
                Params = "";
                return result;
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // A communication failure or a timeout reconnects and repeats the call with the
                // already normalized parameter array.
                this.InicializaServer();
                object result = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parameters, ref OwnerData);
                Params = "";
                return result;
            }
            catch (TimeoutException)
            {
                this.InicializaServer();
                object result = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parameters, ref OwnerData);
                Params = "";
                return result;
            }
            catch (System.Exception exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + exception5.Message);
                throw exception6;
            }
        }

        /// <summary>
        /// Forwards a row request. A communication failure is retried once after reconnecting,
        /// while a timeout is reported with the inactivity text.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + this.Message);
                throw exception4;
            }
            catch (System.Exception exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + exception5.Message);
                throw exception6;
            }
        }

        /// <summary>
        /// Reconnect step shared by the retrying methods. It recreates the channel from the saved
        /// host and port, then replays ProgramLogin with the saved input and stores the outputs in
        /// the fields. A result of 1 is treated as a failed login and thrown as a COMException
        /// carrying the login's error text.
        /// </summary>
        private void InicializaServer()
        {
            this.Set_Appserver(this.g_host, this.g_port);
            if (this.ProgramLogin(this.g_data_in, out this.g_data_out, out this.g_Txterror) == 1)
            {
                System.Runtime.InteropServices.COMException exception = new System.Runtime.InteropServices.COMException(this.g_Txterror);
                throw exception;
            }
        }

        /// <summary>
        /// Must be called before any other method. It records host and port for later reconnects
        /// and replaces the channel with a new one built by ServiceWrapper from those two values.
        /// </summary>
        public void Set_Appserver(string host, string port)
        {
            this.g_host = host;
            this.g_port = port;
            this.com = new KactusDiscovery.ServiceWrapper<KNmMemptBD.ServiceReference.IKNmMemptWCF>(host, port).Channel;
        }

        /// <summary>
        /// The input is saved first, so reconnects replay it even if this call fails. The input
        /// must be an object array; a failed cast lands in the catch-all and is reported with its
        /// message only.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                this.g_data_in = p_data_in;
                object[] pDataIN = (object[]) p_data_in;
                object[] pDataOUT = null;
                int result = this.com.ProgramLogin(pDataIN, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return result;
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                // A communication failure or timeout is not thrown. The method returns 0, sets the
                // output to a boxed 0 and passes the exception message back as the error text.
                p_data_out = 0;
                p_txtError = exception3.Message;
                return 0;
            }
            catch (TimeoutException exception4)
            {
                p_data_out = 0;
                p_txtError = exception4.Message;
                return 0;
            }
            catch (System.Exception exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.Message);
                throw exception6;
            }
        }
        
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// A COM null becomes a one-element array holding an empty string, as in AS_DataRequest.
        /// Any other input must be an object array, and a failed cast is reported by the catch-all.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] pDataIN_SOAP;
            if (pDataIN is DBNull)
            {
                pDataIN_SOAP = new object[] { "" };
            }
            else
            {
                pDataIN_SOAP = (object[]) pDataIN;
            }
            try
            {
                object[] pDataOUT_SOAP;
                int result = this.com.Generic(pDataIN_SOAP, out pDataOUT_SOAP);
                pDataOUT = pDataOUT_SOAP;
                return result;
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                // This method does not reconnect: communication failures and timeouts both become
                // the type name followed by the inactivity text.
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + this.Message);
                throw exception4;
            }
            catch (TimeoutException exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + this.Message);
                throw exception6;
            }
            catch (System.Exception exception7)
            {
                System.Runtime.InteropServices.COMException exception8 = new System.Runtime.InteropServices.COMException(exception7.GetType().FullName + exception7.Message);
                throw exception8;
            }
        }

        /// <summary>
        /// Returns the server's date and time. This method and the next four share one pattern:
        /// there is no reconnect, and converted messages join the type name and text with two
        /// spaces.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return this.com.BuscarFechaServidor();
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + "  " + this.Message);
                throw exception4;
            }
            catch (TimeoutException exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + "  " + this.Message);
                throw exception6;
            }
            catch (System.Exception exception7)
            {
                System.Runtime.InteropServices.COMException exception8 = new System.Runtime.InteropServices.COMException(exception7.GetType().FullName + "  " + exception7.Message);
                throw exception8;
            }
        }

        // informacion de salida de los programas
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                // The program code is passed through unchanged, and no result comes back.
                this.com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + "  " + this.Message);
                throw exception4;
            }
            catch (TimeoutException exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + "  " + this.Message);
                throw exception6;
            }
            catch (System.Exception exception7)
            {
                System.Runtime.InteropServices.COMException exception8 = new System.Runtime.InteropServices.COMException(exception7.GetType().FullName + "  " + exception7.Message);
                throw exception8;
            }
        }

        // Busca el path de ejecución del programa
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The program array must be an object array. The cast is inside the try, so a
                // wrong type comes back as a COMException naming InvalidCastException.
                object[] pArrPrograma_SOAP = (object[]) pArrPrograma;
                object[] pDataOUT_SOAP = null;
                this.com.BuscarPathProgramaArreglo(pArrPrograma_SOAP, pStParams, pStTipUsua, pStCodUsua, out pDataOUT_SOAP);
                // pDataOUT is set only after the service returns; on any failure an exception
                // leaves the method instead.
                pDataOUT = pDataOUT_SOAP;
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + "  " + this.Message);
                throw exception4;
            }
            catch (TimeoutException exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + "  " + this.Message);
                throw exception6;
            }
            catch (System.Exception exception7)
            {
                System.Runtime.InteropServices.COMException exception8 = new System.Runtime.InteropServices.COMException(exception7.GetType().FullName + "  " + exception7.Message);
                throw exception8;
            }
        }
        
        /// <summary>
        /// Casts the input to an object array and returns the service's integer result unchanged.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] pDataIN_SOAP = (object[]) pDataIN;
                return this.com.GenerarRMT(pDataIN_SOAP);
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + "  " + this.Message);
                throw exception4;
            }
            catch (TimeoutException exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + "  " + this.Message);
                throw exception6;
            }
            catch (System.Exception exception7)
            {
                System.Runtime.InteropServices.COMException exception8 = new System.Runtime.InteropServices.COMException(exception7.GetType().FullName + "  " + exception7.Message);
                throw exception8;
            }
        }

        /// <summary>
        /// Sends the input array to the service; nothing is returned.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] pDataIN_SOAP = (object[]) pDataIN;
                this.com.AsignaEmpresa(pDataIN_SOAP);
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException exception3)
            {
                System.Runtime.InteropServices.COMException exception4 = new System.Runtime.InteropServices.COMException(exception3.GetType().FullName + "  " + this.Message);
                throw exception4;
            }
            catch (TimeoutException exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + "  " + this.Message);
                throw exception6;
            }
            catch (System.Exception exception7)
            {
                System.Runtime.InteropServices.COMException exception8 = new System.Runtime.InteropServices.COMException(exception7.GetType().FullName + "  " + exception7.Message);
                throw exception8;
            }
        }

        /// <summary>
        /// Runs SQL through the service and returns its status code, output array and error text.
        /// Communication failures and timeouts reconnect and repeat the call.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] pDataIN_SOAP = (object[]) pDataIN;
                object[] pDataOUT_SOAP = null;
                int result = this.com.EjecutarSQL(pDataIN_SOAP, out pDataOUT_SOAP, out pStError);
                pDataOUT = pDataOUT_SOAP;
                return result;
            }
            catch (FaultException exception)
            {
                System.Runtime.InteropServices.COMException exception2 = new System.Runtime.InteropServices.COMException(exception.Message);
                throw exception2;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                // The input is cast again because the try block's locals are out of scope inside
                // the catch.
                object[] pDataIN_SOAP = (object[]) pDataIN;
                object[] pDataOUT_SOAP = null;
                int result = this.com.EjecutarSQL(pDataIN_SOAP, out pDataOUT_SOAP, out pStError);
                pDataOUT = pDataOUT_SOAP;
                return result;
            }
            catch (TimeoutException)
            {
                this.InicializaServer();
                object[] pDataIN_SOAP = (object[]) pDataIN;
                object[] pDataOUT_SOAP = null;
                int result = this.com.EjecutarSQL(pDataIN_SOAP, out pDataOUT_SOAP, out pStError);
                pDataOUT = pDataOUT_SOAP;
                return result;
            }
            catch (System.Exception exception5)
            {
                System.Runtime.InteropServices.COMException exception6 = new System.Runtime.InteropServices.COMException(exception5.GetType().FullName + "  " + exception5.Message);
                throw exception6;
            }
        }

        /// <summary>
        /// Nothing happens if Set_Appserver never ran. A faulted channel is aborted, because Close
        /// on a faulted channel throws instead of shutting it down; any other channel is closed
        /// normally.
        /// </summary>
        public void Dispose()
        {
            if (this.com != null)
            {
                // The cast relies on the channel also implementing IClientChannel, as channels
                // from a WCF channel factory do, to read its state.
                System.ServiceModel.IClientChannel channel = (System.ServiceModel.IClientChannel) this.com;
                if (channel.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
        }
    }
}
