// Hace la parte del programa cliente de Kactus que crea KEdCievaBD.KEdCieva por COM
using System;
using System.Text;
using KEdCievaBD;

class Program
{
    static int Main(string[] args)
    {
        KEdCieva lKEdCieva = new KEdCieva();
        // args must hold, in order, the server as host:port, the service name, the user and the
        // password; a shorter array throws IndexOutOfRangeException.
        lKEdCieva.Set_Appserver(args[0], args[1]);
        object lDataOut;
        string lStError;
        int lResult = lKEdCieva.ProgramLogin(new object[] { args[2], args[3] }, out lDataOut, out lStError);
        Console.WriteLine("ProgramLogin: " + lResult + " " + (lResult == 0 ? string.Join(", ", (object[])lDataOut) : lStError));
        // Every other call is refused until login succeeds, so a failed login ends here with exit
        // code 1.
        if (lResult != 0)
        {
            return 1;
        }

        Console.WriteLine("BuscarFechaServidor: " + lKEdCieva.BuscarFechaServidor());
        lResult = lKEdCieva.EjecutarSQL(new object[] { "SELECT COD_EMPR FROM GN_EMPRE" }, out lDataOut, out lStError);
        Console.WriteLine("EjecutarSQL: " + lResult + " " + string.Join(", ", (object[])lDataOut));

        Midas.IAppServer lAppServer = lKEdCieva;
        int lErrores, lRegistros;
        object lOwnerData = 0, lParams = DBNull.Value;
        // The delta bytes are sent under provider dspEmpresas; the AS_GetRecords below asks for
        // that provider on the same session, and the UTF-8 decode expects them back as a byte
        // array.
        lAppServer.AS_ApplyUpdates("dspEmpresas", Encoding.UTF8.GetBytes("GN_EMPRE: 1 registro"), -1, out lErrores, ref lOwnerData);
        Console.WriteLine("AS_ApplyUpdates: errores " + lErrores);
        object lDatos = lAppServer.AS_GetRecords("dspEmpresas", -1, out lRegistros, 0, null, ref lParams, ref lOwnerData);
        Console.WriteLine("AS_GetRecords: " + lRegistros + " " + Encoding.UTF8.GetString((byte[])lDatos));
        lKEdCieva.Dispose();
        return 0;
    }
}
