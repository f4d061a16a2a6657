/*
 * Writes imported measurement, collision and maintenance records to a PostgreSQL database through
 * one Npgsql connection opened in the constructor. The constructor validates
 * DatabaseConnectionData, throwing a single ArgumentException that lists every problem, and then
 * opens the connection or throws ApplicationException. Each write method runs a count query first
 * and inserts only when it returns zero, then adds to the matching ImportCounter entry. The
 * collision and temperature writers also take a caller-owned list of timestamps that they skip and
 * extend, so repeated calls do not query the same entries again. A csUnit fixture checks the
 * validation message and a successful construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Npgsql;
using System.Data;
using FileData;
using csUnit;
using System.Windows.Forms;
using GeneralApp;
using System.Globalization;

namespace DataBaseApp
{
    public class PostgresConnection
    {
        private NpgsqlConnection conn;
        /// <summary>
        /// The keys temperature, collisions and maintenance are added in the constructor; the write
        /// methods increment them through the indexer, which throws for any key that was not added.
        /// </summary>
        public Dictionary<string, int> ImportCounter;

        private string connstring;
        public string Connstring
        {
            get { return connstring; }
        }

        /// <summary>
        /// SetCondata replaces this with the validated argument before initializeConnection reads
        /// it.
        /// </summary>
        private DatabaseConnectionData condata = new DatabaseConnectionData();

        public PostgresConnection(DatabaseConnectionData Condata)
        {
            ImportCounter = new Dictionary<string, int>();
            ImportCounter.Add("temperature", 0);
            ImportCounter.Add("collisions", 0);
            ImportCounter.Add("maintenance", 0);
            // SetCondata either returns true or throws, so a constructed instance always holds a
            // connection that opened; when validation or opening fails, the constructor throws and
            // no instance is returned.
            if (SetCondata(Condata))
            {
                this.initializeConnection();
            }
        }



        /// <summary>
        /// Builds a key=value connection string from condata and opens it at once; a failed Open is
        /// rethrown as ApplicationException with the original as the inner exception, so callers
        /// catch one type.
        /// </summary>
        private void initializeConnection()
        {
            this.connstring = string.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};",
                   condata.host, condata.port, condata.user, condata.password, condata.database);

            conn = new NpgsqlConnection(connstring);

            try
            
            {
              conn.Open();
            }
            catch (Exception e)
            {
                String message = string.Format("Problem bei Postgres connection: {0}", e.Message);
                throw new ApplicationException(message, e);
            }
 
        }

        /// <summary>
        /// Closes the connection opened in the constructor; no method here opens it again.
        /// </summary>
        public void Close()
        {
            conn.Close();
        }

        /// <summary>
        /// Reads every row of clientdata and shows them in a message box, one line per row with
        /// each cell followed by a spaced dash; DBNull cells render as empty text, and Tables[0]
        /// assumes the query returned a result set.
        /// </summary>
        public void get_clientdata()
        {
            DataSet ds = new DataSet();
            DataTable dt;

            string sql = "SELECT * FROM clientdata;";

            // Create the command object.
            NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, conn);

            // Fill the dataset.
            ds.Reset();
            da.Fill(ds);
            dt = ds.Tables[0];
            StringBuilder sb =  new StringBuilder();
            foreach (DataRow row in dt.Rows)
            {
                var cells = row.ItemArray;
               foreach (Object cell in cells)
            {
                sb.Append(cell.ToString());
 sb.Append(" - ");
            }
                sb.AppendLine();
            }
            MessageBox.Show(sb.ToString());
        }

        /// <summary>
        /// Checks all five fields before deciding, so one exception lists every problem; null and
        /// empty strings get the same message, and the port must be positive. On success it stores
        /// the struct and returns true, so it never returns false.
        /// </summary>
        private bool SetCondata(DatabaseConnectionData Condata)
        {
            bool data_problem = false;
            StringBuilder sb = new StringBuilder();

            if (Condata.host == null)
            {
                sb.Append("Missing port data,");
                data_problem = true;
            }
            else if (Condata.host.Length == 0)
            {
                sb.Append("Missing port data,");
                data_problem = true;
            }


            if (Condata.port <= 0)
            {
                sb.Append(string.Format("wrong port data :{0},", Condata.port));
                data_problem = true;
            }

            if (Condata.database == null)
            {
                sb.Append("Missing database data,");
                data_problem = true;
            }
            else if (Condata.database.Length == 0)
            {
                sb.Append("Missing database data,");
                data_problem = true;
            }


            if (Condata.user == null)
            {
                // Unlike the earlier messages, the user and password texts carry no trailing
                // comma, so they run together in the final message.
                sb.Append("Missing user data");
                data_problem = true;
            }
            else if (Condata.user.Length == 0)
            {
                sb.Append("Missing user data");
                data_problem = true;
            }

            if (Condata.password == null)
            {
                sb.Append("Missing password data");
                data_problem = true;
            }
            else if (Condata.password.Length == 0)
            {
                sb.Append("Missing password data");
                data_problem = true;
            }


            if (data_problem)
            {
                // The prefix is inserted at the front after all checks; a port of zero as the only
                // problem gives Error in DatabaseConnection wrong port data :0, as the message.
                sb.Insert(0, "Error in DatabaseConnection ");
                throw new ArgumentException(sb.ToString());
            }

            this.condata = Condata;

            return true;

        }

        /// <summary>
        /// For each Collision in collist whose start is not yet in alreadyimported, runs that
        /// collision's own existence query and inserts only when the first cell of the result is 0.
        /// The start time is added to alreadyimported whether or not a row was inserted, so later
        /// entries and later calls with the same list skip it. Every element must be a Collision,
        /// because foreach casts each one.
        /// </summary>
        public void writeCollisions(System.Collections.ArrayList collist, System.Collections.Generic.List<DateTime> alreadyimported)
        {

            FileLogger Log = new FileLogger(LogType.LOGGING, Tools.datapath());

            Log.append("writeCollisions started", LogType.LOGGING);
            foreach (Collision c in collist)
            {

                // Eintrag ist noch nicht vorhanden: --> importieren
                if (!alreadyimported.Contains(c.start))
                {
                    DataSet ds = new DataSet();
                    DataTable dt;
                    string sql = c.pgSQLExists();

                    NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, conn);
                    da.Fill(ds);


                    if (ds.Tables.Count > 0)
                    {
                        dt = ds.Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            DataRow row = dt.Rows[0];
                            if (row.ItemArray != null)
                            {
                                // The first cell is parsed as an integer count; a result that is
                                // not an integer throws FormatException and ends the loop.
                                int numRows = int.Parse(row.ItemArray[0].ToString());
                                if (numRows == 0)
                                {

                                    string sqlinsert = c.pgSQLInsert();
                                    NpgsqlCommand insertComand = new NpgsqlCommand(sqlinsert, conn);
                                    Log.append(string.Format("sql = [{0}]", insertComand.CommandText), LogType.LOGGING);
                                    insertComand.ExecuteScalar();
                                    ImportCounter["collisions"]++;
                                }
                            }
                        }
                    }
                    alreadyimported.Add(c.start);
                }
            }
            Log.append("writeCollisions end", LogType.LOGGING);
        }

        /// <summary>
        /// Writes one maintenance record from cmm. The existence query decides whether pgSQLInsert
        /// gets false (no row found) or true (a row exists), and both branches execute the
        /// statement and count it under maintenance. The SQL is logged only after it has run, so a
        /// failing statement throws before it reaches the log.
        /// </summary>
        public void WriteMaintenancedata(FileData.CMM cmm)
        {
            FileLogger Log = new FileLogger(LogType.LOGGING, Tools.datapath());

            Log.append("WriteMaintenancedata started", LogType.LOGGING);
            DataSet ds = new DataSet();
            DataTable dt;
            string sql = cmm.pgSQLExists();

            NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, conn);
            da.Fill(ds);
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    if (row.ItemArray != null)
                    {
                        int numRows = int.Parse(row.ItemArray[0].ToString());
                        string sqlinsert;
                        NpgsqlCommand insertComand;
                        if (numRows == 0)
                        {
                            sqlinsert = cmm.pgSQLInsert(false);
                            insertComand = new NpgsqlCommand(sqlinsert, conn);
                            insertComand.ExecuteScalar();
                            ImportCounter["maintenance"]++;
                        }
                        else
                        {
                            sqlinsert = cmm.pgSQLInsert(true);
                            insertComand = new NpgsqlCommand(sqlinsert, conn);
                            insertComand.ExecuteScalar();
                            ImportCounter["maintenance"]++;
                        }
                        Log.append(string.Format("sql = [{0}]", sqlinsert), LogType.LOGGING);
                    }
                }
            }

            Log.append("WriteMaintenancedata end", LogType.LOGGING);
        }

        /// <summary>
        /// Walks the dated temperature lists in cmm and inserts one t_temperatur row per measured
        /// value, keyed by serial number, timestamp and slot, skipping rows that already exist. Its
        /// log goes to a fixed directory instead of Tools.datapath().
        /// </summary>
        public void writeTemperatur(CMM cmm, List<DateTime> alreadyimported)
        {
            CultureInfo culture = new CultureInfo("en-US");
            string clogpath = @"C:\Zenlelio\OBD";
            FileLogger Log = new FileLogger(LogType.LOGGING, clogpath);
            Log.append("writeTemperatur started", LogType.LOGGING);
            int cnt = 0;
            string sqlExists;
            foreach (DateTime date in cmm.TemperaturData.TempDataList.Keys)
            {
                // cnt counts only dates not yet imported, so the progress line appears on the
                // 100th, 200th and later new date, not on every hundredth key.
                if (!alreadyimported.Contains(date))
                {
                    cnt++;
                    string t_date = Tools.CreatePGTimestamp(date);
                    int slot = 0;
                    if ((cnt % 100) == 0)
                    {
                        Log.append(string.Format("check/import temperaturedata {0}/{1}  temptime= {2}",
                            cnt, cmm.TemperaturData.TempDataList.Keys.Count,
                            date.ToString()), LogType.LOGGING);
                    }
                    foreach (double element in cmm.TemperaturData.TempDataList[date])
                    {
                        // Slots are numbered over valued elements only: a list of value,
                        // CHARTNOVALUE, value gives slots 1 and 2, so a gap shifts every later
                        // value down by one.
                        if (element != TemperaturData.CHARTNOVALUE)
                        {
                            slot = slot + 1;
                            // The serial number travels as the @sernr parameter, while the
                            // timestamp text and slot number are formatted into the SQL.
                            sqlExists = string.Format("select count (sernr) from t_temperatur where sernr = @sernr  and tstamp = timestamp '{0}' and slot = {1}",
                           t_date,
                           slot);

                            DataSet ds = new DataSet();
                            DataTable dt;

                            NpgsqlDataAdapter da = new NpgsqlDataAdapter(sqlExists, conn);
                            da.SelectCommand.Parameters.AddWithValue("sernr", cmm.ltdata.sernr);
                            da.Fill(ds);
                            if (ds.Tables.Count > 0)
                            {
                                dt = ds.Tables[0];
                                if (dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    if (row.ItemArray != null)
                                    {
                                        int numRows = int.Parse(row.ItemArray[0].ToString());
                                        if (numRows == 0)
                                        {
                                            // The value is written with three decimals and a dot
                                            // separator, so 20.71 becomes 20.710.
                                            string insert =
                                                string.Format("INSERT INTO t_temperatur(sernr, messwert, slot, tstamp) VALUES (@sernr, {0}, {1}, timestamp '{2}')",
                            element.ToString("F3", culture),
                            slot,
                            t_date);


                                            Log.append(string.Format("sql = [{0}]", insert), LogType.LOGGING);
                                            NpgsqlCommand insertComand = new NpgsqlCommand(insert, conn);
                                            insertComand.Parameters.AddWithValue("sernr", cmm.ltdata.sernr);
                                            insertComand.ExecuteScalar();
                                            ImportCounter["temperature"]++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The date is marked only after all its slots are handled, so an exception
                    // part-way through leaves it unmarked and a later call with the same list
                    // retries it; the count query then finds the rows that were already written.
                    alreadyimported.Add(date);
                }
            }
            Log.append("writeTemperatur end", LogType.LOGGING);
        }
    } //class

        /// <summary>
        /// CSUnit Tests
        /// </summary>
        [csUnit.TestFixture]
        public class PostgresConnection_tests
        {
            /// <summary>
            /// The first construction uses an all-default struct, so all five checks fail.
            /// </summary>
            [csUnit.Test]
            public void constructor()
            {
                DatabaseConnectionData condata = new DatabaseConnectionData();

                int exception_count = 0; // Fehler zaehlen 
                try
                {

                    PostgresConnection Postgres = new PostgresConnection(condata);
                }
                catch (Exception e)
                {
                    // This is SetCondata's prefix followed by the five messages in check order,
                    // with the host text first and the comma-less user and password texts at the
                    // end.
                    string errmsg = "Error in DatabaseConnection Missing port data,wrong port data :0,Missing database data,Missing user dataMissing password data";
                    csUnit.Assert.Equals(errmsg, e.Message);

                    exception_count = exception_count + 1;
                }

                csUnit.Assert.Equals(1, exception_count);

                // With every field filled, validation passes and the constructor opens a real
                // connection, so this part needs a reachable server with matching credentials.
                condata.host = "db-server.example";
                condata.port = 5432;
                condata.database = "OBD";
                condata.user = "postgres";
                condata.password = "<password>";

                PostgresConnection Postgres1 = new PostgresConnection(condata);

                List<PostgresConnection> list = new List<PostgresConnection>();
                list.Add(Postgres1);
                csUnit.Assert.AreInstancesOfType(typeof(PostgresConnection), list);

            }
        }
}
