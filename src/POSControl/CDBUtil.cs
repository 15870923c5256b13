/*
 * Builds MySQL connections and runs parameterised SQL on them, returning rows as a DataTable or
 * the count of changed rows. The server and database come from the caller, while the user and
 * password come from the DBUser and DBPassword app settings.
 */
using System.Data;
using System.Web.Configuration;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        // the connection is opened and closed again by each query below
        public MySqlConnection EstablishConnection(string DBServer, string DBName)
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = DBServer;
            builder.Database = DBName;
            builder.UserID = WebConfigurationManager.AppSettings["DBUser"];
            builder.Password = WebConfigurationManager.AppSettings["DBPassword"];
            return new MySqlConnection(builder.ConnectionString);
        }

        public DataTable List(MySqlConnection conn, string sql, params MySqlParameter[] param)
        {
            DataTable table = new DataTable();
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            // With no parameters passed, param is an empty array and nothing is added.
            cmd.Parameters.AddRange(param);
            new MySqlDataAdapter(cmd).Fill(table); // Fill opens and closes conn
            return table;
        }

        public int Execute(MySqlConnection conn, string sql, params MySqlParameter[] param)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            cmd.Parameters.AddRange(param);
            // Close in finally runs even when the statement throws, so the next List or Execute
            // starts from a closed connection.
            conn.Open();
            try
            {
                // The result is the number of rows the statement changed.
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
