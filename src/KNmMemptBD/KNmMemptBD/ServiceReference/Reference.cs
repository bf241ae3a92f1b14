namespace KNmMemptBD.ServiceReference
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), ServiceContract(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmMemptWCF", SessionMode=SessionMode.Required)]
    public interface IKNmMemptWCF
    {
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmMemptWCF/AS_ApplyUpdatesResponse")]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmMemptWCF/AS_DataRequestResponse")]
        object AS_DataRequest(string ProviderName, object[] Data);
        [OperationContract(Action="http://kactus/IKNmMemptWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmMemptWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/AS_GetParams", ReplyAction="http://kactus/IKNmMemptWCF/AS_GetParamsResponse")]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        [OperationContract(Action="http://kactus/IKNmMemptWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmMemptWCF/AS_GetRecordsResponse"), ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmMemptWCF/AS_RowRequestResponse")]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/AS_Execute", ReplyAction="http://kactus/IKNmMemptWCF/AS_ExecuteResponse")]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/ProgramLogin", ReplyAction="http://kactus/IKNmMemptWCF/ProgramLoginResponse")]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        [OperationContract(Action="http://kactus/IKNmMemptWCF/Generic", ReplyAction="http://kactus/IKNmMemptWCF/GenericResponse"), ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        [OperationContract(Action="http://kactus/IKNmMemptWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmMemptWCF/BuscarFechaServidorResponse")]
        DateTime BuscarFechaServidor();
        [OperationContract(Action="http://kactus/IKNmMemptWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmMemptWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmMemptWCF/BuscarPathProgramaArregloResponse")]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/GenerarRMT", ReplyAction="http://kactus/IKNmMemptWCF/GenerarRMTResponse")]
        int GenerarRMT(object[] pDataIN);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmMemptWCF/AsignaEmpresaResponse")]
        void AsignaEmpresa(object[] pDataIN);
        [ServiceKnownType(typeof(object[])), OperationContract(Action="http://kactus/IKNmMemptWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmMemptWCF/EjecutarSQLResponse")]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
