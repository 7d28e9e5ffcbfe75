#pragma warning disable 1591

namespace KNmCuesiBD.ServiceReference {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmCuesiWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAppServerWcf {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmCuesiWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmCuesiWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmCuesiWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmCuesiWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AS_GetParams", ReplyAction="http://kactus/IKNmCuesiWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmCuesiWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AS_Execute", ReplyAction="http://kactus/IKNmCuesiWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/ProgramLogin", ReplyAction="http://kactus/IKNmCuesiWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/Generic", ReplyAction="http://kactus/IKNmCuesiWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmCuesiWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmCuesiWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmCuesiWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/GenerarRMT", ReplyAction="http://kactus/IKNmCuesiWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmCuesiWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCuesiWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmCuesiWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}

namespace KNmCuesiBD
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("056B5270-1BBE-4DA4-942B-37FA7B941A2A")]
    public interface IKNmCuesi
    {
        void Set_Appserver(string valueA, string valueB);

        int ProgramLogin(
            object p_data_in,
            out object p_data_out,
            out string p_txtError);

        int Generic(
            object pDataIN,
            out object pDataOUT);

        System.DateTime BuscarFechaServidor();

        void ActualizarSalidas(
            string pStCodProg);

        void BuscarPathProgramaArreglo(
            object pArrPrograma,
            string pStParams,
            string pStTipUsua,
            string pStCodUsua,
            out object pDataOUT);

        int GenerarRMT(
            object pDataIN);

        void AsignaEmpresa(
            object pDataIN);

        int EjecutarSQL(
            object pDataIN,
            out object pDataOUT,
            out string pStError);
    }
    
    [System.Runtime.InteropServices.GuidAttribute("E8FD0D41-FBF4-455A-87DC-3FE859325E05")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ProgIdAttribute("KNmCuesiBD.KNmCuesi")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class KNmCuesi : IKNmCuesi, Midas.IAppServer, System.IDisposable
    {

        KNmCuesiBD.ServiceReference.IAppServerWcf com;

        object g_data_in;

        object g_data_out;

        string g_Txterror;

        string g_address;

        string g_path;

        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object result= com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                    return System.DBNull.Value;
                else
                    return result;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                    return System.DBNull.Value;
                else
                    return result;
            }
            catch (System.TimeoutException ex)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
                CommandText = "";
            if (Params is System.DBNull)
                Params = "";

            object[] arrObject;
            if (Params is object[] && !(Params is System.DBNull))
                arrObject = (object[])Params;
            else
            {
                arrObject= new object[1];
                arrObject[0] = Params;
            }

            try
            {
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrObject, ref OwnerData);
                Params = "";
                return result;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrObject, ref OwnerData);
                Params = "";
                return result;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrObject, ref OwnerData);
                Params = "";
                return result;
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] arrObject;
            if (!(Data is System.DBNull))
                arrObject = (object[])Data;
            else
            {
                arrObject = new object[1];
                arrObject[0] = "";
            }

            try
            {
                return com.AS_DataRequest(ProviderName, arrObject);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, arrObject);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        private void InicializaServer()
        {
            Set_Appserver(g_address, g_path);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
        }

        public void Set_Appserver(string valueA, string valueB)
        {
            g_address = valueA;
            g_path = valueB;
            if (com != null)
                ((System.ServiceModel.IClientChannel)com).Abort();
            com = new KactusDiscovery.ServiceWrapper<KNmCuesiBD.ServiceReference.IAppServerWcf>(valueA, valueB).Channel;
        }

        public int ProgramLogin(
            object p_data_in,
            out object p_data_out,
            out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                object[] arrObject = (object[])p_data_in;
                object[] arrObject2 = null;
                int i = com.ProgramLogin(arrObject, out arrObject2, out p_txtError);
                p_data_out = arrObject2;
                return i;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (System.TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }

        public int Generic(
            object pDataIN,
            out object pDataOUT)
        {
            object[] arrObject;
            if (pDataIN is System.DBNull)
            {
                arrObject = new object[1];
                arrObject[0] = "";
            }
            else
                arrObject = (object[])pDataIN;
            try
            {
                object[] arrObject2 = null;
                int i = com.Generic(arrObject, out arrObject2);
                pDataOUT = arrObject2;
                return i;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }

        }

        private void OnChannelFaulted(object sender, System.EventArgs e)
        {
        }

        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName +"  "+Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void ActualizarSalidas(
            string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma,string pStParams,string pStTipUsua,string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] arrObject = (object[])pArrPrograma;
                object[] arrObject2 = null;

                com.BuscarPathProgramaArreglo(arrObject,pStParams,pStTipUsua,pStCodUsua, out arrObject2);
                pDataOUT = arrObject2;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int GenerarRMT(
            object pDataIN)
        {
            try
            {
                object[] arrObject = (object[])pDataIN;
                return com.GenerarRMT(arrObject);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void AsignaEmpresa(
            object pDataIN)
        {
            try
            {
                object[] arrObject = (object[])pDataIN;
                com.AsignaEmpresa(arrObject);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int EjecutarSQL(
            object pDataIN,
            out object pDataOUT,
            out string pStError)
        {
            try
            {
                object[] arrObject = (object[])pDataIN;
                object[] arrObject2 = null;
                int i = com.EjecutarSQL(arrObject, out arrObject2, out pStError);
                pDataOUT = arrObject2;
                return i;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object[] arrObject = (object[])pDataIN;
                object[] arrObject2 = null;
                int i = com.EjecutarSQL(arrObject, out arrObject2, out pStError);
                pDataOUT = arrObject2;
                return i;
            }
            catch (System.TimeoutException ex)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void Dispose()
        {
            if (com != null)
                if (((System.ServiceModel.IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
                    ((System.ServiceModel.IClientChannel)com).Abort();
                else
                    ((System.ServiceModel.IClientChannel)com).Close();
        }
    }
}
#pragma warning restore 1591
