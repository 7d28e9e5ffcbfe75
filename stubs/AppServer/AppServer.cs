// Plain stand-in for the app server, which can't be had: it hosts IAppServerWcf over net.tcp
// and answers every operation from one in-memory SQLite database. Not the real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using KNmCuesiBD.ServiceReference;
using Mono.Data.Sqlite;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServer : IAppServerWcf
    {
        static SqliteConnection db;

        string user;
        string company;

        static void Main(string[] args)
        {
            Open(args[0], args[1]);
            Console.WriteLine("App server stand-in on net.tcp://{0}/{1}", args[0], args[1]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public static ServiceHost Open(string address, string path)
        {
            if (db == null)
            {
                db = new SqliteConnection("Data Source=:memory:");
                db.Open();
                Query("CREATE TABLE SALIDAS (USUARIO, PROGRAMA, FECHA)", null, -1);
                Query("CREATE TABLE RMT (USUARIO, DATO)", null, -1);
            }
            ServiceHost host = new ServiceHost(typeof(AppServer));
            KactusDiscovery.KnownTypesSerializerBehavior.Apply(host.AddServiceEndpoint(typeof(IAppServerWcf),
                new NetTcpBinding(SecurityMode.None), "net.tcp://" + address + "/" + path));
            host.Open();
            return host;
        }

        // Runs sql with the values bound in order; at most max rows (all when max < 0).
        static List<object[]> Query(string sql, IEnumerable<object> values, int max)
        {
            int affected;
            return Query(sql, values, max, out affected);
        }

        static List<object[]> Query(string sql, IEnumerable<object> values, int max, out int affected)
        {
            lock (db)
                using (SqliteCommand command = new SqliteCommand(sql, db))
                {
                    foreach (object value in values ?? new object[0])
                        command.Parameters.Add(new SqliteParameter { Value = value });
                    List<object[]> rows = new List<object[]>();
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while ((max < 0 || rows.Count < max) && reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row.Select(v => v is DBNull ? null : v).ToArray());
                        }
                        affected = reader.RecordsAffected;
                    }
                    return rows;
                }
        }

        // Runs an AS_* call's database work, turning a database error into a fault.
        static T Provider<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (SqliteException ex)
            {
                throw new FaultException(ex.Message);
            }
        }

        static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        static List<string> Columns(string provider)
        {
            return Query("PRAGMA table_info(" + Quote(provider) + ")", null, -1).Select(c => (string)c[1]).ToList();
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            List<object> errors = new List<object>();
            foreach (object[] row in (object[])Delta)
            {
                try
                {
                    Query("INSERT INTO " + Quote(ProviderName) + " VALUES (" + string.Join(",", row.Select(v => "?")) + ")", row, -1);
                }
                catch (SqliteException ex)
                {
                    errors.Add(ex.Message);
                }
            }
            ErrorCount = errors.Count;
            return errors.Count == 0 ? null : errors.ToArray();
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            object[] values = Params;
            List<object[]> rows = Provider(() => Query(string.IsNullOrEmpty(CommandText) ? "SELECT * FROM " + Quote(ProviderName) : CommandText, values, Count));
            RecsOut = rows.Count;
            return rows.ToArray<object>();
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            return new object[] { ProviderName }.Concat(Data).ToArray();
        }

        public object AS_GetProviderNames()
        {
            return string.Join(",", Query("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name", null, -1).Select(r => r[0]));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            return Provider(() => Columns(ProviderName).ToArray<object>());
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            return Provider(() => Query("SELECT * FROM " + Quote(ProviderName) + " WHERE " + Quote(Columns(ProviderName)[0]) + " = ?", new[] { Row }, 1).FirstOrDefault());
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            object[] values = Params as object[] ?? (Params == null ? null : new[] { Params });
            Provider(() => Query(CommandText, values, -1));
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            if (string.IsNullOrEmpty(Convert.ToString(pDataIN[0])) || string.IsNullOrEmpty(Convert.ToString(pDataIN[1])))
            {
                pDataOUT = null;
                pStError = "Usuario o clave invalidos";
                return 1;
            }
            user = Convert.ToString(pDataIN[0]);
            pDataOUT = new object[] { user, DateTime.Now };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = new object[] { user, company }.Concat(pDataIN).ToArray();
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Query("INSERT INTO SALIDAS VALUES (?, ?, ?)", new object[] { user, pStCodProg, DateTime.Now }, -1);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = pArrPrograma.Select(p => (object)Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            foreach (object item in pDataIN)
                Query("INSERT INTO RMT VALUES (?, ?)", new[] { user, item }, -1);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            company = Convert.ToString(pDataIN[0]);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            try
            {
                int affected;
                List<object[]> rows = Query((string)pDataIN[0], pDataIN.Skip(1), -1, out affected);
                pDataOUT = rows.Count > 0 ? rows.ToArray<object>() : new object[] { affected };
                pStError = "";
                return 0;
            }
            catch (SqliteException ex)
            {
                pDataOUT = null;
                pStError = ex.Message;
                return 1;
            }
        }
    }
}
