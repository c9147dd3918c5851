using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>
    /// Shared by the data-access classes: the connection from web.config ("CAP") and commands whose
    /// values go in as parameters @p0, @p1, ... in the order given. A read that fails returns null
    /// and a write returns the error text; either way GetErrorMessage holds it.
    /// </summary>
    public abstract class CAPDALBase
    {
        private string errorMessage;

        public string GetErrorMessage
        {
            get { return errorMessage; }
        }

        protected NpgsqlConnection OpenConnection()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["CAP"].ConnectionString);
            connection.Open();
            return connection;
        }

        protected static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                object value = values[i] is char ? values[i].ToString() : values[i];
                command.Parameters.AddWithValue("p" + i, value ?? DBNull.Value);
            }
            return command;
        }

        protected DataSet GetDataSet(string sql, params object[] values)
        {
            try
            {
                using (NpgsqlConnection connection = OpenConnection())
                {
                    DataSet dataSet = new DataSet();
                    new NpgsqlDataAdapter(Command(connection, sql, values)).Fill(dataSet);
                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        protected DataTable GetTable(string sql, params object[] values)
        {
            DataSet dataSet = GetDataSet(sql, values);
            return dataSet == null ? null : dataSet.Tables[0];
        }

        protected string Execute(string sql, params object[] values)
        {
            return Execute(delegate(NpgsqlConnection connection)
            {
                Command(connection, sql, values).ExecuteNonQuery();
            });
        }

        /// <summary>Runs work in one transaction; "Success" when it commits, else the error text.</summary>
        protected string Execute(Action<NpgsqlConnection> work)
        {
            try
            {
                using (NpgsqlConnection connection = OpenConnection())
                using (NpgsqlTransaction transaction = connection.BeginTransaction())
                {
                    work(connection);
                    transaction.Commit();
                    return "Success";
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return ex.Message;
            }
        }

        /// <summary>Dates reach the data layer as text such as 14-Dec-2026 (General.DateConversion).</summary>
        protected static DateTime ToDate(string date)
        {
            return DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
