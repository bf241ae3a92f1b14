/*
 * Declares the COM-visible contract for the proxy class beyond the IAppServer calls: setting the
 * server address, logging in, and generic, date, output, path, RMT, company and SQL operations,
 * all exchanging variant-style objects.
 */
namespace KNmMemptBD
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("2007E966-27A3-4569-BC74-1727697CF4D2"), ComVisible(true)]
    public interface IKNmMempt
    {
        void Set_Appserver(string host, string port);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
	    void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
