-- Sample data of the examinations site, loaded after schema.sql into a fresh database.

insert into tblcourses values (1, 'B.Tech'), (2, 'MBA');
insert into tblbranches values
  (1, 1, 'Computer Science', 'CS'),
  (2, 1, 'Electronics', 'EC'),
  (3, 2, '', null);
insert into tblregulations values
  (1, '09', 'M', null), (1, '13', 'M', null), (1, '15', 'G', 'CBCS2015'), (2, '13', 'M', null);
insert into tblbatches values (1, 2009, '09'), (1, 2014, '13'), (1, 2015, '13'), (1, 2016, '15'), (2, 2015, '13');
insert into tblsemesters values
  (1, 1, 'Semester 1', 2016), (1, 2, 'Semester 2', null), (1, 3, 'Semester 3', 2015), (1, 4, 'Semester 4', null),
  (1, 5, 'Semester 5', 2014), (2, 1, 'Semester 1', 2015);

-- subjects: id, course, branch, semester, regulation, code, name, short form, type, lookup, credits,
--           int max, int pass, ext max, ext pass, total max, total pass
insert into tblsubjects values
  (101, 1, 1, 3, '13', 'CS301', 'Data Structures', 'DS', 'T', 'N', 4, 25, 10, 75, 30, 100, 40),
  (102, 1, 1, 3, '13', 'CS302', 'Digital Logic', 'DL', 'T', 'N', 4, 25, 10, 75, 30, 100, 40),
  (103, 1, 1, 3, '13', 'CS303', 'Discrete Mathematics', 'DM', 'T', 'N', 3, 25, 10, 75, 30, 100, 40),
  (104, 1, 1, 3, '09', 'CS3A1', 'Data Structures (R09)', 'DS9', 'T', 'N', 4, 25, 10, 75, 30, 100, 40),
  (201, 1, 2, 3, '13', 'EC301', 'Signals and Systems', 'SS', 'T', 'N', 4, 25, 10, 75, 30, 100, 40);

-- students: id, roll no, name, course, branch, batch, section, mobile, caste
insert into tblstudents values
  (1, '15A01', 'Anil Kumar', 1, 1, 2015, 1, '9000000001', 'OC'),
  (2, '15A02', 'Bhavana Rao', 1, 1, 2015, 1, '9000000002', 'BC'),
  (3, '15A03', 'Chaitanya Reddy', 1, 1, 2015, 1, '9000000003', 'OC'),
  (4, '15A04', 'Divya Sree', 1, 1, 2015, 2, '9000000004', 'SC'),
  (5, '15A05', 'Eswar Prasad', 1, 1, 2015, 2, '9000000005', 'BC'),
  (6, '15A06', 'Farhana Begum', 1, 1, 2015, 2, '9000000006', 'OC'),
  (7, '15A07', 'Gopi Krishna', 1, 1, 2015, 2, '9000000007', 'BC'),
  (8, '15B01', 'Harika Devi', 1, 2, 2015, 1, '9000000008', 'OC');

-- exam sessions and the seating plan: Data Structures in sets 1-4 (present, absent, not marked),
-- Digital Logic in set 1 with one student, Discrete Mathematics not seated
insert into tblclassrooms values ('R101', 'T'), ('R102', 'T'), ('LAB1', 'L');
insert into tblexams values (1, 1, 3, 'R', 'B.Tech Semester 3 Regular Examinations');
insert into tblexamschedule values (1, 1, '2016-11-21', '10:00', '13:00'), (2, 1, '2016-11-23', '10:00', '13:00');
insert into tblexamschedulesubjects values (1, 101), (2, 102);
insert into tblseatingplandetails values
  (1, 1, 'R101', 1, 101, 1, 1, 5001, 0),
  (1, 2, 'R101', 2, 101, 1, 0, null, null),
  (1, 3, 'R101', 3, 101, 2, 1, 5003, 1),
  (1, 4, 'R101', 4, 101, 2, null, null, null),
  (1, 5, 'R101', 5, 101, 3, 1, 5005, 0),
  (1, 6, 'R101', 6, 101, 4, 0, null, null),
  (1, 7, 'R101', 7, 101, 4, 1, 5007, 2),
  (2, 1, 'R102', 3, 102, 1, 1, 6001, 0);
alter sequence tblexams_examid_seq restart with 2;
alter sequence tblexamschedule_serialno_seq restart with 3;

