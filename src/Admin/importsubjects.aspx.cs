/*
 * Imports subjects from an uploaded Excel sheet into the database. Page_Load stores the posted
 * file in the TempPhotos folder, and a later Ajax call to ImportSubjects names that file and one
 * of its sheets. ImportSubjects reads the sheet through OLE DB, checks each row and copies it into
 * a typed table tagged with the caller's session id. It then hands the whole table to
 * CAPAdminDAL.ImportSubjectsData in one call. The uploaded file is deleted afterwards whatever the
 * outcome, so the upload must come before the import call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Web;
using NsCAPDAL;

public partial class Admin_importsubjects : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, so any request that carries a file in ctlFile overwrites a same-named
    /// file in TempPhotos.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admin_importsubjects));
        if (ctlFile.HasFile)
        {
            // Path.GetFileName keeps only the last part of the client-supplied name, so the file
            // always lands directly in TempPhotos.
            ctlFile.SaveAs(Server.MapPath("..//TempPhotos//" + Path.GetFileName(ctlFile.FileName)));
        }
    }

    /// <summary>
    /// Session read access is required here because the method reads Session.SessionID to tag the
    /// imported rows.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string ImportSubjects(int courseid, string regulation, string filename, string sheetname)
    {
        string result = "";
        // The full path gets a trailing separator so the prefix test below cannot also match a
        // sibling folder whose name merely starts the same way.
        string baseFolder = Path.GetFullPath(HttpContext.Current.Server.MapPath("..//TempPhotos//"));
        if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseFolder += Path.DirectorySeparatorChar;
        }
        filename = Path.GetFullPath(HttpContext.Current.Server.MapPath("..//TempPhotos//" + filename));
        // A name such as "..\\x.xls" resolves outside TempPhotos, fails this test and makes the
        // method return an empty string without reading or deleting anything.
        if (!filename.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
        {
            return result;
        }
        if (File.Exists(filename))
        {
            int rowNumber = 0;
            try
            {
                DataTable excelTable = new DataTable();
                using (OleDbConnection connection = new OleDbConnection(General.GetOLEDBConnectionString(filename)))
                {
                    // Brackets are stripped so the sheet name cannot end the bracketed identifier
                    // in the query early; a null name becomes an empty one.
                    string safeSheetName = (sheetname ?? "").Replace("[", "").Replace("]", "");
                    // Excel exposes each worksheet as a table named after the sheet with a
                    // trailing '$'.
                    OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [" + safeSheetName + "$]", connection);
                    adapter.Fill(excelTable);
                }

                // An empty sheet returns "No subjects in excel sheet" and nothing is saved.
                if (excelTable.Rows.Count > 0)
                {
                    string sessionId = Session.SessionID;
                    DataTable subjectsTable = new DataTable();
                    subjectsTable.Columns.Add("Branch", typeof(string));
                    subjectsTable.Columns.Add("Year", typeof(string));
                    subjectsTable.Columns.Add("Semester", typeof(string));
                    subjectsTable.Columns.Add("SubjectCode", typeof(string));
                    subjectsTable.Columns.Add("SubjectFullName", typeof(string));
                    subjectsTable.Columns.Add("ShortName", typeof(string));
                    // Values from the sheet are assigned as strings and converted to these column
                    // types on assignment. A value that cannot convert, such as "abc" for Credits,
                    // throws and is reported by the catch block with its row number.
                    subjectsTable.Columns.Add("SubjectType", typeof(char));
                    subjectsTable.Columns.Add("Credits", typeof(double));
                    subjectsTable.Columns.Add("InternalMaxMarks", typeof(short));
                    subjectsTable.Columns.Add("InterPassMarks", typeof(short));
                    subjectsTable.Columns.Add("ExternalMaxMarks", typeof(short));
                    subjectsTable.Columns.Add("ExternalPassMarks", typeof(short));
                    subjectsTable.Columns.Add("TotalPassMarks", typeof(short));
                    subjectsTable.Columns.Add("NoOfSessions", typeof(double));
                    subjectsTable.Columns.Add("Units", typeof(double));
                    subjectsTable.Columns.Add("session_id", typeof(string));
                    subjectsTable.Columns.Add("displayorder", typeof(byte));

                    // Row 1 of the sheet holds the column headers.
                    rowNumber = 2;
                    foreach (DataRow row in excelTable.Rows)
                    {
                        // Column lookups ignore case, so "subjectcode" finds the SubjectCode
                        // column. The subject code is tested untrimmed, but the full name is
                        // tested trimmed, so a name of only spaces fails the check.
                        if (row["subjectcode"].ToString() != "" && row["SubjectFullName"].ToString().Trim() != "")
                        {
                            DataRow newRow = subjectsTable.NewRow();
                            newRow["Branch"] = row["Branch"].ToString().Trim();
                            newRow["Year"] = row["Year"].ToString().Trim();
                            newRow["Semester"] = row["Semester"].ToString().Trim();
                            newRow["SubjectCode"] = row["SubjectCode"].ToString().Trim();
                            newRow["SubjectFullName"] = row["SubjectFullName"].ToString().Trim();
                            newRow["ShortName"] = row["ShortName"].ToString().Trim();
                            newRow["SubjectType"] = row["SubjectType"].ToString().Trim();
                            newRow["Credits"] = row["Credits"].ToString().Trim();
                            newRow["InternalMaxMarks"] = row["InternalMaxMarks"].ToString().Trim();
                            newRow["InterPassMarks"] = row["InterPassMarks"].ToString().Trim();
                            newRow["ExternalMaxMarks"] = row["ExternalMaxMarks"].ToString().Trim();
                            newRow["ExternalPassMarks"] = row["ExternalPassMarks"].ToString().Trim();
                            newRow["TotalPassMarks"] = row["TotalPassMarks"].ToString().Trim();
                            newRow["NoOfSessions"] = row["NoOfSessions"].ToString().Trim();
                            newRow["Units"] = row["Units"].ToString().Trim();
                            newRow["session_id"] = sessionId;
                            // displayorder is copied as the raw cell value, not trimmed text.
                            newRow["displayorder"] = row["displayorder"];
                            subjectsTable.Rows.Add(newRow);
                        }
                        else
                        {
                            // The first invalid row stops the loop, and because result is now
                            // non-empty nothing is saved. If the third data row fails, rowNumber
                            // is 4 and the message reads "Row-4:...".
                            result = "Row-" + rowNumber + ":Please enter subject code & subjectname";
                            break;
                        }
                        rowNumber++;
                    }

                    if (result == "")
                    {
                        if (subjectsTable.Rows.Count > 0)
                        {
                            // Resetting rowNumber makes errors thrown while saving be reported
                            // without a row number.
                            rowNumber = 0;
                            CAPAdminDAL adminDal = new CAPAdminDAL();
                            result = adminDal.ImportSubjectsData(courseid, regulation, subjectsTable, sessionId);
                        }
                        else
                        {
                            result = "No data to save";
                        }
                    }
                }
                else
                {
                    result = "No subjects in excel sheet";
                }
            }
            catch (Exception ex)
            {
                // rowNumber is 0 when reading the sheet fails or the save fails. Otherwise it is
                // the sheet row being converted, e.g. 2 for the first data row.
                if (rowNumber == 0)
                {
                    result = ex.Message;
                }
                else
                {
                    result = "Error at row-" + rowNumber + ":" + ex.Message;
                }
            }
            finally
            {
                // The uploaded file is removed after success, validation failure or an exception
                // alike, so a second import of the same file finds nothing and returns an empty
                // string.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
        }
        return result;
    }
}
