-- CAP admin tables (PostgreSQL). Run on an empty database; seed.sql then adds the first data.
create table tblCourses (CourseId serial primary key, CourseName varchar(100) not null);
create table tblBranches (BranchId serial primary key, CourseId int not null references tblCourses, BranchName varchar(100) not null);
create table tblYears (YearId serial primary key, CourseId int not null references tblCourses, YearName varchar(50) not null);
create table tblSemesters (SemesterId serial primary key, CourseId int not null references tblCourses, YearId int not null references tblYears,
    SemesterName varchar(50) not null, Batch int default 0, Regulation varchar(15), accyear int);
create table tblDepartments (DepartmentId serial primary key, DepartmentName varchar(100) not null);
create table tblElectiveAreas (ElectiveId serial primary key, ElectiveArea varchar(100) not null);
create table tblSeatTypes (SeatType varchar(50) not null, SeatTypeValue char(1) primary key);
create table tblSeats (SNo serial primary key, CourseId int not null, BranchId int not null default 0, AdmissionType char(1) not null,
    ConvenerSeats int not null default 0, ManagementSeats int not null default 0);
create table tblSubjects (SubjectId serial primary key, SubjectCode varchar(20) not null, CourseId int, BranchId int default 0, SemesterId int,
    SubjectName varchar(200) not null, ShortForm varchar(50), SubjectType char(1), Credits numeric(5,2), SessionsPerWeek int, NoOfUnits int,
    LabId int, Regulation varchar(15), ElectiveId int default 0, intmaxmarks int default 0, intpassmarks int default 0,
    totalintmaxmarks int default 0, totalintpassmarks int default 0, extmaxmarks int default 0, extpassmarks int default 0,
    fullmaxmarks int default 0, totalpassmarks int default 0, displayorder int default 0);
create table tblClassRooms (RoomId serial primary key, RoomNo varchar(20) not null, CourseId int not null, YearId int, BranchId int default 0,
    SectionId int default 1, Benches int, BenchRows int, BenchColumns int);
create table tblLabRooms (RoomNo varchar(20) not null, CourseId int not null, SubjectCode varchar(20) not null);
create table tblEvents (SerialNo serial primary key, EventDate date not null, EventTime varchar(50), EventName varchar(300) not null);
create table tblNewsEvents (Slno serial primary key, EventDesc text not null);
create table tblUserLevels (LevelId serial primary key, LevelName varchar(50) not null);
create table tblEmployees (EmployeeId serial primary key, EmployeeCode varchar(20) not null, EmployeeName varchar(100) not null,
    DepartmentId int references tblDepartments, EmployeeType char(1) not null default 'T');
create table tblUsers (EmployeeId int primary key references tblEmployees, UserName varchar(20) not null unique, Password varchar(200) not null,
    LevelId int references tblUserLevels);
create table tblStaffLogins (EmployeeId int not null references tblEmployees, LogDate date not null, LogTime time not null);
create table tblFeeTypes (FeeTypeId serial primary key, FeeName varchar(100) not null, ParentId int, CourseId int not null, Batch int not null,
    YearId int not null default 0, AdmissionType char(1) not null default 'A', SeatType varchar(50));
create table tblHolidays (HolidayId serial primary key, HolidayName varchar(100) not null, HolidayDate date not null, NoOfDays int not null default 1);
create table tblStaffWorkingHours (ShiftId int not null, DayId int not null, OnDutyTime varchar(10), OffDutyTime varchar(10),
    LateInAllowance int, EarlyOutAllowance int, LBOutTime varchar(10), LBInTime varchar(10), LBEarlyOutAllowance int, LBLateInAllowance int,
    primary key (ShiftId, DayId));
create table tblLabs (LabId serial primary key, LabName varchar(100) not null, DepartmentId int references tblDepartments);
create table tblAcademicCalendar (CourseId int not null, SemesterId int not null, InstructionId int not null, StartDate date, EndDate date,
    InstructionDescription varchar(200), primary key (SemesterId, InstructionId));
create table tblFeeDueDates (CourseId int not null, YearId int not null, Batch int not null, FeeTypeId int not null references tblFeeTypes,
    DueDate date, AcademicYear int, primary key (CourseId, YearId, Batch, FeeTypeId));
create table tblAgents (AgentId serial primary key, AgentName varchar(100) not null);
create table tblStudents (StudentId serial primary key, RollNo varchar(20) not null, StudentName varchar(100) not null, CourseId int not null references tblCourses,
    BranchId int references tblBranches, Batch int not null, AgentId int references tblAgents, Caste varchar(20), Region varchar(50), Status varchar(20), College varchar(100));
create table tblSettings (AttendanceType char(1), AlertAttendance int, RemoteIP varchar(50), RemoteDB varchar(50), RemoteUid varchar(50), RemotePwd varchar(50),
    GSMPort int, GSMBaudRate int, GSMTimeOut int, DBPath varchar(260), FineAmount int, FineDueDay int, LateFine int, AdmissionNo int, ReceiptNo int,
    ExamReceiptNo int, ReceiptPrefix varchar(10), CurrentAccNo int, ACFromYear int, ACToYear int);
create table tblRollNumbers (RollNo varchar(20) not null, SemesterId int not null, AcadamicBatch int);
create table tblCourseAndBatch (CourseId int not null, Batch int not null, YearId int not null, AccYear int);
create table tblBatchRegulation (CourseId int not null, Batch int not null, Regulation varchar(15), ExamSystem char(1), primary key (CourseId, Batch));
create table tblSMTPDetails (Module char(1) primary key, SmtpAddress varchar(100), SmtpUserId varchar(100), SmtpPassword varchar(200));
