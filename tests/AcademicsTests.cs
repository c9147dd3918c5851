/*
 * End-to-end tests of the subjects page, the subject import page and the academic calendar page,
 * run over HTTP through the Site helper against the courses, regulations and labs these tests
 * expect to be present. Each test saves through a page method, reads the rendered listing back and
 * checks the exact text, then deletes what it added where a delete exists. The import tests build
 * a minimal .xlsx in memory, post it as an upload together with the page's hidden form fields, and
 * then call ImportSubjects naming the uploaded file and its sheet.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace CAP.Tests
{
    public class AcademicsTests
    {
        /// <summary>
        /// The page whose methods save, list and delete subjects, shared by every test here.
        /// </summary>
        private const string Subjects = "Admin/subjects.aspx";

        [Fact]
        public async Task SubjectIsAddedListedEditedAndDeleted()
        {
            // Checks that the regulation and lab lists exist before a subject is saved against R13
            // and lab 1.
            Assert.Contains("<option value='R13'>R13</option>", await Site.Call(Subjects, "ShowRegulations", "1"));
            Assert.Contains(">Programming Lab</option>", await Site.Call(Subjects, "FillLabNames", "1"));
            // An id of 0 makes SaveSubject add a new subject; the listing below shows how each
            // argument is echoed back.
            Assert.Equal("Success", await Site.Call(Subjects, "SaveSubject", 0, "CS201", "1", "2", "3", "data structures", "4", "4", "DS", "T", "5", "1", "R13", "0", "30", "12", "30", "12", "70", "28", "40", "1"));
            string list = await Site.Call(Subjects, "FillSubjects", "1", "2", "3", true, true, "R13");
            // The name comes back title-cased, data structures as Data Structures, and the credits
            // as two decimals, 4 as 4.00; the captured id is empty when no row matches, which the
            // next line rejects.
            string id = Regex.Match(list, @"OnsubjEdit\((\d+),'Data Structures','DS','CS201','4','4.00','T',5,1,1,'R13',0,30,12,30,12,70,28,40,1\)").Groups[1].Value;
            Assert.NotEqual("", id);

            // Reusing the captured id updates that subject instead of adding another.
            Assert.Equal("Success", await Site.Call(Subjects, "SaveSubject", id, "CS201", "1", "2", "3", "advanced data structures", "3", "4", "A_DS", "T", "5", "0", "R13", "1", "30", "12", "30", "12", "70", "28", "40", "1"));
            // The update shows the transforms: advanced data structures becomes Advanced Data
            // Structures, A_DS is listed as A.DS, credits 3 become 3.00, and each flag sent as 0
            // or 1 appears in both of its list positions.
            Assert.Contains("OnsubjEdit(" + id + ",'Advanced Data Structures','A.DS','CS201','4','3.00','T',5,0,0,'R13',1,", await Site.Call(Subjects, "FillSubjects", "1", "2", "3", true, true, "R13"));

            Assert.Equal("Success", await Site.Call(Subjects, "deleteSubject", id));
            // This message only appears when no subject remains for that branch, year, semester
            // and regulation, so the test relies on being the only one to save there.
            Assert.Contains("No subjects entered", await Site.Call(Subjects, "FillSubjects", "1", "2", "3", true, true, "R13"));
        }

        [Fact]
        public async Task SubjectWithCreditsThatAreNotANumberIsNotSaved()
        {
            // Credits given as the word four must be refused with a reply other than Success, and
            // the subject code must not reach the listing.
            Assert.NotEqual("Success", await Site.Call(Subjects, "SaveSubject", 0, "CS202", "1", "2", "4", "networks", "four", "4", "CN", "T", "5", "0", "R13", "0", "30", "12", "30", "12", "70", "28", "40", "1"));
            Assert.DoesNotContain("CS202", await Site.Call(Subjects, "FillSubjects", "1", "2", "4", true, true, "R13"));
        }

        /// <summary>A one-sheet .xlsx (Sheet1) of the rows given, first row the headings.</summary>
        private static byte[] Workbook(params string[][] rows)
        {
            // Inline string cells keep the text inside the sheet, so no shared-strings part is
            // needed; values go in as they are, so they must not contain XML special characters.
            string Cell(string value) => "<c t=\"inlineStr\"><is><t>" + value + "</t></is></c>";
            // Rows are numbered from 1, so the headings row gets r="1" and the first data row
            // r="2".
            string sheet = "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>"
                + string.Concat(rows.Select((row, i) => "<row r=\"" + (i + 1) + "\">" + string.Concat(row.Select(Cell)) + "</row>")) + "</sheetData></worksheet>";
            // The smallest package a reader accepts: content types, the package relationship to
            // the workbook, the workbook naming Sheet1, its relationship to the sheet, and the
            // sheet itself.
            var parts = new (string Name, string Xml)[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>"),
                ("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                ("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                ("xl/worksheets/sheet1.xml", sheet),
            };
            // The stream is not disposed here, because it must still be readable once the archive
            // is closed.
            MemoryStream stream = new MemoryStream();
            // leaveOpen is true so disposing the archive, which writes the zip directory, leaves
            // the stream open; ToArray must come after this block, or the bytes would be an
            // incomplete zip.
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (var part in parts)
                {
                    // UTF8Encoding(false) writes no byte-order mark before the XML.
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(part.Name).Open(), new UTF8Encoding(false)))
                    {
                        writer.Write(part.Xml);
                    }
                }
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Column headings of the import sheet; each data row in the tests gives its values in this
        /// order.
        /// </summary>
        private static readonly string[] Headings = { "Branch", "Year", "Semester", "SubjectCode", "SubjectFullName", "ShortName", "SubjectType", "Credits", "InternalMaxMarks", "InterPassMarks", "ExternalMaxMarks", "ExternalPassMarks", "TotalPassMarks", "NoOfSessions", "Units", "displayorder" };

        /// <summary>UploadFile(): the form with the chosen file, then ImportSubjects.</summary>
        private static async Task<string> Import(string fileName, byte[] workbook, string regulation)
        {
            // The page is fetched first so its hidden form fields can be posted back with the
            // upload.
            const string page = "Admin/importsubjects.aspx";
            string html = await Site.Get(page);
            MultipartFormDataContent form = new MultipartFormDataContent();
            // Every hidden field is copied into the form by name, so the post reaches the page as
            // a regular postback of that form.
            foreach (var hidden in Site.HiddenFields(html))
            {
                form.Add(new StringContent(hidden.Value), hidden.Key);
            }
            // The file goes in under the page's file input name, and fileName becomes the uploaded
            // file's name.
            form.Add(new ByteArrayContent(workbook), "ctl00$CapPlaceHolder$ctlFile", fileName);
            (await Site.Client.PostAsync(page, form)).EnsureSuccessStatusCode();
            // The same file name and the sheet name Sheet1 tell ImportSubjects which upload and
            // which sheet to read.
            return await Site.Call(page, "ImportSubjects", "1", regulation, fileName, "Sheet1");
        }

        [Fact]
        public async Task SubjectsAreImportedFromAnExcelSheet()
        {
            byte[] workbook = Workbook(Headings,
                new[] { "Computer Science", "II Year", "II-I", "CS301", "Operating Systems", "OS", "T", "3", "30", "12", "70", "28", "40", "4", "5", "1" },
                new[] { "Computer Science", "II Year", "II-I", "CS302", "Compilers", "CD", "T", "4", "30", "12", "70", "28", "40", "4", "5", "2" });
            // Both rows are for the II-I semester, imported under regulation R15.
            Assert.Equal("Success", await Import("subjects.xlsx", workbook, "R15"));
            string list = await Site.Call(Subjects, "FillSubjects", "1", "1", "3", true, true, "R15");
            // The listing shows sessions 4, credits 3 as 3.00 and units 5, in that order, for the
            // first row.
            Assert.Contains("'Operating Systems','OS','CS301','4','3.00','T',5,", list);
            Assert.Contains("'Compilers','CD','CS302','4','4.00','T',5,", list);
        }

        [Fact]
        public async Task SheetWithARowLackingTheSubjectCodeStoresNothing()
        {
            byte[] workbook = Workbook(Headings,
                new[] { "Computer Science", "II Year", "II-II", "CS401", "Databases", "DB", "T", "3", "30", "12", "70", "28", "40", "4", "5", "1" },
                new[] { "Computer Science", "II Year", "II-II", "", "Graphics", "CG", "T", "3", "30", "12", "70", "28", "40", "4", "5", "2" });
            // The blank code is on the second data row, which is row 3 of the sheet because the
            // headings fill row 1; the whole import is refused, so the valid first row is not
            // stored either.
            Assert.Equal("Row-3:Please enter subject code & subjectname", await Import("missing code.xlsx", workbook, "R16"));
            Assert.Contains("No subjects entered", await Site.Call(Subjects, "FillSubjects", "1", "1", "4", true, true, "R16"));
        }

        [Fact]
        public async Task CalendarIsSetForTwoSemestersViewedAndDeleted()
        {
            const string page = "Admin/academiccalender.aspx";
            // The arrays run in parallel: semesters 1 and 2, each with its start date, end date,
            // instruction id and description.
            Assert.Equal("Success", await Site.Call(page, "SaveAcademicCalender", "1", new[] { 1, 2 }, new[] { "01/07/2027", "01/09/2027" }, new[] { "31/08/2027", "10/09/2027" }, new[] { "1", "2" }, new[] { "Class work", "Mid examinations" }));
            string calendar = await Site.Call(page, "ShowAcademicCalender", "1", true, true, true);
            Assert.Contains("onCalenderViewClick(1,this)", calendar);
            Assert.Contains("onCalenderViewClick(2,this)", calendar);
            // Only the two semesters saved above may have a view link.
            Assert.DoesNotContain("onCalenderViewClick(3,this)", calendar);

            // All whitespace is removed before matching so the JSON layout does not matter, which
            // is why the description reads Midexaminations.
            string semester = Regex.Replace(await Site.Call(page, "ShowSemesterCalender", "1", "2"), @"\s", "");
            Assert.Contains("\"instructionid\":2,\"instructiondescription\":\"Midexaminations\",\"startdate\":\"01/09/2027\",\"enddate\":\"10/09/2027\"", semester);

            // Deleting semester 2's calendar must leave semester 1's in place.
            Assert.Equal("Success", await Site.Call(page, "DeleteAcademicCalender", "2"));
            calendar = await Site.Call(page, "ShowAcademicCalender", "1", true, true, true);
            Assert.Contains("onCalenderViewClick(1,this)", calendar);
            Assert.DoesNotContain("onCalenderViewClick(2,this)", calendar);
        }
    }
}
