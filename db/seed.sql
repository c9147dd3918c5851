-- A first course with its branches, years and semesters, a department, and the fixed lists.
insert into tblCourses(CourseName) values ('B.Tech'), ('MBA');
insert into tblBranches(CourseId, BranchName) values (1, 'Computer Science'), (1, 'Electronics');
insert into tblYears(CourseId, YearName) values (1, 'I Year'), (1, 'II Year'), (2, 'I Year');
insert into tblSemesters(CourseId, YearId, SemesterName) values (1, 1, 'I-I'), (1, 1, 'I-II'), (1, 2, 'II-I'), (1, 2, 'II-II'), (2, 3, 'I');
insert into tblDepartments(DepartmentName) values ('Computer Science');
insert into tblElectiveAreas(ElectiveArea) values ('Finance'), ('Marketing');
insert into tblSeatTypes(SeatType, SeatTypeValue) values ('Convener', 'C'), ('Management', 'M');
insert into tblUserLevels(LevelName) values ('Administrator'), ('Staff');
