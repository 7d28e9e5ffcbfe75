// Plays the desktop client: calls KNmCuesi through IKNmCuesi and Midas.IAppServer, as COM would.
// Arguments: address (host:port), service path, user, password.
using System;
using System.Linq;

class Example
{
    /// <summary>
    /// Renders a value for the console: object arrays become bracketed, comma-separated lists with
    /// nested arrays handled recursively, DBNull shows as the word DBNull, and anything else goes
    /// through Convert.ToString. For example, new object[] { new object[] { 1, "Cali" } } prints
    /// [[1, Cali]].
    /// </summary>
    static string Show(object value)
    {
        object[] items = value as object[];
        if (items != null)
            return "[" + string.Join(", ", items.Select(Show)) + "]";
        return value is DBNull ? "DBNull" : Convert.ToString(value);
    }

    static void Main(string[] args)
    {
        KNmCuesiBD.KNmCuesi client = new KNmCuesiBD.KNmCuesi();
        KNmCuesiBD.IKNmCuesi cuesi = client;
        // Both references are the one client object, so calls through either go to the address set
        // next.
        Midas.IAppServer server = client;
        cuesi.Set_Appserver(args[0], args[1]);

        object login;
        string error;
        // A return of 1 means the server refused the login, and error holds its text.
        if (cuesi.ProgramLogin(new object[] { args[2], args[3] }, out login, out error) == 1)
        {
            Console.WriteLine("Login refused: " + error);
            client.Dispose();
            return;
        }
        Console.WriteLine("Login: " + Show(login));
        cuesi.AsignaEmpresa(new object[] { "01" });

        object output;
        cuesi.EjecutarSQL(new object[] { "CREATE TABLE CIUDADES (CODIGO, NOMBRE)" }, out output, out error);
        // EjecutarSQL takes the SQL first and then the values for its ? placeholders, in order.
        cuesi.EjecutarSQL(new object[] { "INSERT INTO CIUDADES VALUES (?, ?), (?, ?)", 1, "Bogota", 2, "Cali" }, out output, out error);
        Console.WriteLine("Rows inserted: " + Show(output));

        // DBNull.Value is passed for no parameters; the client sends a DBNull argument as an empty
        // string.
        object parameters = DBNull.Value, owner = null;
        int count;
        // A Count of -1 asks for every row, and a null CommandText reads the named table whole.
        Console.WriteLine("AS_GetRecords: " + Show(server.AS_GetRecords("CIUDADES", -1, out count, 0, null, ref parameters, ref owner)));
        // Delta is an array of rows, each an object array of column values in table order; this
        // one adds (3, "Medellin").
        object delta = new object[] { new object[] { 3, "Medellin" } };
        Console.WriteLine("AS_ApplyUpdates: " + Show(server.AS_ApplyUpdates("CIUDADES", delta, 0, out count, ref owner)) + ", errors: " + count);
        Console.WriteLine("AS_GetRecords: " + Show(server.AS_GetRecords("CIUDADES", -1, out count, 0, null, ref parameters, ref owner)));
        Console.WriteLine("BuscarFechaServidor: " + cuesi.BuscarFechaServidor());
        client.Dispose();
    }
}
