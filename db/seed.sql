-- A first course with its branches, years and semesters, a department, and the fixed lists.
insert into tblCourses(CourseName) values ('B.Tech'), ('MBA');
insert into tblBranches(CourseId, BranchName) values (1, 'Computer Science'), (1, 'Electronics');
insert into tblYears(CourseId, YearName) values (1, 'I Year'), (1, 'II Year'), (2, 'I Year');
insert into tblSemesters(CourseId, YearId, SemesterName, Regulation) values (1, 1, 'I-I', 'R13'), (1, 1, 'I-II', 'R13'), (1, 2, 'II-I', 'R13'), (1, 2, 'II-II', 'R13'), (2, 3, 'I', 'R13');
insert into tblDepartments(DepartmentName) values ('Computer Science');
insert into tblLabs(LabName, DepartmentId) values ('Programming Lab', 1);
insert into tblElectiveAreas(ElectiveArea) values ('Finance'), ('Marketing');
insert into tblSeatTypes(SeatType, SeatTypeValue) values ('Direct', 'D'), ('Lateral', 'L');
insert into tblSubjects(SubjectCode, CourseId, BranchId, SemesterId, SubjectName, SubjectType, Regulation)
    values ('CSL1', 1, 1, 1, 'Programming Lab', 'L', 'R13'), ('ECL1', 1, 2, 1, 'Circuits Lab', 'L', 'R13');
insert into tblUserLevels(LevelName) values ('Administrator'), ('Staff');
-- The first user: login admin, password admin123 (stored as General.EncryptFromBase64String makes it).
insert into tblEmployees(EmployeeCode, EmployeeName, DepartmentId, EmployeeType) values ('E001', 'Site Administrator', 1, 'T');
-- Employees without a login, to be given one on the users page.
insert into tblEmployees(EmployeeCode, EmployeeName, DepartmentId, EmployeeType) values ('E002', 'Lecturer One', 1, 'T'), ('E003', 'Lecturer Two', 1, 'T');
insert into tblUsers(EmployeeId, UserName, Password, LevelId) values (1, 'admin', 'JQEFFCt8iJncdj5xZ7lkW7UzW9p9FaDNAEDLi8Q3Tig=', 1);
-- Fee types of B.Tech's 2026 batch (admission type A = all, D direct, L lateral; year 0 = every year), agents and students.
insert into tblFeeTypes(FeeName, CourseId, Batch, YearId, AdmissionType, SeatType) values ('Tuition Fee', 1, 2026, 0, 'A', null),
    ('Lab Fee', 1, 2026, 1, 'A', null), ('Library Fee', 1, 2026, 0, 'D', null), ('Bridge Course Fee', 1, 2026, 1, 'L', 'Management'), ('Special Fee', 1, 2026, 0, 'A', null);
insert into tblAgents(AgentName) values ('Sri Consultants'), ('Vidya Agency');
insert into tblStudents(RollNo, StudentName, CourseId, BranchId, Batch, AgentId, Caste, Region, Status, College) values
    ('26CS01', 'Anil Kumar', 1, 1, 2026, 1, 'OC', 'Andhra', 'Studying', 'Main Campus'),
    ('26EC01', 'Bhavya Sri', 1, 2, 2026, 2, 'BC', 'Telangana', 'Studying', 'Main Campus'),
    ('26MB01', 'Chandra Rao', 2, null, 2026, 1, 'BC', 'Andhra', 'Studying', 'City Campus'),
    ('26CS02', 'Divya Reddy', 1, 1, 2026, null, 'SC', 'Andhra', 'Discontinued', 'Main Campus');
-- The one row of settings.
insert into tblSettings(AttendanceType, AlertAttendance) values ('D', 75);