-- backlogs: marks of semesters 1 and 2 of the 2015 Computer Science class and of a 2014 student.
-- 15A01 has backlogs in two semesters; 15A01 and 15A02 cleared Physics at the supplementary exam; 15A03 has none.
insert into tblcourses values (3, 'M.Tech');
insert into tblbranches values (4, 3, 'VLSI Design', 'VL');
insert into tblregulations values (3, '13', 'M', null);
insert into tblsemesters values (3, 1, 'Semester 1', null);
insert into tblsubjects values
  (111, 1, 1, 1, '13', 'CS101', 'Mathematics I', 'M1', 'T', 'N', 4, 25, 10, 75, 30, 100, 40),
  (112, 1, 1, 1, '13', 'CS102', 'Physics', 'PHY', 'T', 'N', 3, 25, 10, 75, 30, 100, 40),
  (121, 1, 1, 2, '13', 'CS201', 'Mathematics II', 'M2', 'T', 'N', 4, 25, 10, 75, 30, 100, 40),
  (122, 1, 1, 2, '13', 'CS202', 'Programming in C', 'PC', 'T', 'N', 4, 25, 10, 75, 30, 100, 40);
insert into tblstudents values (9, '14A01', 'Indira Priya', 1, 1, 2014, 1, '9000000009', 'ST');
insert into tblexamheld values
  (1, 1, 2015, 1, 'R', 11, 2015), (2, 1, 2015, 1, 'S', 5, 2016), (3, 1, 2015, 2, 'R', 5, 2016),
  (4, 1, 2014, 1, 'R', 11, 2014);
alter sequence tblexamheld_heldserialno_seq restart with 5;
-- marks: student, subject, semester, internal, external, grade, credits, result, sitting
insert into tblmarks values
  (1, 111, 1, 12, 20, null, 0, 'F', 1), (1, 112, 1, 20, 45, null, 3, 'P', 2),
  (1, 121, 2, 10, 15, null, 0, 'F', 3), (1, 122, 2, 11, 22, null, 0, 'F', 3),
  (2, 111, 1, 20, 55, null, 4, 'P', 1), (2, 112, 1, 18, 41, null, 3, 'P', 2),
  (2, 121, 2, 21, 60, null, 4, 'P', 3), (2, 122, 2, 19, 48, null, 4, 'P', 3),
  (3, 111, 1, 22, 62, null, 4, 'P', 1), (3, 112, 1, 23, 58, null, 3, 'P', 1),
  (3, 121, 2, 24, 66, null, 4, 'P', 3), (3, 122, 2, 20, 57, null, 4, 'P', 3),
  (9, 111, 1, 9, -1, null, 0, 'F', 4);
-- supplementary attempts: student, subject, marks, sitting
insert into tblsupplymarks values (1, 111, 20, 1), (1, 112, 24, 1), (2, 112, 25, 1), (9, 111, -1, 4);

-- betterment: the CBCS2015 first semester (finalother 'Y') with five subjects, one of them a look-up subject;
-- the regulation 13 third semester of Computer Science has finalother 'N'
insert into tblsubjects values
  (131, 1, 1, 1, '15', 'CS1501', 'Engineering Mathematics', 'EM', 'T', 'N', 4, 30, 12, 70, 28, 100, 40),
  (132, 1, 1, 1, '15', 'CS1502', 'Engineering Chemistry', 'EC', 'T', 'N', 3, 30, 12, 70, 28, 100, 40),
  (133, 1, 1, 1, '15', 'CS1503', 'English', 'ENG', 'T', 'Y', 2, 30, 12, 70, 28, 100, 40),
  (134, 1, 1, 1, '15', 'CS1504', 'Problem Solving', 'PS', 'T', 'N', 4, 30, 12, 70, 28, 100, 40),
  (135, 1, 1, 1, '15', 'CS1505', 'Engineering Drawing', 'ED', 'T', 'N', 3, 30, 12, 70, 28, 100, 40);
insert into tblsemesterdetails values (1, 1, 1, 1, 'Y'), (2, 1, 1, 3, 'N');
alter sequence tblsemesterdetails_id_seq restart with 3;

