/*
 * Drives KEdCieva over WCF against the KServer stub, which the static constructor hosts once on
 * port 8745 with a one-second idle limit. Crear builds a client that has not logged in, and
 * Conectar logs it in, leaving the login outputs in g_DataOut and g_StError for tests to reuse.
 * The stub keeps one instance per session, so each client has its own login flag, idle clock and
 * provider store. The stub prints every call it receives, and that console text is collected in
 * Salida for tests to search.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using KEdCievaBD;
using Xunit;

// Cada prueba va por KEdCieva como lo usa el cliente Kactus, contra el KServer de stubs/ abierto aqui
public class KEdCievaTests
{
    static readonly StringWriter Salida = new StringWriter();
    object g_DataOut;
    string g_StError;

    static KEdCievaTests()
    {
        // Synchronized because the stub writes from WCF threads; Salida is never cleared, so
        // Contains checks also see text from all earlier tests.
        Console.SetOut(TextWriter.Synchronized(Salida));
        // The one-second idle limit is what the 1.5 s sleep in SesionPerdida_SeReconectaOAvisa
        // exceeds.
        KServer.KEdCievaWCF.Abrir(8745, 1);
    }

    KEdCieva Crear()
    {
        KEdCieva lKEdCieva = new KEdCieva();
        lKEdCieva.Set_Appserver("localhost:8745", "KEdCievaWCF");
        return lKEdCieva;
    }

    KEdCieva Conectar()
    {
        KEdCieva lKEdCieva = Crear();
        Assert.Equal(0, lKEdCieva.ProgramLogin(new object[] { "ana", "clave" }, out g_DataOut, out g_StError));
        return lKEdCieva;
    }

    [Fact]
    public void ProgramLogin_AceptaYRechaza()
    {
        Conectar();
        Assert.Equal(new object[] { "ana" }, (object[])g_DataOut);
        Assert.Equal(1, Crear().ProgramLogin(new object[] { "ana", "" }, out g_DataOut, out g_StError));
        Assert.Equal("Usuario o clave vacios", g_StError);
    }

    [Fact]
    public void IAppServer_LlevaYTraeLosValores()
    {
        Midas.IAppServer lAppServer = Conectar();
        byte[] lDelta = Encoding.UTF8.GetBytes("delta");
        int lErrores, lRegistros;
        object lOwnerData = 7, lParams = new object[] { "p1" };
        // The stub returns null, which the client hands back as DBNull.Value.
        Assert.Equal(DBNull.Value, lAppServer.AS_ApplyUpdates("dspPruebas", lDelta, -1, out lErrores, ref lOwnerData));
        // The stub stored the delta under dspPruebas in this session, so the same bytes return
        // with RecsOut 1 and OwnerData keeps 7.
        Assert.Equal(lDelta, lAppServer.AS_GetRecords("dspPruebas", -1, out lRegistros, 0, "SELECT", ref lParams, ref lOwnerData));
        Assert.Equal(1, lRegistros);
        Assert.Equal(7, lOwnerData);
        Assert.Equal("dspPruebas", lAppServer.AS_GetProviderNames());
        Assert.Equal("dspPruebas", lAppServer.AS_GetParams("dspPruebas", ref lOwnerData));
        Assert.Equal("fila", lAppServer.AS_RowRequest("dspPruebas", "fila", 1, ref lOwnerData));
        Assert.Equal("dato", lAppServer.AS_DataRequest("dspPruebas", new object[] { "dato" }));
        lAppServer.AS_Execute("dspPruebas", "DELETE", ref lParams, ref lOwnerData);
        Assert.Equal("DELETE", lParams);
        // The stub joins Params with |, so the array {p1} is logged as p1.
        Assert.Contains("AS_GetRecords(dspPruebas, -1, 0, SELECT, p1, 7)", Salida.ToString());
    }

    [Fact]
    public void ValoresNulos_SeEnvianComoVacios()
    {
        KEdCieva lKEdCieva = Conectar();
        int lRegistros;
        object lOwnerData = 8, lParams = DBNull.Value;
        Assert.Null(lKEdCieva.AS_GetRecords("dspNulos", -1, out lRegistros, 0, null, ref lParams, ref lOwnerData));
        // The stub prints null arguments as the word null, so these empty slots show that the null
        // CommandText and the DBNull Params arrived as empty values.
        Assert.Contains("AS_GetRecords(dspNulos, -1, 0, , , 8)", Salida.ToString());
        // The stub returns Data[0], so an empty string back means DBNull.Value was sent as an
        // array with an empty first element.
        Assert.Equal("", lKEdCieva.AS_DataRequest("dspNulos", DBNull.Value));
        Assert.Equal(0, lKEdCieva.Generic(DBNull.Value, out g_DataOut));
        Assert.Equal(new object[] { "" }, (object[])g_DataOut);
    }

    [Fact]
    public void Procedimientos_DevuelvenLoDelServidor()
    {
        KEdCieva lKEdCieva = Conectar();
        object[] lArrIn = { "SELECT 1", 2 };
        Assert.Equal(0, lKEdCieva.Generic(lArrIn, out g_DataOut));
        Assert.Equal(lArrIn, (object[])g_DataOut);
        foreach (Func<int> lLlamada in new Func<int>[] {
            () => lKEdCieva.EjecutarSQL(lArrIn, out g_DataOut, out g_StError),
            () => lKEdCieva.BuscarMotivoCierre(lArrIn, out g_DataOut, out g_StError),
            () => lKEdCieva.Progreso(lArrIn, out g_DataOut, out g_StError),
            () => lKEdCieva.Procesar(lArrIn, out g_DataOut, out g_StError) })
        {
            g_DataOut = null;
            Assert.Equal(0, lLlamada());
            Assert.Equal(lArrIn, (object[])g_DataOut);
            Assert.Equal("", g_StError);
        }
    }

    [Fact]
    public void Mantenimiento_LlegaAlServidor()
    {
        KEdCieva lKEdCieva = Conectar();
        // The bounds are evaluated after the call, so the server time, taken on the same machine,
        // cannot exceed the upper one.
        Assert.InRange(lKEdCieva.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now);
        lKEdCieva.ActualizarSalidas("NMNOMINA");
        lKEdCieva.AsignaEmpresa(new object[] { "BdLocal", "BdCentral", 1 });
        Assert.Contains("ActualizarSalidas(NMNOMINA)", Salida.ToString());
        Assert.Contains("AsignaEmpresa(BdLocal, BdCentral, 1)", Salida.ToString());
        lKEdCieva.BuscarPathProgramaArreglo(new object[] { "arreglo.exe" }, "-p", "A", "ana", out g_DataOut);
        Assert.Equal(Path.Combine("A", "ana", "arreglo.exe") + " -p", ((object[])g_DataOut)[0]);
        string lStRmt = Path.GetTempFileName();
        // The stub writes the second element's bytes to the path in the first, so reading the file
        // back checks that the bytes crossed intact.
        Assert.Equal(0, lKEdCieva.GenerarRMT(new object[] { lStRmt, new byte[] { 1, 2 } }));
        Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(lStRmt));
    }

    [Fact]
    public void FallaDelServidor_LlegaComoCOMException()
    {
        KEdCieva lKEdCieva = Crear();
        object[] lArrIn = { "x" };
        object lOwnerData = 0, lParams = "x";
        int lNumero;
        Action[] lLlamadas = {
            () => lKEdCieva.AS_ApplyUpdates("p", "d", 0, out lNumero, ref lOwnerData),
            () => lKEdCieva.AS_GetRecords("p", 0, out lNumero, 0, "", ref lParams, ref lOwnerData),
            () => lKEdCieva.AS_DataRequest("p", lArrIn),
            () => lKEdCieva.AS_GetProviderNames(),
            () => lKEdCieva.AS_GetParams("p", ref lOwnerData),
            () => lKEdCieva.AS_RowRequest("p", "f", 0, ref lOwnerData),
            () => lKEdCieva.AS_Execute("p", "c", ref lParams, ref lOwnerData),
            () => lKEdCieva.Generic(lArrIn, out g_DataOut),
            () => lKEdCieva.BuscarFechaServidor(),
            () => lKEdCieva.ActualizarSalidas("p"),
            () => lKEdCieva.BuscarPathProgramaArreglo(lArrIn, "", "", "", out g_DataOut),
            () => lKEdCieva.GenerarRMT(lArrIn),
            () => lKEdCieva.AsignaEmpresa(lArrIn),
            () => lKEdCieva.EjecutarSQL(lArrIn, out g_DataOut, out g_StError),
            () => lKEdCieva.BuscarMotivoCierre(lArrIn, out g_DataOut, out g_StError),
            () => lKEdCieva.Progreso(lArrIn, out g_DataOut, out g_StError),
            () => lKEdCieva.Procesar(lArrIn, out g_DataOut, out g_StError) };
        foreach (Action lLlamada in lLlamadas)
        {
            // The client never logged in, so the stub faults every call and its text arrives
            // unchanged as the COMException message.
            Assert.Equal("La sesion no ha iniciado: ejecute ProgramLogin", Assert.Throws<COMException>(lLlamada).Message);
        }
        // The stub reads pDataIN[1], which this one-element array lacks, and it includes exception
        // details in faults, so the runtime's index message reaches the client.
        Assert.Contains("Index was outside", Assert.Throws<COMException>(() => lKEdCieva.ProgramLogin(lArrIn, out g_DataOut, out g_StError)).Message);
    }

    [Fact]
    public void SesionPerdida_SeReconectaOAvisa()
    {
        KEdCieva lSql = Conectar(), lGeneric = Conectar(), lLogin = Conectar(), lProcesar = Conectar();
        object[] lArrIn = { "SELECT 1" };
        Thread.Sleep(1500);
        // After the 1.5 s sleep the stub aborts each session's channel on its next call:
        // EjecutarSQL still returns the echo, Generic throws, and ProgramLogin and Procesar return
        // 1 with an error text.
        Assert.Equal(0, lSql.EjecutarSQL(lArrIn, out g_DataOut, out g_StError));
        Assert.Equal(lArrIn, (object[])g_DataOut);
        Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", Assert.Throws<COMException>(() => lGeneric.Generic(lArrIn, out g_DataOut)).Message);
        Assert.Equal(1, lLogin.ProgramLogin(new object[] { "ana", "clave" }, out g_DataOut, out g_StError));
        Assert.NotEmpty(g_StError);
        Assert.Equal(1, lProcesar.Procesar(lArrIn, out g_DataOut, out g_StError));
        Assert.NotEmpty(g_StError);
    }

    [Fact]
    public void Dispose_CierraElCanal()
    {
        KEdCieva lKEdCieva = Conectar();
        lKEdCieva.Dispose();
        Assert.Throws<COMException>(() => lKEdCieva.Generic(new object[] { "x" }, out g_DataOut));
    }
}
