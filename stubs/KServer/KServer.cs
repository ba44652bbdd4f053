// Stand-in for the Kactus application server kserver.exe: hosts only the KEdCievaWCF service
// (one instance per session) with what KEdCieva reacts to: login, faults, idle sessions and
// answers computed from what each call got. No database, no configuration.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using KEdCievaBD.ServiceReference;

namespace KServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KEdCievaWCF : IKEdCievaWCF
    {
        static TimeSpan TiempoInactividad;

        bool g_Logueado;
        DateTime g_UltimaLlamada = DateTime.Now;
        Dictionary<string, object> g_Proveedores = new Dictionary<string, object>();

        /// <summary> Abre el servicio en net.tcp://localhost:{pInPuerto}/KEdCievaWCF </summary>
        public static void Abrir(int pInPuerto, int pInSegundosInactividad)
        {
            TiempoInactividad = TimeSpan.FromSeconds(pInSegundosInactividad);
            ServiceHost lHost = new ServiceHost(typeof(KEdCievaWCF));
            lHost.AddServiceEndpoint(typeof(IKEdCievaWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + pInPuerto + "/KEdCievaWCF");
            lHost.Open();
        }

        public static void Main(string[] args)
        {
            int lInPuerto = args.Length > 0 ? int.Parse(args[0]) : 8731;
            Abrir(lInPuerto, args.Length > 1 ? int.Parse(args[1]) : 1200);
            Console.WriteLine("KServer escuchando en net.tcp://localhost:" + lInPuerto + "/KEdCievaWCF");
            Thread.Sleep(Timeout.Infinite);
        }

        // Imprime la llamada, termina la sesion inactiva y rechaza la llamada sin login
        void Llamada(string pStMetodo, params object[] pArrValores)
        {
            Console.WriteLine(pStMetodo + "(" + string.Join(", ", Array.ConvertAll(pArrValores, v => v ?? "null")) + ")");
            if (DateTime.Now - g_UltimaLlamada > TiempoInactividad)
            {
                OperationContext.Current.Channel.Abort();
                throw new CommunicationObjectAbortedException("Sesion terminada por inactividad");
            }
            g_UltimaLlamada = DateTime.Now;
            if (!g_Logueado && pStMetodo != "ProgramLogin")
            {
                throw new FaultException("La sesion no ha iniciado: ejecute ProgramLogin");
            }
        }

        #region "IAppServer"
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Llamada("AS_ApplyUpdates", ProviderName, MaxErrors, OwnerData);
            g_Proveedores[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Llamada("AS_GetRecords", ProviderName, Count, Options, CommandText, string.Join("|", Params), OwnerData);
            object lDatos;
            g_Proveedores.TryGetValue(ProviderName, out lDatos);
            RecsOut = lDatos == null ? 0 : 1;
            return lDatos;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Llamada("AS_DataRequest", ProviderName, string.Join("|", Data));
            return Data[0];
        }

        public object AS_GetProviderNames()
        {
            Llamada("AS_GetProviderNames");
            return string.Join(",", g_Proveedores.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Llamada("AS_GetParams", ProviderName, OwnerData);
            return ProviderName;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Llamada("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Llamada("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            Params = CommandText;
        }
        #endregion

        #region "Procedimientos"
        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Llamada("ProgramLogin", pDataIN[0]);
            pDataOUT = new object[] { pDataIN[0] };
            g_Logueado = !string.IsNullOrEmpty(Convert.ToString(pDataIN[0])) && !string.IsNullOrEmpty(Convert.ToString(pDataIN[1]));
            pStError = g_Logueado ? "" : "Usuario o clave vacios";
            return g_Logueado ? 0 : 1;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Llamada("Generic", pDataIN);
            pDataOUT = pDataIN;
            return 0;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Devolver("EjecutarSQL", pDataIN, out pDataOUT, out pStError);
        }

        public int BuscarMotivoCierre(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Devolver("BuscarMotivoCierre", pDataIn, out pDataOut, out pStError);
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Devolver("Progreso", pDataIn, out pDataOut, out pStError);
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Devolver("Procesar", pDataIn, out pDataOut, out pStError);
        }

        int Devolver(string pStMetodo, object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Llamada(pStMetodo, pDataIn);
            pDataOut = pDataIn;
            pStError = "";
            return 0;
        }
        #endregion

        #region "Servidor"
        public DateTime BuscarFechaServidor()
        {
            Llamada("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Llamada("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Llamada("BuscarPathProgramaArreglo", pArrPrograma[0], pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = new object[] { Path.Combine(pStTipUsua, pStCodUsua, Convert.ToString(pArrPrograma[0])) + " " + pStParams };
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Llamada("GenerarRMT", pDataIN[0]);
            File.WriteAllBytes(Convert.ToString(pDataIN[0]), (byte[])pDataIN[1]);
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Llamada("AsignaEmpresa", pDataIN);
        }
        #endregion
    }
}
