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
