/*
 * Exposes a WCF service client to COM callers. Each call goes to the IKEdCievaWCF channel held in
 * com, after the object variants that COM passes are cast to the object[] arrays the contract
 * expects. Set_Appserver must run first, because it creates the channel and stores the server and
 * service names; ProgramLogin then stores the login array. When a call fails with a
 * CommunicationException or TimeoutException, InicializaServer uses those stored values to rebuild
 * the channel and log in again, and some methods then repeat the call once. Other failures, and
 * failures in methods that do not retry, reach the caller as a COMException carrying the service
 * fault message or the exception type name followed by a message.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using Midas;
using KactusDiscovery;
using KEdCievaBD.ServiceReference;

namespace KEdCievaBD
{
    /// <summary>
    /// COM-facing contract for the service calls outside the IAppServer methods. Arrays are typed
    /// as object so COM variants holding arrays can be passed; the implementation casts them to
    /// object[] before calling the channel.
    /// </summary>
    [Guid("08D7AA8E-3FC3-4155-8BAB-92B06054F1D2")]
    [ComVisible(true)]
    public interface IKEdCieva
    {
        /// <summary>
        /// Must be called before any other member, since it creates the channel that every other
        /// method uses; calling it again replaces that channel.
        /// </summary>
        void Set_Appserver(string pStServidor, string pStServicio);
        /// <summary>
        /// The implementation also keeps the input array, so it can be replayed when the connection
        /// has to be re-established.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int BuscarMotivoCierre(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
    }

    /// <summary>
    /// AutoDual exposes the class's own members, including the AS_ methods of Midas.IAppServer, as
    /// a dual interface to COM clients that create the object through the ProgId.
    /// </summary>
    [Guid("EC337581-DC77-4B67-B017-F3548456BD6B")]
    [ProgId("KEdCievaBD.KEdCieva")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class KEdCieva : IKEdCieva, Midas.IAppServer, IDisposable
    {
        #region "Variables"
        /// <summary>
        /// Text placed after the exception type name when a timeout or communication failure is
        /// reported; in those cases it replaces the exception's own message.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Service channel shared by all calls; null until Set_Appserver runs, and replaced on
        /// every reconnection.
        /// </summary>
        IKEdCievaWCF com;
        /// <summary>
        /// Login array from the last ProgramLogin call, replayed by InicializaServer; g_data_out
        /// and g_Txterror receive the outputs of that replay.
        /// </summary>
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        /// <summary>
        /// Server and service names from the last Set_Appserver call, kept so InicializaServer can
        /// rebuild the channel.
        /// </summary>
        string g_Servidor;
        string g_Servicio;
        #endregion

        //---------------------------------------------
        //inicializa invocando al Server
        private void InicializaServer()
        {
            // The channel is rebuilt before logging in, so the login and any resent call go over
            // the new channel and not the failed one.
            Set_Appserver(g_Servidor, g_Servicio);
            // ProgramLogin reports communication failures and timeouts as a return of 1, so a
            // failed re-login ends here as a COMException with that error text and no further
            // attempt is made.
            if (this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }
        //---------------------------------------------

        #region "Server Methodos"

        #region "IAppServerMethods"
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {

                // A null result is replaced with DBNull.Value, so the COM caller receives a Null
                // variant instead of an empty reference.
                object AS_ApplyUpdates = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (AS_ApplyUpdates == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return AS_ApplyUpdates;
                }
            }
            catch (FaultException FEx)
            {
                // FaultException derives from CommunicationException, so it has to be caught
                // first; a fault raised by the service is passed on as is, with no reconnection.
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                //----------------------------------------------
                InicializaServer();

                // After reconnecting, the same request is sent once more. This call sits inside
                // the catch, so if it fails, its exception reaches the caller without being
                // wrapped in a COMException.
                object AS_ApplyUpdates = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (AS_ApplyUpdates == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return AS_ApplyUpdates;
                }
                //----------------------------------------------

            }
            catch (System.TimeoutException Tex)
            {
                //----------------------------------------------
                InicializaServer();

                // Timeouts get the same one-time reconnect and resend as communication failures.
                object AS_ApplyUpdates = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (AS_ApplyUpdates == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return AS_ApplyUpdates;
                }
                //----------------------------------------------

            }
            catch (Exception Ex)
            {
                // Type name and message are joined with no separator, e.g.
                // "System.InvalidCastException" followed directly by the cast message.
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        /// <summary>
        /// Params arrives as a COM variant that may be DBNull, a single value or an array, and is
        /// normalised to an object[] before the call.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
            {
                CommandText = "";
            }
            // DBNull becomes an empty string, which the next step wraps, so DBNull is sent as the
            // one-element array {""}.
            if (Params is DBNull)
            {
                Params = "";
            }
            object[] ParamsIn;
            // An array is passed through unchanged; any other value, e.g. the integer 5, is sent
            // as the one-element array {5}.
            if (Params is Object[] && !(Params is DBNull))
            {
                ParamsIn = (Object[])Params;
            }
            else
            {
                ParamsIn = new object[1];
                ParamsIn[0] = Params;
            }

            try
            {
                object Obj_AS_GetRecords = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamsIn, ref OwnerData);
                // On every successful path the caller gets Params back as an empty string;
                // whatever the service wrote into ParamsIn is not copied back.
                Params = "";
                return Obj_AS_GetRecords;
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                //-----------------------------------------
                InicializaServer();

                // The resend reuses the already normalised ParamsIn, so the normalisation above
                // runs only once.
                object Obj_AS_GetRecords = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamsIn, ref OwnerData);
                Params = "";
                return Obj_AS_GetRecords;
                //-----------------------------------------
            }
            catch (System.TimeoutException Tex)
            {
                //-----------------------------------------
                InicializaServer();

                object Obj_AS_GetRecords = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamsIn, ref OwnerData);
                Params = "";
                return Obj_AS_GetRecords;
                //-----------------------------------------

            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] ObjArray;
            // DBNull is sent as {""}; anything else must already be an object[]. This cast runs
            // before the try, so a non-array Data fails with InvalidCastException instead of a
            // COMException.
            if (!(Data is DBNull))
            {
                ObjArray = ((object[])Data);
            }
            else
            {
                ObjArray = new object[1];
                ObjArray[0] = "";
            }

            try
            {
                return com.AS_DataRequest(ProviderName, ObjArray);
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                //----------------------------------------
                InicializaServer();
                // Only communication failures trigger a reconnect and resend here; a timeout is
                // reported to the caller with the stored inactivity text.
                return com.AS_DataRequest(ProviderName, ObjArray);
                //-----------------------------------------
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }
        #endregion


        public object AS_GetProviderNames()
        {
            try
            {
                // Same pattern as AS_DataRequest: one reconnect and resend on a communication
                // failure, and the inactivity text on a timeout.
                return com.AS_GetProviderNames();
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                //---------------------------------------------
                InicializaServer();
                return com.AS_GetProviderNames();
                //---------------------------------------------
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                // OwnerData is passed by reference, so the caller sees whatever the service wrote
                // to it, on the first call or on the resend.
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                //-----------------------
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
                //-----------------------
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                //----------------------------------
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
                //----------------------------------
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                // Unlike the other AS_ methods, a communication failure here is not retried; it
                // becomes a COMException carrying the exception's own message.
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }
        #endregion

        #region "Metodos establecer la conexion con el servidor kserver.exe"
        /// <summary> Conecta con el WCF </summary>
        /// <param name="p_data_in">arreglo conteniendo datos de conexion</param>
        /// <param name="p_data_out">arreglo de salida</param>
        /// <param name="p_txtError">Texto Error</param>
        /// <returns>1 = error. 0 = exitoso</returns>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Stored before the cast and the call, so even a failed login leaves this as the
                // array InicializaServer replays.
                g_data_in = p_data_in;
                Object[] ArrIn = (Object[])p_data_in;
                Object[] ArrOut;
                int Result = com.ProgramLogin(ArrIn, out ArrOut, out p_txtError);
                p_data_out = ArrOut;
                return Result;
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                // Communication failures and timeouts are returned as code 1, with the exception
                // message and a boxed 0 as output, rather than thrown; InicializaServer depends on
                // that code.
                p_data_out = 0;
                p_txtError = cex.Message;
                return 1;
            }
            catch (System.TimeoutException Tex)
            {
                p_data_out = 0;
                p_txtError = Tex.Message;
                return 1;
            }
            catch (Exception Ex)
            {
                // Other errors, such as an InvalidCastException when p_data_in is not an object[],
                // are thrown with the message only, without the type name.
                throw new COMException(Ex.Message);
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            Object[] ArrIn;
            // DBNull input is sent as {""}. The cast in the else branch runs before the try, so a
            // non-array input fails with InvalidCastException.
            if (pDataIN is DBNull)
            {
                ArrIn = new object[1];
                ArrIn[0] = "";
            }
            else
            {
                ArrIn = (Object[])pDataIN;
            }

            try
            {
                Object[] ArrOut;
                int Result = com.Generic(ArrIn, out ArrOut);
                pDataOUT = ArrOut;
                return Result;
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                // No reconnect here: communication failures and timeouts are both reported as the
                // type name followed by the inactivity text.
                throw new COMException(cex.GetType().FullName + Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + Ex.Message);
            }
        }
        #endregion

        public void Set_Appserver(string pStServidor, string pStServicio)
        {
            //Store variables in private variables.
            //This is done to invoke again in case of time out
            g_Servidor = pStServidor;
            g_Servicio = pStServicio;

            // Replaces com with the Channel built by ServiceWrapper from the server and service
            // names; every later call, including resends after InicializaServer, uses this
            // channel.
            com = new ServiceWrapper<IKEdCievaWCF>(pStServidor, pStServicio).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                // No failure is retried. Messages put two spaces between the type name and the
                // text, e.g. "System.TimeoutException", two spaces, then the inactivity text.
                return com.BuscarFechaServidor();
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + "  " + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Actualiza las salidas en el Servidor
        /// </summary>
        /// <param name="pStCodProg">Código del programa</param>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                // Like BuscarFechaServidor, no reconnection is tried; every failure becomes a
                // COMException.
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + "  " + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        /// <summary>
        /// Busca el path del programa de arreglo en el Servidor
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The cast is inside the try, so a non-array pArrPrograma surfaces as a
                // COMException naming System.InvalidCastException.
                Object[] lArrPrograma = (Object[])pArrPrograma;
                Object[] lArrDataOut;
                com.BuscarPathProgramaArreglo(lArrPrograma, pStParams, pStTipUsua, pStCodUsua, out lArrDataOut);
                // pDataOUT is assigned only on success; every catch branch throws, so no output
                // value is needed there.
                pDataOUT = lArrDataOut;

            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + "  " + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        /// <summary>
        /// Realiza la generacion del Registro Maestro de Tiempos en el Servidor
        /// </summary>
        /// <param name="pDataIN">0 = Path archivo RMT, 1 = Tabla - 1 registro 2 campos: HdCodUsuePortal , HdCodDispPortal</param>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                Object[] ArrIn = (Object[])pDataIN;
                // The service's result code is returned unchanged; a non-array input becomes a
                // COMException through the general catch.
                return com.GenerarRMT(ArrIn);
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + "  " + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }


        /// <summary>
        /// Actualiza los datos de empresa en el Servidor
        /// </summary>
        /// <param name="pDataIN">
        ///     0 = BdLocal
        ///     1 = BdCentral
        ///     2 = CodEmpresa
        ///     3 = CodEmpDatos
        ///     4 = CodEmpCBD
        ///     5 = CodSucursal
        ///     6 = AutenticacionKactus
        ///     7 = MotorKactus
        /// </param>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                Object[] ArrIn = (Object[])pDataIN;
                // The array is forwarded with no check on its length or on the content of its
                // positions.
                com.AsignaEmpresa(ArrIn);
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + "  " + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] ArrIn, ArrOut;
            int Result;
            try
            {
                // Communication failures and timeouts trigger one reconnect and resend. ArrIn is
                // cast again in each catch, because a value assigned inside the try is not
                // definitely assigned in a catch.
                ArrIn = (Object[])pDataIN;
                Result = com.EjecutarSQL(ArrIn, out ArrOut, out pStError);
                pDataOUT = ArrOut;
                return Result;
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                // If the re-login fails, InicializaServer throws a COMException and the query is
                // not sent again.
                InicializaServer();
                ArrIn = (Object[])pDataIN;

                // The resend has no handler of its own, so its exceptions reach the caller
                // unwrapped.
                Result = com.EjecutarSQL(ArrIn, out ArrOut, out pStError);
                pDataOUT = ArrOut;
                return Result;
            }
            catch (System.TimeoutException Tex)
            {
                InicializaServer();
                ArrIn = (Object[])pDataIN;

                Result = com.EjecutarSQL(ArrIn, out ArrOut, out pStError);
                pDataOUT = ArrOut;
                return Result;
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        public int BuscarMotivoCierre(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                Object[] lArrIn = (Object[])pDataIn;
                Object[] lArrOut;
                // No retry; every failure becomes a COMException holding the type name and either
                // the message or the inactivity text.
                int lResult = com.BuscarMotivoCierre(lArrIn, out lArrOut, out pStError);
                pDataOut = lArrOut;
                return lResult;
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                throw new COMException(cex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Tex)
            {
                throw new COMException(Tex.GetType().FullName + "  " + Message);
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            object[] ArrIn, ArrOut;
            int Result;
            try
            {
                ArrIn = (Object[])pDataIn;
                Result = com.Progreso(ArrIn, out ArrOut, out pStError);
                pDataOut = ArrOut;
                return Result;
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                // Same reconnect-and-resend pattern as EjecutarSQL, including the second cast of
                // the input.
                InicializaServer();
                ArrIn = (Object[])pDataIn;
                Result = com.Progreso(ArrIn, out ArrOut, out pStError);
                pDataOut = ArrOut;
                return Result;
            }
            catch (System.TimeoutException Tex)
            {
                InicializaServer();
                ArrIn = (Object[])pDataIn;
                Result = com.Progreso(ArrIn, out ArrOut, out pStError);
                pDataOut = ArrOut;
                return Result;
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                Object[] lArrIn = (Object[])pDataIn;
                Object[] lArrOut;
                int lResult = com.Procesar(lArrIn, out lArrOut, out pStError);
                pDataOut = lArrOut;
                return lResult;
            }
            catch (FaultException FEx)
            {
                throw new COMException(FEx.Message);
            }
            catch (CommunicationException cex)
            {
                // Like ProgramLogin, communication failures and timeouts return 1, with the
                // exception message and a boxed 0 in pDataOut, so callers must check the return
                // code; no reconnection is tried.
                pDataOut = 0;
                pStError = cex.Message;
                return 1;
            }
            catch (System.TimeoutException Tex)
            {
                pDataOut = 0;
                pStError = Tex.Message;
                return 1;
            }
            catch (Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }


        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            // Close or abort the service channel
            if (com != null)
            {
                // Calling Close on a faulted WCF channel throws, so a faulted channel is aborted
                // instead. The cast relies on the channel object implementing IClientChannel, as
                // WCF client channels do.
                if (((IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
            }

        }
    }
}
