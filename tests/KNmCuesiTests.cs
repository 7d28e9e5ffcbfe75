/*
 * Tests the KNmCuesi client end to end against the in-process server from this document. xUnit
 * builds a new instance for each test: its constructor opens a host on the next port from 18090,
 * and Dispose closes it. Open points a client at that host, Connect also logs in, and Run executes
 * SQL through EjecutarSQL and asserts that it succeeded. Restart closes and reopens the host on
 * the same address to drive the client's reconnect path. The server keeps one static in-memory
 * SQLite database across hosts, so tables outlive restarts and each test uses its own table names.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmCuesiBD;
using Xunit;

// Calls KNmCuesi only, through IKNmCuesi and Midas.IAppServer as a COM client would,
// against the stand-in app server started in-process on localhost.
public class KNmCuesiTests : IDisposable
{
    const string Path = "KNmCuesiWCF";
    /// <summary>
    /// Each instance takes the next port (18090, 18091, …), so every test listens on its own
    /// address.
    /// </summary>
    static int nextPort = 18090;

    readonly string address = "localhost:" + nextPort++;
    ServiceHost host;

    public KNmCuesiTests()
    {
        host = AppServer.AppServer.Open(address, Path);
    }

    public void Dispose()
    {
        host.Close();
    }

    KNmCuesi Open()
    {
        KNmCuesi client = new KNmCuesi();
        client.Set_Appserver(address, Path);
        return client;
    }

    KNmCuesi Connect(string user)
    {
        KNmCuesi client = Open();
        object output;
        string error;
        // With the server in this document, any non-empty user and password log in.
        Assert.Equal(0, client.ProgramLogin(new object[] { user, "clave" }, out output, out error));
        return client;
    }

    static object Run(IKNmCuesi client, params object[] data)
    {
        object output;
        string error;
        // On success, output is either the rows as object arrays or, for a statement that returns
        // no rows, a one-element array holding the affected count.
        Assert.Equal(0, client.EjecutarSQL(data, out output, out error));
        return output;
    }

    /// <summary>
    /// The new host reuses the address and the static database, but sessions are per instance, so
    /// the server no longer knows the logged-in user or company.
    /// </summary>
    void Restart()
    {
        host.Close();
        host = AppServer.AppServer.Open(address, Path);
    }

    [Fact]
    public void ProgramLoginReturnsTheUserOrTheServersRefusal()
    {
        IKNmCuesi client = Open();
        object output;
        string error;
        Assert.Equal(0, client.ProgramLogin(new object[] { "ana", "clave" }, out output, out error));
        // Login output is the user followed by the server's current time.
        Assert.Equal("ana", ((object[])output)[0]);
        Assert.IsType<DateTime>(((object[])output)[1]);

        Assert.Equal(1, client.ProgramLogin(new object[] { "", "clave" }, out output, out error));
        Assert.Equal("Usuario o clave invalidos", error);
    }

    [Fact]
    public void GetRecordsReadsWhatApplyUpdatesWrites()
    {
        KNmCuesi client = Connect("ana");
        Midas.IAppServer server = client;
        Run(client, "CREATE TABLE CIUDADES_A (CODIGO, NOMBRE)");
        object owner = null;
        int errors;
        object delta = new object[] { new object[] { 1, "Bogota" }, new object[] { 2, "Cali" } };
        // The server returns null when no row fails, and the caller receives it as DBNull.Value.
        Assert.Equal(DBNull.Value, server.AS_ApplyUpdates("CIUDADES_A", delta, 0, out errors, ref owner));
        Assert.Equal(0, errors);

        object parameters = DBNull.Value;
        int count;
        object[] rows = (object[])server.AS_GetRecords("CIUDADES_A", -1, out count, 0, null, ref parameters, ref owner);
        Assert.Equal(2, count);
        // SQLite hands integers back as Int64, hence 2L.
        Assert.Equal(new object[] { 2L, "Cali" }, rows[1]);
        // The ref argument comes back as an empty string, not the DBNull that was passed in.
        Assert.Equal("", parameters);

        // A single scalar is bound as the only ? value in CommandText.
        parameters = 2;
        rows = (object[])server.AS_GetRecords("CIUDADES_A", -1, out count, 0, "SELECT NOMBRE FROM CIUDADES_A WHERE CODIGO = ?", ref parameters, ref owner);
        Assert.Equal(new object[] { "Cali" }, rows[0]);

        // One value for a two-column table fails; the error is counted and its SQLite text
        // returned rather than thrown.
        delta = new object[] { new object[] { 3 } };
        object[] messages = (object[])server.AS_ApplyUpdates("CIUDADES_A", delta, 0, out errors, ref owner);
        Assert.Equal(1, errors);
        Assert.Contains("2 columns", (string)messages[0]);
    }

    [Fact]
    public void ProviderCallsAnswerFromTheProvidersTable()
    {
        KNmCuesi client = Connect("ana");
        Midas.IAppServer server = client;
        Run(client, "CREATE TABLE CIUDADES_B (CODIGO, NOMBRE)");
        object owner = null;
        object parameters = new object[] { 1, "Bogota" };
        server.AS_Execute("CIUDADES_B", "INSERT INTO CIUDADES_B VALUES (?, ?)", ref parameters, ref owner);

        Assert.Contains("CIUDADES_B", ((string)server.AS_GetProviderNames()).Split(','));
        Assert.Equal(new object[] { "CODIGO", "NOMBRE" }, server.AS_GetParams("CIUDADES_B", ref owner));
        // The row is looked up by the table's first column, so 1 finds (1, "Bogota") and 9 gives
        // null.
        Assert.Equal(new object[] { 1L, "Bogota" }, server.AS_RowRequest("CIUDADES_B", 1, 0, ref owner));
        Assert.Null(server.AS_RowRequest("CIUDADES_B", 9, 0, ref owner));
        // The provider name comes back followed by the data items.
        Assert.Equal(new object[] { "CIUDADES_B", "x", 1 }, server.AS_DataRequest("CIUDADES_B", new object[] { "x", 1 }));
    }

    [Fact]
    public void ServerCallsKeepTheSessionsUserAndCompany()
    {
        KNmCuesi client = Connect("luis");
        client.AsignaEmpresa(new object[] { "07" });
        object output;
        Assert.Equal(0, client.Generic(new object[] { "a" }, out output));
        // Generic puts the session's user and company in front of its input.
        Assert.Equal(new object[] { "luis", "07", "a" }, output);

        Assert.InRange(client.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

        client.ActualizarSalidas("NMCUESI");
        Assert.Equal(new object[] { new object[] { 1L } }, Run(client, "SELECT COUNT(*) FROM SALIDAS WHERE USUARIO = ? AND PROGRAMA = ?", "luis", "NMCUESI"));
        // GenerarRMT writes one RMT row per item and returns the item count.
        Assert.Equal(2, client.GenerarRMT(new object[] { "r1", "r2" }));
        Assert.Equal(new object[] { new object[] { "luis", "r2" } }, Run(client, "SELECT * FROM RMT WHERE DATO = ?", "r2"));
        // A DELETE that matches nothing gives [0], the affected count.
        Assert.Equal(new object[] { 0 }, Run(client, "DELETE FROM RMT WHERE DATO = ?", "none"));

        client.BuscarPathProgramaArreglo(new object[] { "NMCUESI" }, "", "A", "luis", out output);
        Assert.EndsWith("NMCUESI.exe", (string)((object[])output)[0]);
    }

    [Fact]
    public void ServerErrorsReachTheCallerWithTheirText()
    {
        KNmCuesi client = Connect("ana");
        object parameters = DBNull.Value, owner = null;
        int count;
        // An error on an AS_* call reaches the caller as a COMException carrying the server's
        // message, whereas EjecutarSQL below reports it through a return of 1 and error.
        COMException ex = Assert.Throws<COMException>(() => ((Midas.IAppServer)client).AS_GetRecords("NO_EXISTE", -1, out count, 0, null, ref parameters, ref owner));
        Assert.Contains("no such table: NO_EXISTE", ex.Message);

        object output;
        string error;
        Assert.Equal(1, client.EjecutarSQL(new object[] { "SELECT * FROM NO_EXISTE" }, out output, out error));
        Assert.Contains("no such table: NO_EXISTE", error);
    }

    [Fact]
    public void DBNullArgumentsAreSentAsAnEmptyString()
    {
        KNmCuesi client = Connect("ana");
        // DBNull passed as Data arrives at the server as an empty string.
        Assert.Equal(new object[] { "P", "" }, ((Midas.IAppServer)client).AS_DataRequest("P", DBNull.Value));
        object output;
        client.Generic(DBNull.Value, out output);
        Assert.Equal("", ((object[])output)[2]);
    }

    [Fact]
    public void AfterTheServerRestartsACallLogsInAgainAndIsRetried()
    {
        KNmCuesi client = Connect("eva");
        Run(client, "CREATE TABLE CIUDADES_C (CODIGO)");
        Restart();
        object parameters = DBNull.Value, owner = null;
        int count;
        ((Midas.IAppServer)client).AS_GetRecords("CIUDADES_C", -1, out count, 0, null, ref parameters, ref owner);
        // The call after the restart still succeeds, because the client logs in again and retries;
        // the table survives because the database is shared across hosts.
        Assert.Equal(0, count);
        object output;
        client.Generic(new object[0], out output);
        // The new server session knows "eva", showing that the login was replayed.
        Assert.Equal("eva", ((object[])output)[0]);

        // A write that timed out is not sent again, as the server may have applied it.
        Restart();
        object delta = new object[] { new object[] { 1 } };
        Assert.Throws<COMException>(() => ((Midas.IAppServer)client).AS_ApplyUpdates("CIUDADES_C", delta, 0, out count, ref owner));
        Restart();
        string error;
        Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "INSERT INTO CIUDADES_C VALUES (2)" }, out output, out error));
        // Neither failed write reached the table.
        Assert.Equal(new object[] { new object[] { 0L } }, Run(client, "SELECT COUNT(*) FROM CIUDADES_C"));
    }

    [Fact]
    public void ARefusedLoginDuringReconnectThrowsTheServersText()
    {
        IKNmCuesi client = Open();
        object output;
        string error;
        // The client keeps this login data even though the server refused it; after the restart,
        // the reconnect replays it and the refusal text becomes the COMException's message.
        client.ProgramLogin(new object[] { "", "" }, out output, out error);
        Restart();
        COMException ex = Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "SELECT 1" }, out output, out error));
        Assert.Equal("Usuario o clave invalidos", ex.Message);
    }

    [Fact]
    public void DisposeClosesTheChannel()
    {
        KNmCuesi client = Connect("ana");
        client.Dispose();
        // After Dispose, a call throws a COMException instead of reconnecting.
        Assert.Throws<COMException>(() => client.BuscarFechaServidor());
    }
}