-- exam time table: Mid Term Examination I of the third semester on three dates, two sessions on the second;
-- Electronics writes nothing in the first session of the second date
insert into tblsubjects values
  (105, 1, 1, 3, '13', 'CS304', 'Computer Organization', 'CO', 'T', 'N', 3, 25, 10, 75, 30, 100, 40),
  (202, 1, 2, 3, '13', 'EC302', 'Electronic Circuits', 'ECI', 'T', 'N', 4, 25, 10, 75, 30, 100, 40),
  (203, 1, 2, 3, '13', 'EC303', 'Network Theory', 'NT', 'T', 'N', 3, 25, 10, 75, 30, 100, 40);
insert into tblexams values (2, 1, 3, 'I', 'Mid Term Examination I'), (3, 1, 3, 'I', 'Mid Term Examination II');
insert into tblexamschedule values
  (3, 2, '2016-09-05', '10:00', '12:00'), (4, 2, '2016-09-06', '10:00', '12:00'),
  (5, 2, '2016-09-06', '14:00', '16:00'), (6, 2, '2016-09-07', '10:00', '12:00');
insert into tblexamschedulesubjects values (3, 101), (3, 201), (4, 102), (5, 103), (5, 202), (6, 105), (6, 203);
alter sequence tblexams_examid_seq restart with 4;
alter sequence tblexamschedule_serialno_seq restart with 7;

-- external attendance: room R102 on 25/11/2016 at 2 PM seats four candidates of two subjects, none marked yet
insert into tblexamschedule values (7, 1, '2016-11-25', '14:00', '17:00');
insert into tblexamschedulesubjects values (7, 105), (7, 201);
insert into tblseatingplandetails values
  (7, 1, 'R102', 1, 105, 1, null, null, null),
  (7, 2, 'R102', 8, 201, 1, null, null, null),
  (7, 3, 'R102', 2, 105, 2, null, null, null),
  (7, 4, 'R102', 3, 105, 2, null, null, null);
alter sequence tblexamschedule_serialno_seq restart with 8;

-- lab award list: two labs in the third semester of Computer Science, a 2014 student failed in one of them,
-- and the semester's regular exam held in November 2016
insert into tblsubjects values
  (106, 1, 1, 3, '13', 'CS305', 'Data Structures Lab', 'DSL', 'L', 'N', 2, 25, 10, 50, 25, 75, 35),
  (107, 1, 1, 3, '13', 'CS306', 'Digital Logic Lab', 'DLL', 'L', 'N', 2, 25, 10, 50, 25, 75, 35);
insert into tblexamheld values (5, 1, 2015, 3, 'R', 11, 2016);
alter sequence tblexamheld_heldserialno_seq restart with 6;
insert into tblmarks values (9, 106, 3, 12, 10, null, 0, 'F', 4);

-- toppers: the 2024 batch (not yet in a semester), students of two branches and two categories, with first-semester
-- marks; 24A04 has none
insert into tblbatches values (1, 2024, '15');
insert into tblsubjects values
  (211, 1, 2, 1, '15', 'EC1501', 'Engineering Physics', 'EP', 'T', 'N', 4, 30, 12, 70, 28, 100, 40),
  (212, 1, 2, 1, '15', 'EC1502', 'Basic Electrical Engineering', 'BEE', 'T', 'N', 3, 30, 12, 70, 28, 100, 40);
insert into tblstudents values
  (10, '24A01', 'Jyothi Lakshmi', 1, 1, 2024, 1, '9000000010', 'OC'),
  (11, '24A02', 'Kiran Kumar', 1, 1, 2024, 1, '9000000011', 'BC'),
  (12, '24A03', 'Lavanya Devi', 1, 1, 2024, 2, '9000000012', 'BC'),
  (13, '24A04', 'Mahesh Babu', 1, 1, 2024, 2, '9000000013', 'OC'),
  (14, '24B01', 'Naveen Chandra', 1, 2, 2024, 1, '9000000014', 'OC'),
  (15, '24B02', 'Padmaja Rani', 1, 2, 2024, 1, '9000000015', 'BC');
