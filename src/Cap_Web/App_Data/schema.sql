-- Database of the examinations site (PostgreSQL 15): every table the DAL and the pages' SQL use.
-- Courses, branches, regulations, batches, semesters
CREATE TABLE tblcourses (
  courseid    smallint     PRIMARY KEY CHECK (courseid BETWEEN 1 AND 255),     -- byte in callers
  coursename  varchar(100) NOT NULL);

CREATE TABLE tblbranches (
  branchid    smallint     PRIMARY KEY,
  courseid    smallint     NOT NULL REFERENCES tblcourses,
  branchname  varchar(100) NOT NULL DEFAULT ''                  -- '' = course without branches (fee lists, past performance)
              CHECK (position('''' IN branchname) = 0),         -- used inside the filter "Branch='...'" (timetable)
  branchcode  varchar(10)  NULL);                               -- printed on the lab attendance sheet (D13)

CREATE TABLE tblregulations (
  courseid           smallint    NOT NULL REFERENCES tblcourses,
  regulation         varchar(10) NOT NULL,                      -- code; D-Form prints 'R' || code; 'SS' may exist
  examsystem         char(1)     NOT NULL CHECK (examsystem IN ('M','G')),  -- marks or grades
  regulationtypecode varchar(20) NULL,                          -- 'CBCS2015' switches GetBetterment's option set
  PRIMARY KEY (courseid, regulation));

CREATE TABLE tblbatches (                                       -- admission batches and their regulation
  courseid    smallint    NOT NULL,
  batch       smallint    NOT NULL,                             -- admission year
  regulation  varchar(10) NOT NULL,
  PRIMARY KEY (courseid, batch),
  FOREIGN KEY (courseid, regulation) REFERENCES tblregulations);

CREATE TABLE tblsemesters (                                     -- semester numbers a course has (§2)
  courseid     smallint    NOT NULL REFERENCES tblcourses,
  semesterid   smallint    NOT NULL CHECK (semesterid >= 0),    -- 0 and 1 = first year; no 0 for batches up to 2009
  semestername varchar(50) NOT NULL,                            -- reads 'Semester N' (timetable heading, 'Sem' abbreviation)
  batch        smallint    NULL,                                -- the batch now in this semester; NULL = none
  PRIMARY KEY (courseid, semesterid),
  UNIQUE (courseid, batch),
  FOREIGN KEY (courseid, batch) REFERENCES tblbatches);

CREATE TABLE tblsemesterdetails (                               -- class-semester record: GetSemesterDetailsById, semReg
  id          serial   PRIMARY KEY,                             -- betterment.2 query string semId
  courseid    smallint NOT NULL,
  branchid    smallint NOT NULL REFERENCES tblbranches,
  semesterid  smallint NOT NULL,
  finalother  char(1)  NOT NULL DEFAULT 'N' CHECK (finalother IN ('Y','N')),  -- semReg.FinalOther
  UNIQUE (courseid, branchid, semesterid),
  FOREIGN KEY (courseid, semesterid) REFERENCES tblsemesters);

-- Subjects, students, grades, faculty
CREATE TABLE tblsubjects (
  subjectid         smallint     PRIMARY KEY,                   -- Convert.ToInt16 in callers
  courseid          smallint     NOT NULL,
  branchid          smallint     NOT NULL REFERENCES tblbranches,
  semesterid        smallint     NOT NULL,
  regulation        varchar(10)  NOT NULL,
  subjectcode       varchar(20)  NOT NULL
                    CHECK (position('~' IN subjectcode) = 0),   -- D-Form splits "code~regulation"
  subjectname       varchar(100) NOT NULL,
  shortform         varchar(20)  NOT NULL,                      -- import sheet headers, analysis subject name
  subjecttype       char(1)      NOT NULL DEFAULT 'T',          -- 'L' = laboratory (labawardlist)
  islookup          char(1)      NOT NULL DEFAULT 'N' CHECK (islookup IN ('Y','N')),  -- GetBetterment
  credits           smallint     NOT NULL DEFAULT 0,
  totalintmaxmarks  smallint     NOT NULL DEFAULT 0,
  totalintpassmarks smallint     NOT NULL DEFAULT 0,
  extmaxmarks       smallint     NOT NULL DEFAULT 0,
  extpassmarks      smallint     NOT NULL DEFAULT 0,
  totalmaxmarks     smallint     NOT NULL DEFAULT 0,
  totalpassmarks    smallint     NOT NULL DEFAULT 0,
  UNIQUE (branchid, regulation, semesterid, subjectcode),
  FOREIGN KEY (courseid, semesterid) REFERENCES tblsemesters,
  FOREIGN KEY (courseid, regulation) REFERENCES tblregulations);

CREATE TABLE tblstudents (
  studentid    integer      PRIMARY KEY,
  rollno       varchar(20)  NOT NULL UNIQUE                     -- hall-ticket number
               CHECK (position('''' IN rollno) = 0),            -- used unescaped in "RollNo='...'" (fee lists)
  studentname  varchar(100) NOT NULL,
  courseid     smallint     NOT NULL,
  branchid     smallint     NOT NULL REFERENCES tblbranches,
  batch        smallint     NOT NULL,                           -- academic batch; regulation and current semester follow from it
  sectionid    smallint     NOT NULL DEFAULT 0 CHECK (sectionid BETWEEN 0 AND 255),  -- 0 = no section; real ones from 1
  mobilenumber varchar(15)  NULL,                               -- fee due lists
  caste        varchar(20)  NOT NULL DEFAULT ''                 -- toppers by category; never NULL
               CHECK (position('''' IN caste) = 0),             -- used unescaped in "caste='...'"
  FOREIGN KEY (courseid, batch) REFERENCES tblbatches);

CREATE TABLE tblgrades (
  gradeid     serial       PRIMARY KEY,                         -- read: option name (studentsupplymarks)
  courseid    smallint     NOT NULL,
  regulation  varchar(10)  NOT NULL,
  gradeletter varchar(2)   NOT NULL,                            -- same letters as tblmarks.grade ('F', 'AB', ...)
  gradepoints numeric(4,2) NOT NULL,
  UNIQUE (courseid, regulation, gradeletter),
  FOREIGN KEY (courseid, regulation) REFERENCES tblregulations);

CREATE TABLE tblemployees (
  employeeid   smallint     PRIMARY KEY,
  employeename varchar(100) NOT NULL);

CREATE TABLE tblsubjectfaculty (                                -- GetExternalMarks Table 5
  subjectid  smallint NOT NULL REFERENCES tblsubjects,
  sectionid  smallint NOT NULL,                                 -- returned AS sectionname (a number)
  employeeid smallint NOT NULL REFERENCES tblemployees,
  PRIMARY KEY (subjectid, sectionid));

-- End-exam sittings, marks, supply attempts, faculty analysis
CREATE TABLE tblexamheld (                                      -- one sitting of a batch's semester exam
  heldserialno serial   PRIMARY KEY,                            -- the marks' held_serialno
  courseid     smallint NOT NULL,
  batch        smallint NOT NULL,
  semesterid   smallint NOT NULL,
  examtype     char(1)  NOT NULL,                               -- 'R' regular, 'S' supplementary (the import passes the letter it gets)
  heldmonth    smallint NOT NULL CHECK (heldmonth BETWEEN 1 AND 12),
  heldyear     smallint NOT NULL,
  UNIQUE (courseid, batch, semesterid, examtype, heldmonth, heldyear),   -- SaveExamHeldMonthYear is idempotent
  FOREIGN KEY (courseid, batch) REFERENCES tblbatches,
  FOREIGN KEY (courseid, semesterid) REFERENCES tblsemesters);

CREATE TABLE tblmarks (                                         -- the DAL's ref tableName 'tblMarks'; current result per subject
  studentid     integer    NOT NULL REFERENCES tblstudents,
  subjectid     smallint   NOT NULL REFERENCES tblsubjects,
  semesterid    smallint   NOT NULL,                            -- page SQL "Where SemesterId=" (all courses)
  imarks        smallint   NULL,                                -- -1 absent, -2 empty cell
  emarks        smallint   NULL,                                -- -1 absent, -2 empty cell; NULL (or -2) on grade rows
  grade         varchar(2) NULL,
  credits       smallint   NULL,
  result        char(1)    NULL,                                -- 'P' / 'F'; 'F' = open backlog
  held_serialno integer    NULL REFERENCES tblexamheld,         -- name fixed by the import
  PRIMARY KEY (studentid, subjectid));
-- No other NOT NULL columns: the import inserts rows with only these set.

CREATE TABLE tblsupplymarks (                                   -- page SQL: tblSupplyMarks, held_serialno, SubjectId
  studentid     integer  NOT NULL REFERENCES tblstudents,
  subjectid     smallint NOT NULL REFERENCES tblsubjects,
  marksobtained smallint NOT NULL,                              -- emarks (-1/-2/>=0), or -3 under grades
  held_serialno integer  NOT NULL REFERENCES tblexamheld);
-- No key: the import may send the same failure twice.

CREATE TABLE tblfanalysis (                                     -- 'tblMarks'.Replace("Marks","FAnalysis"); SaveFacultyAnalysys
  subjectid        smallint     NOT NULL REFERENCES tblsubjects,
  sectionid        smallint     NOT NULL,
  semesterid       smallint     NOT NULL,
  subjectname      varchar(20)  NOT NULL,                       -- subject short form
  faculty          varchar(100) NOT NULL,                       -- employee name or '-'
  facultyid        smallint     NOT NULL,                       -- employee id or 0
  noofreg          smallint     NOT NULL,
  noofattend       smallint     NOT NULL,
  noofpass         smallint     NOT NULL,
  highmark         smallint     NULL,
  minmarks         smallint     NULL,
  avgmarks         smallint     NULL,
  maxobtainedgrade varchar(2)   NULL,
  PRIMARY KEY (subjectid, sectionid));

-- Internal exams
CREATE TABLE tblexamnames (                                     -- internal exam names (GetExamNames, max-marks grid)
  examnameid smallint    PRIMARY KEY CHECK (examnameid BETWEEN 1 AND 254),  -- 255 = "Final", added by the page
  examname   varchar(50) NOT NULL);

CREATE TABLE tblinternalmaxmarks (
  subjectid smallint NOT NULL REFERENCES tblsubjects,
  examid    smallint NOT NULL REFERENCES tblexamnames,
  maxmarks  smallint NOT NULL,                                  -- blank cell arrives as 0
  passmarks smallint NOT NULL,
  PRIMARY KEY (subjectid, examid));

CREATE TABLE tblinternalmarks (                                 -- ImportPreviousInternalMarks
  studentid integer  NOT NULL REFERENCES tblstudents,
  subjectid smallint NOT NULL REFERENCES tblsubjects,
  examid    smallint NOT NULL CHECK (examid BETWEEN 1 AND 255), -- tblexamnames id, or 255 = Final
  marks     smallint NOT NULL,                                  -- -1 = absent
  enteredby smallint NULL,                                      -- login user id
  PRIMARY KEY (studentid, subjectid, examid));

-- Exam fees
CREATE TABLE tblexamfeestructure (                              -- GetExamFeeDueList Table 5 ('R' and 'S'), 'S' Table 9
  courseid            smallint      NOT NULL REFERENCES tblcourses,
  examtype            char(1)       NOT NULL CHECK (examtype IN ('R','S')),
  yeartype            char(1)       NULL CHECK (yeartype IN ('F','O')),  -- first year / other (older report layout)
  branchid            smallint      NULL REFERENCES tblbranches,         -- slab rows (newer supply layout)
  semesterid          smallint      NULL,                                -- per-semester rows (newer layouts)
  fromno              smallint      NOT NULL DEFAULT 0,                  -- slab by number of subjects
  tono                smallint      NOT NULL DEFAULT 0,
  totalamount         numeric(10,2) NOT NULL DEFAULT 0,
  incrementamount     numeric(10,2) NOT NULL DEFAULT 0,
  abovesubjects       smallint      NOT NULL DEFAULT 0,
  abovesubjectsamount numeric(10,2) NULL,                               -- must be set on 'S' F/O rows
  UNIQUE NULLS NOT DISTINCT (courseid, examtype, yeartype, branchid, semesterid, fromno));

CREATE TABLE tblexamfeenotifications (                          -- one fee call per branch, semester and exam type
  slno       serial   PRIMARY KEY,                              -- read as SlNo; payments' RefSerialNo
  branchid   smallint NOT NULL REFERENCES tblbranches,
  semesterid smallint NOT NULL,
  examtype   char(1)  NOT NULL CHECK (examtype IN ('R','S')));

CREATE TABLE tblexamfeepayments (
  studentid   integer       NOT NULL REFERENCES tblstudents,
  refserialno integer       NOT NULL REFERENCES tblexamfeenotifications,
  amount      numeric(10,2) NOT NULL);
-- No key: a student may pay in parts.

-- Timetables, rooms, seating plan, betterment
CREATE TABLE tblclassrooms (
  roomno   varchar(20) PRIMARY KEY,                             -- text: the page inserts '-Select-' into this column
  roomtype char(1)     NOT NULL DEFAULT 'T');                   -- GetClassRooms('T')

CREATE TABLE tblexams (                                         -- an exam that has a timetable: course + semester + name
  examid     serial       PRIMARY KEY,
  courseid   smallint     NOT NULL,
  semesterid smallint     NOT NULL,
  examtype   char(1)      NOT NULL CHECK (examtype IN ('I','R','S')),  -- internal, regular, supplementary
  examname   varchar(150) NOT NULL,                             -- ExamName; GetSeatingPlan nameOfExam
  FOREIGN KEY (courseid, semesterid) REFERENCES tblsemesters);

CREATE TABLE tblexamschedule (                                  -- one exam session (date + start time)
  serialno  serial  PRIMARY KEY,                                -- "SerialNo" in the timetable and the seating plan
  examid    integer NOT NULL REFERENCES tblexams,
  examdate  date    NOT NULL,
  fromtime  time    NOT NULL,                                   -- never returned raw (TimeSpan): text or date + time
  totime    time    NOT NULL,
  UNIQUE (examid, examdate, fromtime));

CREATE TABLE tblexamschedulesubjects (                          -- which subjects are written in which session
  serialno  integer  NOT NULL REFERENCES tblexamschedule,
  subjectid smallint NOT NULL REFERENCES tblsubjects,
  PRIMARY KEY (serialno, subjectid));

CREATE TABLE tblseatingplandetails (                            -- page SQL: tblSeatingplanDetails
  serialno          integer     NOT NULL,                       -- page SQL SerialNo
  sequenceno        integer     NOT NULL,                       -- page SQL SequenceNo; seat number, unique in the session
  roomno            varchar(20) NOT NULL REFERENCES tblclassrooms,
  studentid         integer     NOT NULL REFERENCES tblstudents,
  subjectid         smallint    NOT NULL,
  setno             smallint    NOT NULL DEFAULT 0,             -- question-paper set 1-4; 0 = none (shown '-')
  isattend          smallint    NULL CHECK (isattend IN (0,1)), -- page SQL IsAttend=1/0; NULL = not marked
  mainanswerbooksno integer     NULL,                           -- page SQL MainAnswerBookSNo
  noofaddnls        integer     NULL,                           -- page SQL NoOfAddnls
  PRIMARY KEY (serialno, sequenceno),
  FOREIGN KEY (serialno, subjectid) REFERENCES tblexamschedulesubjects);

CREATE TABLE tblbetterment (                                    -- InsertBetterment
  studentid integer  NOT NULL REFERENCES tblstudents,
  subjectid smallint NOT NULL REFERENCES tblsubjects,
  PRIMARY KEY (studentid, subjectid));                          -- a second registration -> "Already registered"
