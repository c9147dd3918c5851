// Stand-in for the OLE DB Excel provider, which Mono does not have: OleDbConnection and
// OleDbDataAdapter in the global namespace (found before System.Data.OleDb's), with only the
// members that importsubjects.aspx.cs calls. The workbook is the connection string's Data Source,
// the sheet comes from "select * from [Sheet$]", and ExcelDataReader reads it; the first row
// holds the column names.
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

public class OleDbConnection : IDisposable
{
    public OleDbConnection(string connectionString)
    {
        ConnectionString = connectionString;
    }

    public string ConnectionString { get; private set; }

    internal string DataSource
    {
        get { return Regex.Match(ConnectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value; }
    }

    public void Dispose()
    {
    }
}

public class OleDbDataAdapter
{
    private readonly string sheet;
    private readonly OleDbConnection connection;

    public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
    {
        sheet = Regex.Match(selectCommandText, @"\[(.*)\$\]").Groups[1].Value;
        connection = selectConnection;
    }

    /// <summary>Adds the sheet's rows (all but the header row, and no empty row) to table.</summary>
    public int Fill(DataTable table)
    {
        using (FileStream stream = File.OpenRead(connection.DataSource))
        using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
        {
            do
            {
                if (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                int added = 0;
                while (reader.Read())
                {
                    if (table.Columns.Count == 0)
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            string name = Convert.ToString(reader.GetValue(i));
                            table.Columns.Add(name == "" ? "F" + (i + 1) : name);
                        }
                        continue;
                    }
                    DataRow row = table.NewRow();
                    bool empty = true;
                    for (int i = 0; i < table.Columns.Count && i < reader.FieldCount; i++)
                    {
                        object value = reader.GetValue(i);
                        row[i] = value ?? DBNull.Value;
                        empty = empty && (value == null || value.ToString() == "");
                    }
                    if (!empty)
                    {
                        table.Rows.Add(row);
                        added++;
                    }
                }
                return added;
            }
            while (reader.NextResult());
        }
        throw new ArgumentException("The workbook has no sheet named '" + sheet + "'.");
    }
}