insert into tblexamheld values (6, 1, 2024, 1, 'R', 2, 2025);
alter sequence tblexamheld_heldserialno_seq restart with 7;
insert into tblmarks values
  (10, 131, 1, 25, 60, null, 4, 'P', 6), (10, 132, 1, 24, 58, null, 3, 'P', 6),
  (11, 131, 1, 28, 66, null, 4, 'P', 6), (11, 132, 1, 27, 63, null, 3, 'P', 6),
  (12, 131, 1, 15, 40, null, 4, 'P', 6), (12, 132, 1, 14, 38, null, 3, 'P', 6),
  (14, 211, 1, 26, 62, null, 4, 'P', 6), (14, 212, 1, 25, 61, null, 3, 'P', 6),
  (15, 211, 1, 20, 50, null, 4, 'P', 6), (15, 212, 1, 21, 44, null, 3, 'P', 6);

-- internal max marks: two internal exams, some marks stored for the third semester of Computer Science
insert into tblexamnames values (1, 'Mid Term I'), (2, 'Mid Term II');
insert into tblinternalmaxmarks values (101, 1, 20, 8), (101, 2, 20, 8), (102, 1, 25, 10);

-- student supply marks: grades of regulations 13 and 15, and 14A02 with a marks semester (Mathematics I failed)
-- and a grade semester; 09A01 (passed out, no marks stored) is the one the tests update
insert into tblgrades (courseid, regulation, gradeletter, gradepoints) values
  (1, '13', 'O', 10), (1, '13', 'A', 9), (1, '13', 'B', 8), (1, '13', 'C', 7), (1, '13', 'F', 0), (1, '13', 'AB', 0),
  (1, '15', 'O', 10), (1, '15', 'A', 9), (1, '15', 'B', 8), (1, '15', 'C', 7), (1, '15', 'F', 0), (1, '15', 'AB', 0);
insert into tblstudents values
  (16, '14A02', 'Ramya Krishna', 1, 1, 2014, 1, '9000000016', 'OC'), (17, '09A01', 'Sai Teja', 1, 1, 2009, 1, '9000000017', 'BC');
insert into tblexamheld values (7, 1, 2014, 2, 'R', 5, 2015);
alter sequence tblexamheld_heldserialno_seq restart with 8;
insert into tblmarks values
  (16, 111, 1, 11, 18, null, 0, 'F', 4), (16, 112, 1, 21, 52, null, 3, 'P', 4),
  (16, 121, 2, null, null, 'A', 4, 'P', 7), (16, 122, 2, null, null, 'B', 4, 'P', 7);
insert into tblsupplymarks values (16, 111, 18, 4);

-- exam fee dues: the fee structure (per-student rates of the earlier layouts, per-semester regular fees, supply slabs),
-- regular and supply fee calls, and payments: 15A01 and 15A02 paid the regular fee; 15A01 paid the first semester's
-- supply fee (150) and part of the second's (100)
insert into tblexamfeestructure values
  (1, 'R', 'F', null, null, 0, 0, 0, 0, 0, 600), (1, 'R', 'O', null, null, 0, 0, 0, 0, 0, 700),
  (1, 'R', null, null, 1, 0, 0, 650, 0, 0, null), (1, 'R', null, null, 3, 0, 0, 750, 0, 0, null),
  (1, 'R', null, null, 5, 0, 0, 800, 0, 0, null),
  (1, 'S', 'F', null, null, 0, 0, 150, 0, 4, 500), (1, 'S', 'O', null, null, 0, 0, 200, 0, 4, 700),
  (1, 'S', null, 1, 1, 1, 2, 300, 0, 0, null), (1, 'S', null, 1, 1, 3, 10, 500, 0, 0, null),
  (1, 'S', null, 1, 3, 1, 2, 350, 0, 0, null), (1, 'S', null, 1, 3, 3, 10, 600, 0, 0, null);
insert into tblexamfeenotifications values (1, 1, 3, 'R'), (2, 2, 3, 'R'), (3, 1, 1, 'S'), (4, 1, 2, 'S');
alter sequence tblexamfeenotifications_slno_seq restart with 5;
insert into tblexamfeepayments values (1, 1, 750), (2, 1, 750), (1, 3, 150), (1, 4, 100);

-- internal marks report: Mid Term I of the first semester (regulation 13), 15A03 absent in Physics; 15A04 is of section 2
insert into tblinternalmarks values
  (1, 111, 1, 18, 1), (1, 112, 1, 20, 1), (2, 111, 1, 22, 1), (2, 112, 1, 19, 1),
  (3, 111, 1, 15, 1), (3, 112, 1, -1, 1), (4, 111, 1, 24, 1), (4, 112, 1, 21, 1);
