/*
 * Admin-page data access over PostgreSQL through Npgsql. Each public method sends one SQL text
 * with positional @p0, @p1… values, in the order of its arguments, to the base-class helpers
 * GetTable, GetDataSet or Execute, and hands back the rows or Execute's result text. Saves with
 * several steps pass a delegate to Execute and issue each statement with Command on the one
 * connection it supplies, mostly deleting the old rows first and then inserting the new ones.
 * Settings are read from the first row of tblSettings and written with no where clause. Batches
 * that pages build in SQL Server form are rewritten by ToPlpgsql into a single PL/pgSQL DO block
 * before they run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>Data access for the admin pages.</summary>
    public class CAPAdminDAL : CAPDALBase
    {
        #region Courses, branches, years, semesters, departments
        /// <summary>Courses in table 0 (CourseId, CourseName). No caller passes true; the flag is kept for them.</summary>
        public DataTableCollection GetCourses(bool allCourses)
        {
            // A null DataSet from GetDataSet gives null here rather than an empty collection, so
            // callers must check for it before reading table 0.
            DataSet dataSet = GetDataSet("select CourseId, CourseName from tblCourses order by CourseId");
            return dataSet == null ? null : dataSet.Tables;
        }

        public DataSet GetBranches(int courseId)
        {
            // Unlike years and semesters, branches come back as a DataSet; the rows are in table
            // 0.
            return GetDataSet("select BranchId, BranchName from tblBranches where CourseId=@p0 order by BranchId", courseId);
        }

        public DataTable GetYearDetails(int courseId)
        {
            return GetTable("select YearId, YearName from tblYears where CourseId=@p0 order by YearId", courseId);
        }

        public string InsertYear(int courseId, string yearName)
        {
            return Execute("insert into tblYears(CourseId, YearName) values(@p0,@p1)", courseId, yearName);
        }

        public DataTable GetYearsByCourseId(int courseId)
        {
            // Gives the same rows in the same order as GetYearDetails, because it simply calls it.
            return GetYearDetails(courseId);
        }

        public DataTable getSemesters(int courseId)
        {
            // Each semester carries its YearId, Batch, Regulation and accyear; GetRegulations
            // reads the Regulation column of these rows back as distinct values.
            return GetTable("select SemesterId, SemesterName, YearId, Batch, Regulation, accyear from tblSemesters where CourseId=@p0 order by SemesterId", courseId);
        }

        /// <summary>0 gives every department.</summary>
        public DataTable GetDepartments(int departmentId)
        {
            // One parameter serves both tests: with 0 the first test is true for every row, so all
            // departments come back sorted by name, while 5 leaves only DepartmentId 5.
            return GetTable("select DepartmentId, DepartmentName from tblDepartments where @p0=0 or DepartmentId=@p0 order by DepartmentName", departmentId);
        }

        public DataTable GetMBAElectiveAreas()
        {
            return GetTable("select ElectiveId, ElectiveArea from tblElectiveAreas order by ElectiveId");
        }

        /// <summary>Regulations used by a course's semesters.</summary>
        public DataTable GetRegulations(int courseId)
        {
            // coalesce drops both null and empty regulations, and distinct leaves one row per
            // regulation text.
            return GetTable("select distinct Regulation from tblSemesters where CourseId=@p0 and coalesce(Regulation,'')<>'' order by Regulation", courseId);
        }
        #endregion

        #region Subjects
        /// <summary>Subjects of a course, branch, semester and regulation, with the department of their lab.</summary>
        public DataTable GetSubjects(int courseId, int branchId, int semesterId, string regulation)
        {
            // A null regulation is sent as "" and the stored column is coalesced the same way, so
            // null or "" matches subjects stored with either null or ''. The left join keeps
            // subjects with no lab, whose DepartmentId comes back null.
            return GetTable("select s.*, l.DepartmentId from tblSubjects s left join tblLabs l on l.LabId=s.LabId where s.CourseId=@p0 and s.BranchId=@p1 and s.SemesterId=@p2 and coalesce(s.Regulation,'')=@p3 order by s.displayorder, s.SubjectId", courseId, branchId, semesterId, regulation ?? "");
        }

        /// <summary>Adds a subject when subjectId is 0, else changes that subject; lab 0 is none.</summary>
        public string InsertUpdateSubject(int subjectId, string subjectCode, int courseId, int branchId, int semesterId, string subjectName, char subjectType, decimal credits, int sessionsPerWeek, string shortForm, int noOfUnits, int labId, string regulation, int electiveId, int intMaxMarks, int intPassMarks, int totalIntMaxMarks, int totalIntPassMarks, int extMaxMarks, int extPassMarks, int fullMaxMarks, int totalPassMarks, int displayOrder)
        {
            // One array feeds both statements: indexes 0–21 follow the column order of the insert
            // and of the update's assignments, and subjectId sits last at @p22 for the update's
            // where clause, so a new column must take the same index in both texts. Lab 0 is boxed
            // as null so LabId is stored as NULL, not 0.
            object[] values = { subjectCode, courseId, branchId, semesterId, subjectName, subjectType, credits, sessionsPerWeek, shortForm, noOfUnits, labId == 0 ? null : (object)labId, regulation, electiveId, intMaxMarks, intPassMarks, totalIntMaxMarks, totalIntPassMarks, extMaxMarks, extPassMarks, fullMaxMarks, totalPassMarks, displayOrder, subjectId };
            // Id 0 means the subject is new; any other id updates that row, and an id that matches
            // no row changes nothing.
            if (subjectId == 0)
            {
                return Execute("insert into tblSubjects(SubjectCode, CourseId, BranchId, SemesterId, SubjectName, SubjectType, Credits, SessionsPerWeek, ShortForm, NoOfUnits, LabId, Regulation, ElectiveId, intmaxmarks, intpassmarks, totalintmaxmarks, totalintpassmarks, extmaxmarks, extpassmarks, fullmaxmarks, totalpassmarks, displayorder)" +
                    " values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21)", values);
            }
            return Execute("update tblSubjects set SubjectCode=@p0, CourseId=@p1, BranchId=@p2, SemesterId=@p3, SubjectName=@p4, SubjectType=@p5, Credits=@p6, SessionsPerWeek=@p7, ShortForm=@p8, NoOfUnits=@p9, LabId=@p10, Regulation=@p11, ElectiveId=@p12," +
                " intmaxmarks=@p13, intpassmarks=@p14, totalintmaxmarks=@p15, totalintpassmarks=@p16, extmaxmarks=@p17, extpassmarks=@p18, fullmaxmarks=@p19, totalpassmarks=@p20, displayorder=@p21 where SubjectId=@p22", values);
        }

        public string DeleteSubject(int subjectId)
        {
            return Execute("delete from tblSubjects where SubjectId=@p0", subjectId);
        }

        public DataTable GetAllLabSubjects()
        {
            // distinct leaves one row per code, even when a lab subject appears under several
            // courses, branches or semesters.
            return GetTable("select distinct SubjectCode from tblSubjects where SubjectType='L' order by SubjectCode");
        }

        /// <summary>
        /// Stores the rows of an imported sheet as subjects of the course and regulation; Branch and
        /// Semester are names of that course's branch (empty for none) and semester.
        /// </summary>
        public string ImportSubjectsData(int courseId, string regulation, DataTable subjects, string sessionId)
        {
            // All lookups and inserts go through the one connection the delegate receives.
            return Execute(delegate(NpgsqlConnection connection)
            {
                foreach (DataRow row in subjects.Rows)
                {
                    // The semester is found by its name within the course; ExecuteScalar gives
                    // null when no semester of the course has that name.
                    object semesterId = Command(connection, "select SemesterId from tblSemesters where CourseId=@p0 and SemesterName=@p1", courseId, row["Semester"]).ExecuteScalar();
                    // An empty Branch cell becomes BranchId 0 with no lookup; a non-empty name
                    // that matches no branch of the course gives null.
                    object branchId = row["Branch"].ToString() == "" ? 0 : Command(connection, "select BranchId from tblBranches where CourseId=@p0 and BranchName=@p1", courseId, row["Branch"]).ExecuteScalar();
                    // The check comes before the insert, so a row naming an unknown branch or
                    // semester is never stored, and the exception leaves the loop at that row with
                    // both cell values in its message.
                    if (semesterId == null || branchId == null)
                    {
                        throw new ArgumentException("No such branch or semester: " + row["Branch"] + " " + row["Semester"]);
                    }
                    // Placeholders are reused: @p11 (InternalMaxMarks) fills both intmaxmarks and
                    // totalintmaxmarks, @p12 (InterPassMarks) fills both internal pass columns,
                    // and fullmaxmarks is computed in SQL as @p11+@p13, so internal 30 and
                    // external 70 store 100. LabId and ElectiveId are not in the column list and
                    // take the table's defaults.
                    Command(connection, "insert into tblSubjects(SubjectCode, CourseId, BranchId, SemesterId, SubjectName, ShortForm, SubjectType, Credits, SessionsPerWeek, NoOfUnits, Regulation, intmaxmarks, intpassmarks, totalintmaxmarks, totalintpassmarks, extmaxmarks, extpassmarks, fullmaxmarks, totalpassmarks, displayorder) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p11,@p12,@p13,@p14,@p11+@p13,@p15,@p16)",
                        row["SubjectCode"], courseId, branchId, semesterId, row["SubjectFullName"], row["ShortName"], row["SubjectType"], row["Credits"], row["NoOfSessions"], row["Units"], regulation,
                        row["InternalMaxMarks"], row["InterPassMarks"], row["ExternalMaxMarks"], row["ExternalPassMarks"], row["TotalPassMarks"], row["displayorder"]).ExecuteNonQuery();
                }
            });
        }
        #endregion

        #region Academic calendar
        /// <summary>Replaces the calendar of the semesters (comma-separated ids) with the rows given.</summary>
        public string InsertAcademicCalendar(DataTable calendar, string semesterIds)
        {
            return Execute(delegate(NpgsqlConnection connection)
            {
                // Every listed semester is cleared before any row is inserted, so a listed
                // semester with no rows in the table ends up with an empty calendar. int.Parse
                // throws on a blank entry, as in "3,4," with its trailing comma.
                foreach (string semesterId in semesterIds.Split(','))
                {
                    Command(connection, "delete from tblAcademicCalendar where SemesterId=@p0", int.Parse(semesterId)).ExecuteNonQuery();
                }
                foreach (DataRow row in calendar.Rows)
                {
                    // Each row is inserted under the SemesterId it carries, which is not checked
                    // against semesterIds; the date cells are passed as they are.
                    Command(connection, "insert into tblAcademicCalendar(CourseId, SemesterId, InstructionId, StartDate, EndDate, InstructionDescription) values(@p0,@p1,@p2,@p3,@p4,@p5)",
                        Convert.ToInt32(row["CourseId"]), Convert.ToInt32(row["SemesterId"]), Convert.ToInt32(row["InstructionId"]), row["StartDate"], row["EndDate"], row["InstructionDescription"]).ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// With semesterId -1: the course's semesters, and its calendar rows. Else the rows of that
        /// semester, dates as dd/MM/yyyy.
        /// </summary>
        public DataSet GetAcademicCalender(int courseId, int semesterId)
        {
            // Only -1 switches to the two-table form; any other id, including 0, reads that one
            // semester.
            if (semesterId == -1)
            {
                // Two statements in one text give two tables, table 0 the course's semesters and
                // table 1 all its calendar rows; both statements use @p0.
                return GetDataSet("select SemesterId, SemesterName from tblSemesters where CourseId=@p0 order by SemesterId;" +
                    " select * from tblAcademicCalendar where CourseId=@p0 order by SemesterId, InstructionId", courseId);
            }
            // The dates are formatted in SQL, so StartDate and EndDate come back as dd/MM/yyyy
            // text, not as date values.
            return GetDataSet("select SemesterId, InstructionId, InstructionDescription, to_char(StartDate,'DD/MM/YYYY') as StartDate, to_char(EndDate,'DD/MM/YYYY') as EndDate from tblAcademicCalendar where CourseId=@p0 and SemesterId=@p1 order by InstructionId", courseId, semesterId);
        }

        /// <summary>
        /// Clears every calendar row of the semester, whatever its course.
        /// </summary>
        public string DeleteAcademicCalender(int semesterId)
        {
            return Execute("delete from tblAcademicCalendar where SemesterId=@p0", semesterId);
        }
        #endregion

        #region Events
        /// <summary>Events of one day (date as dd-MMM-yyyy): SerialNo, EventName, EventTime.</summary>
        public DataTable GetEvents(string date)
        {
            // The date text goes through ToDate before binding and is matched against EventDate.
            return GetTable("select SerialNo, EventName, EventTime from tblEvents where EventDate=@p0 order by SerialNo", ToDate(date));
        }

        /// <summary>Adds an event when serialNo is 0, else changes that event.</summary>
        public string InsertEvent(string date, string time, string name, int serialNo)
        {
            // Serial 0 means a new event; the insert leaves SerialNo to the table.
            if (serialNo == 0)
            {
                return Execute("insert into tblEvents(EventDate, EventTime, EventName) values(@p0,@p1,@p2)", ToDate(date), time, name);
            }
            // The update can move the event to another date; SerialNo alone picks the row.
            return Execute("update tblEvents set EventDate=@p0, EventTime=@p1, EventName=@p2 where SerialNo=@p3", ToDate(date), time, name, serialNo);
        }

        public string DeleteEvent(string date, int serialNo)
        {
            // Both date and serial must match, so a serial given with the wrong date deletes
            // nothing.
            return Execute("delete from tblEvents where EventDate=@p0 and SerialNo=@p1", ToDate(date), serialNo);
        }

        public DataTable GetNewsEvents()
        {
            return GetTable("select Slno, EventDesc from tblNewsEvents order by Slno");
        }

        /// <summary>Mode I inserts, U updates and D deletes the news event serialNo.</summary>
        public string InsertUpdateDeleteNewsEvent(int serialNo, string eventDesc, string mode)
        {
            // Only exact upper-case "I" and "U" insert or update; every other value, including
            // null, "i" or "u", falls through to the delete.
            switch (mode)
            {
                case "I":
                    return Execute("insert into tblNewsEvents(EventDesc) values(@p0)", eventDesc);
                case "U":
                    return Execute("update tblNewsEvents set EventDesc=@p0 where Slno=@p1", eventDesc, serialNo);
                default:
                    return Execute("delete from tblNewsEvents where Slno=@p0", serialNo);
            }
        }
        #endregion

        #region Holidays
        /// <summary>Mode I adds a holiday, U changes holidayId; the date comes as dd-MMM-yyyy.</summary>
        public string InsertUpdateHoliDay(char mode, int holidayId, string holidayName, string holidayDate, int noOfDays)
        {
            // Only 'I' inserts; any other mode, not just 'U', runs the update keyed by holidayId.
            if (mode == 'I')
            {
                return Execute("insert into tblHolidays(HolidayName, HolidayDate, NoOfDays) values(@p0,@p1,@p2)", holidayName, ToDate(holidayDate), noOfDays);
            }
            return Execute("update tblHolidays set HolidayName=@p0, HolidayDate=@p1, NoOfDays=@p2 where HolidayId=@p3", holidayName, ToDate(holidayDate), noOfDays, holidayId);
        }

        /// <summary>HolidayID, HDDate (dd/MM/yyyy), HolidayName, NoOfDays, by date.</summary>
        public DataTable GetHolidaysList()
        {
            // Sorted on the stored date rather than the formatted text, so the dd/MM/yyyy strings
            // still come out in calendar order.
            return GetTable("select HolidayId, to_char(HolidayDate,'DD/MM/YYYY') as HDDate, HolidayName, NoOfDays from tblHolidays order by HolidayDate");
        }

        public string DeleteHoliDay(int holidayId)
        {
            return Execute("delete from tblHolidays where HolidayId=@p0", holidayId);
        }
        #endregion

        #region Seats
        /// <summary>Seat types offered for admission: SeatType (name), SeatTypeValue (code).</summary>
        public DataTable ShowSeatTypes()
        {
            return GetTable("select SeatType, SeatTypeValue from tblSeatTypes order by SeatType");
        }

        public string InsertUpdateSeatDetails(char mode, int sNo, int courseId, int branchId, int convenerSeats, int managementSeats, char admissionType)
        {
            // As with holidays, every mode other than 'I' updates the row sNo.
            if (mode == 'I')
            {
                return Execute("insert into tblSeats(CourseId, BranchId, ConvenerSeats, ManagementSeats, AdmissionType) values(@p0,@p1,@p2,@p3,@p4)", courseId, branchId, convenerSeats, managementSeats, admissionType);
            }
            return Execute("update tblSeats set CourseId=@p0, BranchId=@p1, ConvenerSeats=@p2, ManagementSeats=@p3, AdmissionType=@p4 where SNo=@p5", courseId, branchId, convenerSeats, managementSeats, admissionType, sNo);
        }

        /// <summary>Seats of a course, of one branch or (0) of all.</summary>
        public DataTable GetSeatDetails(int courseId, int branchId)
        {
            // Branch 0 turns the second test off and lists every branch of the course; the left
            // join keeps seats whose branch has no tblBranches row, with BranchName ''.
            return GetTable("select s.SNo, coalesce(b.BranchName,'') as BranchName, s.AdmissionType, s.ConvenerSeats, s.ManagementSeats, s.CourseId, s.BranchId from tblSeats s left join tblBranches b on b.BranchId=s.BranchId where s.CourseId=@p0 and (@p1=0 or s.BranchId=@p1) order by s.SNo", courseId, branchId);
        }

        public string DeleteSeatDetails(int sNo)
        {
            return Execute("delete from tblSeats where SNo=@p0", sNo);
        }
        #endregion

        #region Class rooms and labs
        /// <summary>
        /// Saves a room: SubjectType T is a class room (sNo 0 adds, else changes that room); L is a lab
        /// room whose lab subjects are the comma-separated labCodes, replacing those of oldRoomNo.
        /// </summary>
        public string InsertUpdateClassRoom(int sNo, string roomNo, int courseId, int yearId, char subjectType, string labCodes, int noOfBenches, int noOfRows, int noOfColumns, int branchId, string oldRoomNo, int sectionId)
        {
            // Only 'T' takes the class-room path; every other type, not just 'L', goes to the
            // lab-room replacement below.
            if (subjectType == 'T')
            {
                // sNo is the RoomId of the class room; 0 means a new room.
                if (sNo == 0)
                {
                    return Execute("insert into tblClassRooms(RoomNo, CourseId, YearId, BranchId, SectionId, Benches, BenchRows, BenchColumns) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", roomNo, courseId, yearId, branchId, sectionId, noOfBenches, noOfRows, noOfColumns);
                }
                return Execute("update tblClassRooms set RoomNo=@p0, CourseId=@p1, YearId=@p2, BranchId=@p3, SectionId=@p4, Benches=@p5, BenchRows=@p6, BenchColumns=@p7 where RoomId=@p8", roomNo, courseId, yearId, branchId, sectionId, noOfBenches, noOfRows, noOfColumns, sNo);
            }
            // The lab path runs as one delegate so the old rows are removed and the new ones added
            // on one connection.
            return Execute(delegate(NpgsqlConnection connection)
            {
                // oldRoomNo names the rows to replace, so a rename moves them: old L1 with roomNo
                // L2 deletes L1's labs for the course and inserts them under L2. Only null falls
                // back to roomNo; an empty oldRoomNo matches rows whose RoomNo is ''.
                Command(connection, "delete from tblLabRooms where RoomNo=@p0 and CourseId=@p1", oldRoomNo ?? roomNo, courseId).ExecuteNonQuery();
                // Null codes split into one empty item; blank items are skipped and the rest
                // trimmed, so "CS1, CS2,," stores CS1 and CS2, and "" leaves the room with no
                // labs.
                foreach (string code in (labCodes ?? "").Split(','))
                {
                    if (code.Trim() != "")
                    {
                        Command(connection, "insert into tblLabRooms(RoomNo, CourseId, SubjectCode) values(@p0,@p1,@p2)", roomNo, courseId, code.Trim()).ExecuteNonQuery();
                    }
                }
            });
        }

        /// <summary>The class rooms (type T; lab rooms come from GetLabRooms).</summary>
        public DataTable GetClassRooms(char subjectType)
        {
            // The course join is inner, so a room whose course is missing is left out, while a
            // missing branch gives '' and a missing year a null YearName.
            return GetTable("select r.RoomId, r.RoomNo, c.CourseName, coalesce(b.BranchName,'') as Branch, y.YearName, r.SectionId, r.Benches, r.BenchRows, r.BenchColumns, r.CourseId, r.BranchId, r.YearId from tblClassRooms r join tblCourses c on c.CourseId=r.CourseId left join tblBranches b on b.BranchId=r.BranchId left join tblYears y on y.YearId=r.YearId order by r.RoomId");
        }

        /// <summary>Table 0: lab rooms (RoomNo, CourseId, CourseName); table 1: their labs (RoomNo, CourseId, LabName: the lab's subject code).</summary>
        public DataSet GetLabRooms()
        {
            // Table 0 has one row per room and course through distinct; table 1 has one row per
            // lab subject, to be matched to table 0 on RoomNo and CourseId.
            return GetDataSet("select distinct l.RoomNo, l.CourseId, c.CourseName from tblLabRooms l join tblCourses c on c.CourseId=l.CourseId order by l.RoomNo;" +
                " select RoomNo, CourseId, SubjectCode as LabName from tblLabRooms order by SubjectCode");
        }

        /// <summary>Deletes class room roomId, or with roomId 0 the lab room roomNo.</summary>
        public string DeleteClassRoom(int roomId, string roomNo)
        {
            // Any positive id deletes a class room; 0 or a negative id deletes lab-room rows by
            // number, for every course that uses that number.
            if (roomId > 0)
            {
                return Execute("delete from tblClassRooms where RoomId=@p0", roomId);
            }
            return Execute("delete from tblLabRooms where RoomNo=@p0", roomNo);
        }
        #endregion

        #region Users
        public DataTable GetUserLevels()
        {
            return GetTable("select LevelId, LevelName from tblUserLevels order by LevelId");
        }

        /// <summary>
        /// Employees of a type (and department, 0 = all, and name part) without a login when
        /// newOrExist is true, else those with one, with their login, password and level.
        /// </summary>
        public DataTable GetEmployeesWithLevels(bool newOrExist, char employeeType, string employeeName, int departmentId)
        {
            // The flag is compared with "(u.EmployeeId is null)": true keeps employees with no
            // tblUsers row, false those with one. The name is wrapped in % for a case-insensitive
            // contains test, so null or "" matches every name and a % or _ in it acts as a
            // wildcard. Department 0 turns its test off.
            return GetTable("select e.EmployeeId, e.EmployeeCode, e.EmployeeName, coalesce(u.UserName,'') as UserName, u.Password, u.LevelId, l.LevelName from tblEmployees e left join tblUsers u on u.EmployeeId=e.EmployeeId left join tblUserLevels l on l.LevelId=u.LevelId" +
                " where e.EmployeeType=@p0 and (@p1=0 or e.DepartmentId=@p1) and e.EmployeeName ilike '%' || @p2 || '%' and (u.EmployeeId is null)=@p3 order by e.EmployeeCode", employeeType, departmentId, employeeName ?? "", newOrExist);
        }

        /// <summary>Gives login ids to the employees of the table (EmployeeId, Password, LevelID, UserName).</summary>
        public string InsertUser(DataTable users, string employeeIds)
        {
            return Execute(delegate(NpgsqlConnection connection)
            {
                foreach (DataRow row in users.Rows)
                {
                    // EmployeeId goes through ToString and int.Parse, so text and numeric cells
                    // both work, while LevelID uses Convert.ToInt32; a blank or null cell throws
                    // before its insert.
                    Command(connection, "insert into tblUsers(EmployeeId, UserName, Password, LevelId) values(@p0,@p1,@p2,@p3)", int.Parse(row["EmployeeId"].ToString()), row["UserName"], row["Password"], Convert.ToInt32(row["LevelID"])).ExecuteNonQuery();
                }
            });
        }

        /// <summary>The user of that login id: EmployeeId, Password, LevelId.</summary>
        public DataTable GetUser(string userName)
        {
            // An exact match on UserName; the table has no rows when no user has that login.
            return GetTable("select EmployeeId, Password, LevelId from tblUsers where UserName=@p0", userName);
        }

        public string UpdateUserPassword(int employeeId, string password, int levelId, string userName)
        {
            // The row is chosen by EmployeeId, so this also renames the login and changes its
            // level, not only the password.
            return Execute("update tblUsers set Password=@p0, LevelId=@p1, UserName=@p2 where EmployeeId=@p3", password, levelId, userName, employeeId);
        }

        public string DeleteUser(int employeeId)
        {
            return Execute("delete from tblUsers where EmployeeId=@p0", employeeId);
        }
        #endregion

        #region Staff working hours
        /// <summary>Runs the page's delete statement as given, then stores the rows, in one transaction.</summary>
        public string SaveStaffWorkingHours(string deleteQuery, DataTable workingHours)
        {
            return Execute(delegate(NpgsqlConnection connection)
            {
                // The caller's delete runs first on the same connection, so the inserts below
                // replace the rows it removed.
                Command(connection, deleteQuery).ExecuteNonQuery();
                foreach (DataRow row in workingHours.Rows)
                {
                    // Ids and allowances go through Convert.ToInt32, which throws on a DBNull
                    // cell; the time cells are passed as they are.
                    Command(connection, "insert into tblStaffWorkingHours(ShiftId, DayId, OnDutyTime, OffDutyTime, LateInAllowance, EarlyOutAllowance, LBOutTime, LBInTime, LBEarlyOutAllowance, LBLateInAllowance) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)",
                        Convert.ToInt32(row["ShiftId"]), Convert.ToInt32(row["DayId"]), row["OnDutyTime"], row["OffDutyTime"], Convert.ToInt32(row["LateInAllowance"]), Convert.ToInt32(row["EarlyOutAllowance"]),
                        row["LBOutTime"], row["LBInTime"], Convert.ToInt32(row["LBEarlyOutAllowance"]), Convert.ToInt32(row["LBLateInAllowance"])).ExecuteNonQuery();
                }
            });
        }

        /// <summary>Timings by shift and day, with the day's name (day 1 is Monday).</summary>
        public DataTable GetStaffWorkingHours()
        {
            // PostgreSQL arrays start at 1, so DayId 1 gives Monday and 7 Sunday; an id outside
            // 1–7 gives a null DayName rather than an error.
            return GetTable("select *, (array['Monday','Tuesday','Wednesday','Thursday','Friday','Saturday','Sunday'])[DayId] as DayName from tblStaffWorkingHours order by ShiftId, DayId");
        }

        public string DeleteShiftTime(int shiftId, int dayId)
        {
            return Execute("delete from tblStaffWorkingHours where ShiftId=@p0 and DayId=@p1", shiftId, dayId);
        }
        #endregion

        #region Fee types
        public DataTable GetFeeTypesByBatch(int courseId, int batch, int yearId)
        {
            // Fee types with YearId 0 apply to every year, so they come back for any yearId
            // together with those of that year.
            return GetTable("select FeeTypeId, FeeName, ParentId, AdmissionType, YearId from tblFeeTypes where CourseId=@p0 and Batch=@p1 and (YearId=0 or YearId=@p2) order by FeeTypeId", courseId, batch, yearId);
        }

        public DataTable GetSubFeeTypes(int parentId)
        {
            return GetTable("select FeeTypeId from tblFeeTypes where ParentId=@p0 order by FeeTypeId", parentId);
        }

        /// <summary>
        /// Main heads (no parent) of the course's fee types for the batch and year (0 = every year),
        /// with their due dates (dd/MM/yyyy) as applied: FeeTypeId, ParentId, RevenueName,
        /// SeatType, AdmissionType, DueDate.
        /// </summary>
        public DataTable GetFeeDueDates(int courseId, int batch, int yearId)
        {
            // The due-date year is tested inside the join, not in where, so a fee type with no due
            // date for that year still appears, with DueDate ''. A fee type of YearId 0 picks up
            // the due date stored under the year asked for.
            return GetTable("select f.FeeTypeId, f.ParentId, f.FeeName as RevenueName, coalesce(f.SeatType,'') as SeatType, f.AdmissionType, coalesce(to_char(d.DueDate,'DD/MM/YYYY'),'') as DueDate" +
                " from tblFeeTypes f left join tblFeeDueDates d on d.FeeTypeId=f.FeeTypeId and d.CourseId=f.CourseId and d.Batch=f.Batch and d.YearId=@p2" +
                " where f.CourseId=@p0 and f.Batch=@p1 and (f.YearId=0 or f.YearId=@p2) order by f.FeeTypeId", courseId, batch, yearId);
        }

        /// <summary>Applies the fee types of the table (with their due dates) to the course, year and batch; feeTypeIds lists them, as "4,7,0".</summary>
        public string ApplyStudentsFees(int courseId, int yearId, int batch, DataTable fees, string feeTypeIds, int academicYear)
        {
            return Execute(delegate(NpgsqlConnection connection)
            {
                // The list becomes an int array, so "4,7,0" gives {4, 7, 0}; a blank entry makes
                // int.Parse throw before anything is deleted.
                int[] ids = Array.ConvertAll(feeTypeIds.Split(','), int.Parse);
                // Only the listed types' due dates for this course, year and batch are removed,
                // through = any on the array; a table row whose FeeTypeID is not listed is
                // inserted without its earlier due dates being removed.
                Command(connection, "delete from tblFeeDueDates where CourseId=@p0 and YearId=@p1 and Batch=@p2 and FeeTypeId=any(@p3)", courseId, yearId, batch, ids).ExecuteNonQuery();
                foreach (DataRow row in fees.Rows)
                {
                    // Course, year, batch and academic year come from the arguments for every row;
                    // only FeeTypeID and DueDate are read from the table.
                    Command(connection, "insert into tblFeeDueDates(CourseId, YearId, Batch, FeeTypeId, DueDate, AcademicYear) values(@p0,@p1,@p2,@p3,@p4,@p5)",
                        courseId, yearId, batch, Convert.ToInt32(row["FeeTypeID"]), row["DueDate"], academicYear).ExecuteNonQuery();
                }
            });
        }

        /// <summary>Runs the batch of updates that the fee type mapping page builds.</summary>
        public string MapFeeTypesToMainHead(string batch)
        {
            // The whole text becomes one DO block, so all its statements reach the database as a
            // single statement.
            return ExecuteBatch(batch);
        }
        #endregion

        #region Students
        /// <summary>
        /// Students brought by agents, of a course, batch, branch and agent (0 = all of each): cid,
        /// coursename, branchid, branch, rollno, studentname, batch, agentid, agentname.
        /// </summary>
        public DataTable GetAgentStudents(int courseId, int batch, int branchId, int agentId)
        {
            // The agent join is inner, so students with no matching agent never appear; the branch
            // join is left, giving '' where the branch is missing. Each 0 argument turns its own
            // filter off.
            return GetTable("select s.CourseId as cid, c.CourseName, s.BranchId, coalesce(b.BranchName,'') as Branch, s.RollNo, s.StudentName, s.Batch, s.AgentId, a.AgentName" +
                " from tblStudents s join tblCourses c on c.CourseId=s.CourseId left join tblBranches b on b.BranchId=s.BranchId join tblAgents a on a.AgentId=s.AgentId" +
                " where (@p0=0 or s.CourseId=@p0) and (@p1=0 or s.Batch=@p1) and (@p2=0 or s.BranchId=@p2) and (@p3=0 or s.AgentId=@p3) order by s.CourseId, s.BranchId, s.RollNo", courseId, batch, branchId, agentId);
        }

        public DataSet GetDataforCasteExport()
        {
            // Students with a null caste form one group of their own, since group by puts all
            // nulls together; the same holds for the three exports below.
            return GetDataSet("select Caste, count(*) as Students from tblStudents group by Caste order by Caste");
        }

        public DataSet GetDataforRegionExport()
        {
            return GetDataSet("select Region, count(*) as Students from tblStudents group by Region order by Region");
        }

        public DataSet GetDataforStatusExport()
        {
            return GetDataSet("select Status, count(*) as Students from tblStudents group by Status order by Status");
        }

        public DataSet GetDataforCollegeExport()
        {
            return GetDataSet("select College, count(*) as Students from tblStudents group by College order by College");
        }
        #endregion

        #region Settings
        /// <summary>
        /// The column order here is the order of the '~'-joined fields of GetSettings. RemotePwd is
        /// written by SaveRemoteDetails but not listed, so GetSettings never returns it.
        /// </summary>
        private const string SettingColumns = "AttendanceType, AlertAttendance, RemoteIP, RemoteDB, RemoteUid, GSMPort, GSMBaudRate, GSMTimeOut, DBPath, FineAmount, FineDueDay, LateFine, AdmissionNo, ReceiptNo, ExamReceiptNo, ReceiptPrefix, CurrentAccNo, ACFromYear, ACToYear";

        /// <summary>
        /// The settings as one text, values joined by '~' in this order: attendance type, alert
        /// attendance percent, remote IP, remote database, remote user id, GSM port, baud rate,
        /// time-out, backup path, attendance fine, its due day, late fine, admission, receipt and
        /// exam receipt numbers, receipt prefix, account number, academic year from, to.
        /// </summary>
        public string GetSettings()
        {
            DataTable dt = GetTable("select " + SettingColumns + " from tblSettings");
            // Only the first row is read; a null table or no row gives "". A null column becomes
            // an empty field because DBNull prints as "", so a null RemoteIP leaves two '~' side
            // by side at that place.
            return dt == null || dt.Rows.Count == 0 ? "" : string.Join("~", dt.Rows[0].ItemArray);
        }

        private string SaveSettings(string assignments, params object[] values)
        {
            return Execute("update tblSettings set " + assignments, values);
        }

        public string SetAttendanceType(char attendanceType)
        {
            return SaveSettings("AttendanceType=@p0", attendanceType);
        }

        public string SetAttendance(byte alertPercent)
        {
            return SaveSettings("AlertAttendance=@p0", (int)alertPercent);
        }

        public string SaveRemoteDetails(string ipAddress, string dbName, string userId, string password)
        {
            return SaveSettings("RemoteIP=@p0, RemoteDB=@p1, RemoteUid=@p2, RemotePwd=@p3", ipAddress, dbName, userId, password);
        }

        public string SaveModemSettings(int port, int baudRate, int timeOut)
        {
            return SaveSettings("GSMPort=@p0, GSMBaudRate=@p1, GSMTimeOut=@p2", port, baudRate, timeOut);
        }

        public string SaveDBPath(string path)
        {
            return SaveSettings("DBPath=@p0", path);
        }

        public string UpdateAttendanceFine(int fineAmount, int dueDay, int lateFine)
        {
            return SaveSettings("FineAmount=@p0, FineDueDay=@p1, LateFine=@p2", fineAmount, dueDay, lateFine);
        }

        public string SetAdmissionNo(int admissionNo, int receiptNo, int examReceiptNo, string prefix, int currentAccNo)
        {
            return SaveSettings("AdmissionNo=@p0, ReceiptNo=@p1, ExamReceiptNo=@p2, ReceiptPrefix=@p3, CurrentAccNo=@p4", admissionNo, receiptNo, examReceiptNo, prefix, currentAccNo);
        }

        public string SaveAcadamicYear(int fromYear, int toYear)
        {
            return SaveSettings("ACFromYear=@p0, ACToYear=@p1", fromYear, toYear);
        }

        public void GetAcadamicYear(ref int fromYear, ref int toYear)
        {
            // coalesce turns null years into 0, so Convert.ToInt32 never meets a DBNull.
            DataTable dt = GetTable("select coalesce(ACFromYear,0), coalesce(ACToYear,0) from tblSettings");
            // With no settings row the ref arguments keep whatever values the caller passed in.
            if (dt != null && dt.Rows.Count > 0)
            {
                fromYear = Convert.ToInt32(dt.Rows[0][0]);
                toYear = Convert.ToInt32(dt.Rows[0][1]);
            }
        }

        /// <summary>Makes the marks table of a course, branch, semester and section; "" when done.</summary>
        public string CreateMarksTables(int courseId, int branchId, int semesterId, int sectionId)
        {
            return CreateTable("tblMarks", "RollNo varchar(20) not null, SubjectId int not null, InternalMarks int, ExternalMarks int, primary key (RollNo, SubjectId)", courseId, branchId, semesterId, sectionId);
        }

        /// <summary>Makes the attendance table of a course, branch, semester and section; "" when done.</summary>
        public string CreateAttendanceTables(int courseId, int branchId, int semesterId, int sectionId)
        {
            return CreateTable("tblAttendance", "RollNo varchar(20) not null, SubjectId int not null, AttendanceDate date not null, Present boolean not null, primary key (RollNo, SubjectId, AttendanceDate)", courseId, branchId, semesterId, sectionId);
        }

        private string CreateTable(string prefix, string columns, int courseId, int branchId, int semesterId, int sectionId)
        {
            // The table name is the prefix and the four ids joined by '_', so course 1, branch 2,
            // semester 3, section 4 give tblMarks_1_2_3_4. "if not exists" makes a repeat call
            // succeed without touching the columns of a table already there.
            string result = Execute("create table if not exists " + prefix + "_" + courseId + "_" + branchId + "_" + semesterId + "_" + sectionId + " (" + columns + ")");
            // Execute's "Success" is turned into "" for callers; any other text is passed back
            // unchanged.
            return result == "Success" ? "" : result;
        }

        /// <summary>Runs the batch of semester, batch and regulation statements that the settings page builds.</summary>
        public string UpdateSemesterBatchAndRegulation(string batch)
        {
            return ExecuteBatch(batch);
        }

        public DataTable GetBatchRegulationAnExamSystem(int courseId, int batch)
        {
            return GetTable("select CourseId, Batch, Regulation, ExamSystem from tblBatchRegulation where CourseId=@p0 and Batch=@p1", courseId, batch);
        }

        /// <summary>SMTP details of a module: SmtpAddress, SmtpUserId, SmtpPassword (as stored, encrypted).</summary>
        public DataTable GetSMTPDetails(char module)
        {
            return GetTable("select SmtpAddress, SmtpUserId, SmtpPassword from tblSMTPDetails where Module=@p0", module);
        }

        public string SaveSMTPDetails(string address, string userId, string password, char module)
        {
            // An upsert: when the module already has a row, on conflict updates its three columns
            // instead of adding a second row, which needs a unique constraint or key on Module.
            // The update part reuses @p1 to @p3 from the insert.
            return Execute("insert into tblSMTPDetails(Module, SmtpAddress, SmtpUserId, SmtpPassword) values(@p0,@p1,@p2,@p3) on conflict (Module) do update set SmtpAddress=@p1, SmtpUserId=@p2, SmtpPassword=@p3", module, address, userId, password);
        }
        #endregion

        #region SQL Server batches
        /// <summary>
        /// Runs a batch written for SQL Server (statements one after another, no separators, and
        /// "if condition statement else statement") on PostgreSQL, as one DO block.
        /// </summary>
        private string ExecuteBatch(string batch)
        {
            // The rewrite yields one DO block, which goes to Execute as a single statement.
            return Execute(ToPlpgsql(batch));
        }

        /// <summary>
        /// Splits the batch into statements and rebuilds it as PL/pgSQL: "update a set x=1 if
        /// exists(select 1) update b set y=2 else insert into c values(1)" splits into update, if,
        /// update, else and insert parts and becomes "DO $cap$ BEGIN update a set x=1; IF
        /// exists(select 1) THEN update b set y=2; ELSE insert into c values(1); END IF; END
        /// $cap$;".
        /// </summary>
        private static string ToPlpgsql(string batch)
        {
            // Split before each statement keyword that stands outside quoted text.
            List<string> parts = new List<string>();
            // start marks where the current part begins; a part runs up to the next statement
            // keyword.
            int start = 0;
            // Each quote flips the flag, so a doubled quote inside a literal, as in 'it''s', flips
            // twice and leaves the state as it was.
            bool quoted = false;
            for (int i = 0; i < batch.Length; i++)
            {
                if (batch[i] == '\'')
                {
                    quoted = !quoted;
                }
                else if (!quoted && (i == 0 || !char.IsLetterOrDigit(batch[i - 1])) && StartsStatement(batch, i) && batch.Substring(start, i - start).Trim() != "")
                {
                    // A split needs an unquoted keyword at the start of a word and some text since
                    // the last split; that last test keeps a batch that opens with a keyword from
                    // producing an empty first part.
                    parts.Add(batch.Substring(start, i - start).Trim());
                    // The keyword stays at the front of the next part, where Keyword reads it
                    // later.
                    start = i;
                }
            }
            // Whatever follows the last keyword is always added as the final part.
            parts.Add(batch.Substring(start).Trim());

            StringBuilder body = new StringBuilder();
            for (int i = 0; i < parts.Count; i++)
            {
                // Empty parts are skipped; one only arises when the batch is blank.
                if (parts[i] == "")
                {
                    continue;
                }
                // An if takes the following part as its single THEN statement; the condition is
                // the if part minus its first two letters, the word itself.
                if (Keyword(parts[i]) == "if")
                {
                    // parts[++i] moves the index onto the THEN statement, so the else check below
                    // looks one part further on.
                    body.Append("IF " + parts[i].Substring(2) + " THEN " + parts[++i] + ";");
                    // The else must be the very next part and needs one more part after it: with
                    // parts if, update, else, insert the insert becomes the ELSE branch; without
                    // an else only END IF follows.
                    if (i + 2 < parts.Count && Keyword(parts[i + 1]) == "else")
                    {
                        body.Append(" ELSE " + parts[i + 2] + ";");
                        // Steps past the else marker and its statement so the loop resumes after
                        // them.
                        i += 2;
                    }
                    body.Append(" END IF; ");
                }
                else
                {
                    // Every other part gets a semicolon, since PL/pgSQL ends each statement with
                    // one.
                    body.Append(parts[i] + "; ");
                }
            }
            // The named dollar tag lets the statements hold $$ and single quotes without ending
            // the block.
            return "DO $cap$ BEGIN " + body + "END $cap$;";
        }

        private static bool StartsStatement(string batch, int index)
        {
            // Only these five words start a part; select and all other words stay inside the
            // current part, so a subquery in a condition doesn't split it.
            foreach (string keyword in new string[] { "update", "insert", "delete", "if", "else" })
            {
                int end = index + keyword.Length;
                // Compares without regard to case and then needs a non-letter, non-digit after the
                // word, so 'Update' starts a part but 'updated' or 'ifnull' don't; the caller
                // checks the character before.
                if (end <= batch.Length && string.Compare(batch, index, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (end == batch.Length || !char.IsLetterOrDigit(batch[end])))
                {
                    return true;
                }
            }
            return false;
        }

        private static string Keyword(string statement)
        {
            int end = 0;
            // Reads the leading letters only, so "if(x)" and "IF x" both give "if".
            while (end < statement.Length && char.IsLetter(statement[end]))
            {
                end++;
            }
            return statement.Substring(0, end).ToLowerInvariant();
        }
        #endregion
    }
}
