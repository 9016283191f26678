using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace NsCAPDAL
{
    /// <summary>
    /// Data access of the examinations pages (PostgreSQL through Npgsql). Readers return null on a database
    /// error; save methods return "" on success and the error text otherwise.
    /// </summary>
    public class CAPAdminDAL
    {
        static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["CAP"].ConnectionString; }
        }

        /// <summary>Adds the values as parameters @p0, @p1, ... (a null goes as a text NULL).</summary>
        static NpgsqlCommand Command(string sql, NpgsqlConnection conn, object[] values)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == null)
                    cmd.Parameters.Add(new NpgsqlParameter("p" + i, NpgsqlDbType.Text) { Value = DBNull.Value });
                else
                    cmd.Parameters.AddWithValue("p" + i, values[i] is char ? values[i].ToString() : values[i]);
            }
            return cmd;
        }

        /// <summary>Runs one or more selects; one table per select, or null on a database error.</summary>
        static DataSet Query(string sql, params object[] values)
        {
            try
            {
                using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
                {
                    DataSet ds = new DataSet();
                    new NpgsqlDataAdapter(Command(sql, conn, values)).Fill(ds);
                    return ds;
                }
            }
            catch (DbException)
            {
                return null;
            }
        }

        static DataTable QueryTable(string sql, params object[] values)
        {
            DataSet ds = Query(sql, values);
            return ds == null ? null : ds.Tables[0];
        }

        /// <summary>Runs one statement inside a save's transaction; returns the rows it touched.</summary>
        delegate int Exec(string sql, params object[] values);

        /// <summary>Runs the work in one transaction: "" when it commits; the work's refusal or the error text otherwise.</summary>
        static string Save(Func<Exec, string> work)
        {
            try
            {
                using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
                {
                    conn.Open();
                    using (NpgsqlTransaction tran = conn.BeginTransaction())
                    {
                        string refusal = work((sql, values) =>
                        {
                            NpgsqlCommand cmd = Command(sql, conn, values);
                            cmd.Transaction = tran;
                            return cmd.ExecuteNonQuery();
                        });
                        if (refusal == "")
                            tran.Commit();
                        return refusal;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Runs a batch of statements that the pages separate only by spaces (T-SQL style), one statement at a time,
        /// splitting before each Update or Delete; the values in such batches are numbers, so no literal holds the words.
        /// </summary>
        static void RunBatch(Exec exec, string sql)
        {
            foreach (string statement in Regex.Split(sql, @"(?i)\s+(?=(?:update|delete)\s)").Where(part => part.Trim() != ""))
                exec(statement);
        }

        public DataTable GetSubjects(int courseId, int branchId, int semesterId, string regulation = null)
        {
            return QueryTable(@"select subjectid, subjectcode, subjectname, regulation, shortform, subjecttype, credits,
                    totalintmaxmarks, totalintpassmarks, extmaxmarks, extpassmarks, totalmaxmarks, totalpassmarks
                from tblsubjects
                where courseid = @p0 and branchid = @p1 and semesterid = @p2 and (@p3 is null or regulation = @p3)
                order by subjectcode",
                courseId, branchId, semesterId, regulation == "" || regulation == "0" ? null : regulation);
        }

        /// <summary>The seating rows of the latest session that seats the subject; examDate is its date and start time.</summary>
        public DataTable GetSeatingPlanBySubjectId(int subjectId, out DateTime examDate)
        {
            DataTable dt = QueryTable(@"select sp.setno, st.rollno, sp.isattend, es.examdate + es.fromtime as examdate
                from tblseatingplandetails sp
                join tblstudents st on st.studentid = sp.studentid
                join tblexamschedule es on es.serialno = sp.serialno
                where sp.subjectid = @p0 and sp.serialno = (select s.serialno from tblseatingplandetails s
                    join tblexamschedule e on e.serialno = s.serialno where s.subjectid = @p0
                    order by e.examdate desc, e.fromtime desc limit 1)
                order by sp.setno, st.rollno", subjectId);
            examDate = dt != null && dt.Rows.Count > 0 ? Convert.ToDateTime(dt.Rows[0]["examdate"]) : DateTime.MinValue;
            return dt;
        }

        public DataTableCollection GetCourses(bool all)
        {
            DataSet ds = Query("select courseid, coursename from tblcourses order by coursename");
            return ds == null ? null : ds.Tables;
        }

        public DataTable GetRegulations(int courseid)
        {
            return QueryTable("select regulation, examsystem from tblregulations where courseid = @p0 order by regulation", courseid);
        }

        /// <summary>Table 0: the course's branches; Table 1: its semesters with the batch now in each.</summary>
        public DataSet GetBranchesAndSemestersByCourseId(int courseId)
        {
            return Query(@"select branchid, branchname, branchcode from tblbranches where courseid = @p0 order by branchname;
                select semesterid, semestername, batch from tblsemesters where courseid = @p0 order by semesterid", courseId);
        }

        /// <summary>The sections of a course and branch: the distinct sections of its students (0 = none).</summary>
        public DataTable GetSections(int courseId, int branchId)
        {
            return QueryTable("select distinct sectionid from tblstudents where courseid = @p0 and branchid = @p1 and sectionid > 0 order by sectionid",
                courseId, branchId);
        }

        /// <summary>Table 0: the student (branch name, current semester); Table 1: the course's semesters; Table 2: open backlogs.</summary>
        public DataSet ShowStudentBacklogs(string rollNo)
        {
            return Query(@"select st.rollno, st.studentname, b.branchname as branch, sem.semestername
                from tblstudents st join tblbranches b on b.branchid = st.branchid
                left join tblsemesters sem on sem.courseid = st.courseid and sem.batch = st.batch where st.rollno = @p0;
                select sem.semesterid, sem.semestername from tblsemesters sem join tblstudents st on st.courseid = sem.courseid
                where st.rollno = @p0 order by sem.semesterid;
                select sb.semesterid, sb.subjectname from tblmarks m join tblstudents st on st.studentid = m.studentid
                join tblsubjects sb on sb.subjectid = m.subjectid where st.rollno = @p0 and m.result = 'F'
                order by sb.semesterid, sb.subjectcode", rollNo);
        }

        public DataTable getSemesters(int courseId)
        {
            return QueryTable("select semesterid, semestername, coalesce(batch, 0) as batch from tblsemesters where courseid = @p0 order by semesterid", courseId);
        }

        /// <summary>
        /// Table 0: the students of the course, branch and batch who have open backlogs; Table 1: those backlogs
        /// (studentid, semester = the subject's semester, subjectname). marksSemester &lt;= 0 means every semester.
        /// The callers always pass -1 and 0 as the third and fourth arguments; they filter nothing.
        /// </summary>
        public DataSet ShowStudentsBacklogs(int courseId, int branchId, int minusOne, int zero, int marksSemester, int batch)
        {
            const string backlogs = @"from tblmarks m join tblstudents st on st.studentid = m.studentid
                join tblsubjects sb on sb.subjectid = m.subjectid
                where m.result = 'F' and st.courseid = @p0 and st.branchid = @p1 and st.batch = @p2
                and (@p3 <= 0 or sb.semesterid = @p3)";
            return Query("select distinct st.studentid, st.rollno, st.studentname " + backlogs + " order by st.rollno; "
                + "select st.studentid, sb.semesterid as semester, sb.subjectname " + backlogs + " order by st.studentid, sb.subjectcode",
                courseId, branchId, batch, marksSemester);
        }

        /// <summary>The students with an open backlog in the subject, with their current semester as csemester.</summary>
        public DataTable getStudentsByBacklogSubjectWise(int subjectId)
        {
            return QueryTable(@"select st.rollno, st.studentname, coalesce(sem.semestername, '-') as csemester
                from tblmarks m join tblstudents st on st.studentid = m.studentid
                left join tblsemesters sem on sem.courseid = st.courseid and sem.batch = st.batch
                where m.subjectid = @p0 and m.result = 'F' order by st.rollno", subjectId);
        }

        /// <summary>Every supplementary attempt of a student: subject, sitting, marks and whether it is cleared now.</summary>
        public DataTable GetStudentSupplyDetails(string rollNo)
        {
            return QueryTable(@"select sem.semestername, sb.subjectcode, sb.subjectname, eh.examtype, eh.heldmonth, eh.heldyear, sp.marksobtained,
                    case when m.result = 'P' then 'Cleared' else 'Pending' end as status
                from tblsupplymarks sp join tblstudents st on st.studentid = sp.studentid
                join tblsubjects sb on sb.subjectid = sp.subjectid
                join tblsemesters sem on sem.courseid = sb.courseid and sem.semesterid = sb.semesterid
                join tblexamheld eh on eh.heldserialno = sp.held_serialno
                left join tblmarks m on m.studentid = sp.studentid and m.subjectid = sp.subjectid
                where st.rollno = @p0 order by sb.semesterid, sb.subjectcode, eh.heldyear, eh.heldmonth", rollNo);
        }

        /// <summary>The class-semester record: courseid, branchid, semesterid, finalother.</summary>
        public DataTable GetSemesterDetailsById(int semesterId)
        {
            return QueryTable("select courseid, branchid, semesterid, finalother from tblsemesterdetails where id = @p0", semesterId);
        }

        /// <summary>The semester's subjects of every regulation, with the regulation type and the class-semester's finalother ('N' without a record).</summary>
        public DataTable GetBetterment(int courseId, int branchId, int semesterId)
        {
            return QueryTable(@"select sb.subjectid, sb.subjectname, sb.islookup, r.regulationtypecode, coalesce(sd.finalother, 'N') as finalother
                from tblsubjects sb join tblregulations r on r.courseid = sb.courseid and r.regulation = sb.regulation
                left join tblsemesterdetails sd on sd.courseid = sb.courseid and sd.branchid = sb.branchid and sd.semesterid = sb.semesterid
                where sb.courseid = @p0 and sb.branchid = @p1 and sb.semesterid = @p2 order by sb.subjectid", courseId, branchId, semesterId);
        }

        /// <summary>Registers the student for betterment in the subject; refuses an unknown roll number, a subject not of the semester, or a second registration.</summary>
        public string InsertBetterment(string rollNo, int semesterId, string subjectCode, int subjectId)
        {
            DataTable dt = QueryTable(@"select (select studentid from tblstudents where rollno = @p0) as studentid,
                exists (select 1 from tblsubjects where subjectid = @p1 and semesterid = @p2 and subjectcode = @p3) as subjectok",
                rollNo, subjectId, semesterId, subjectCode);
            if (dt == null)
                return "Database error";
            if (dt.Rows[0]["studentid"] == DBNull.Value)
                return "Invalid roll number " + rollNo;
            if (!(bool)dt.Rows[0]["subjectok"])
                return "Subject " + subjectCode + " is not of this semester";
            return Save(exec => exec("insert into tblbetterment (studentid, subjectid) values (@p0, @p1) on conflict do nothing",
                dt.Rows[0]["studentid"], subjectId) == 0 ? "Already registered for betterment in " + subjectCode : "");
        }

        /// <summary>The course's semesters (semesterid, semestername, batch); withBatch: only those a batch is in now.</summary>
        public DataTable GetBatchAndSemester(int courseId, bool withBatch)
        {
            return QueryTable("select semesterid, semestername, batch from tblsemesters where courseid = @p0 and (not @p1 or batch is not null) order by semesterid",
                courseId, withBatch);
        }

        /// <summary>Table 0: the internal exams (examid, examname) of a course and semester.</summary>
        public DataSet GetInternalExams(int courseId, int semesterId)
        {
            return Query("select examid, examname from tblexams where courseid = @p0 and semesterid = @p1 and examtype = 'I' order by examid", courseId, semesterId);
        }

        /// <summary>
        /// Table 0: the exam's sessions (edate dd/MM/yyyy, fromtime and totime as text, serialno) in time order;
        /// Table 1: the subject each branch writes in each session (branch, serialno, subjectname), of the scheme ("" = any).
        /// </summary>
        public DataSet GetExamScheduleReport(int examId, int semesterId, string scheme)
        {
            return Query(@"select to_char(examdate, 'DD/MM/YYYY') as edate, to_char(fromtime, 'HH12:MI AM') as fromtime,
                    to_char(totime, 'HH12:MI AM') as totime, serialno
                from tblexamschedule es where examid = @p0 order by es.examdate, es.fromtime;
                select b.branchname as branch, es.serialno, sb.subjectname
                from tblexamschedule es join tblexamschedulesubjects ss on ss.serialno = es.serialno
                join tblsubjects sb on sb.subjectid = ss.subjectid join tblbranches b on b.branchid = sb.branchid
                where es.examid = @p0 and sb.semesterid = @p1 and (@p2 = '' or sb.regulation = @p2)
                order by b.branchname, es.examdate, es.fromtime", examId, semesterId, scheme);
        }

        public DataTable GetClassRooms(char roomType)
        {
            return QueryTable("select roomno from tblclassrooms where roomtype = @p0 order by roomno", roomType);
        }

        /// <summary>
        /// The seats of a room in the session that starts at doe: serialno, sequenceno, rollno, isattend, mainanswerbooksno,
        /// setno, noofaddnls. The out values: the number of subjects seated, the exam's name and the subjects' names.
        /// </summary>
        public DataTable GetSeatingPlan(string roomNo, DateTime doe, out string noofExams, out string nameOfExam, out string subjectName)
        {
            const string seats = @"from tblseatingplandetails sp join tblexamschedule es on es.serialno = sp.serialno
                join tblexams e on e.examid = es.examid join tblsubjects sb on sb.subjectid = sp.subjectid
                join tblstudents st on st.studentid = sp.studentid
                where sp.roomno = @p0 and es.examdate = @p1 and es.fromtime = @p2";
            DataSet ds = Query("select sp.serialno, sp.sequenceno, st.rollno, sp.isattend, sp.mainanswerbooksno, sp.setno, sp.noofaddnls "
                + seats + " order by sp.sequenceno; select count(distinct sb.subjectid) as exams, min(e.examname) as examname, "
                + "string_agg(distinct sb.subjectname, ', ') as subjects " + seats, roomNo, doe.Date, doe.TimeOfDay);
            noofExams = nameOfExam = subjectName = "";
            if (ds == null)
                return null;
            DataRow info = ds.Tables[1].Rows[0];
            noofExams = info["exams"].ToString();
            nameOfExam = info["examname"].ToString();
            subjectName = info["subjects"].ToString();
            return ds.Tables[0];
        }

        /// <summary>Runs the page's batch of attendance updates in one transaction.</summary>
        public string SaveSeatingPlanDetails(string sql)
        {
            return Save(exec =>
            {
                RunBatch(exec, sql);
                return "";
            });
        }

        /// <summary>The latest regular or supplementary sitting of the semester number in any course: examtype, month, year.</summary>
        public DataTable GetExamsMonthBySemester(int semesterId)
        {
            return QueryTable(@"select examtype, heldmonth as month, heldyear as year from tblexamheld
                where semesterid = @p0 and examtype in ('R', 'S') order by heldyear desc, heldmonth desc limit 1", semesterId);
        }

        /// <summary>
        /// The roll numbers registered for a subject's exam: the class now in the course, branch and semester (section &lt;= 0: all)
        /// and everyone with an open backlog in the subject.
        /// </summary>
        public DataTable GetExamRegisteredStudents(int courseId, int branchId, int semesterId, int subjectId, int section)
        {
            return QueryTable(@"select st.rollno from tblstudents st join tblsemesters sem on sem.courseid = st.courseid and sem.batch = st.batch
                where st.courseid = @p0 and st.branchid = @p1 and sem.semesterid = @p2 and (@p4 <= 0 or st.sectionid = @p4)
                union select st.rollno from tblmarks m join tblstudents st on st.studentid = m.studentid
                where m.subjectid = @p3 and m.result = 'F' order by rollno", courseId, branchId, semesterId, subjectId, section);
        }

        /// <summary>
        /// Each student of the course and batch with marks, and the percent of marks obtained (absent and empty count 0):
        /// studentid, rollno, studentname, branchid, caste, obtainedpercent. Branch and section &lt;= 0, semester &lt; 0: all.
        /// </summary>
        public DataTable GetToppers(int courseid, int batch, int branchid, int semesterid, int sectionid)
        {
            return QueryTable(@"select st.studentid, st.rollno, st.studentname, st.branchid, st.caste,
                    round(100.0 * sum(greatest(coalesce(m.imarks, 0), 0) + greatest(m.emarks, 0)) / nullif(sum(sb.totalmaxmarks), 0), 2) as obtainedpercent
                from tblmarks m join tblstudents st on st.studentid = m.studentid join tblsubjects sb on sb.subjectid = m.subjectid
                where st.courseid = @p0 and st.batch = @p1 and (@p2 <= 0 or st.branchid = @p2) and (@p3 < 0 or sb.semesterid = @p3)
                    and (@p4 <= 0 or st.sectionid = @p4) and m.emarks is not null
                group by st.studentid, st.rollno, st.studentname, st.branchid, st.caste", courseid, batch, branchid, semesterid, sectionid);
        }

        /// <summary>
        /// Table 0: the internal exams (examnameid, examname); Table 1: the subjects of the course, branch and semester under
        /// the regulation of the batch now in it; Table 2: their stored max and pass marks (subjectid, examid, maxmarks, passmarks).
        /// </summary>
        public DataSet GetSemesterInternalMaxMarks(int courseid, int semesterid, int branchid)
        {
            const string subjects = @"from tblsubjects sb join tblsemesters sem on sem.courseid = sb.courseid and sem.semesterid = sb.semesterid
                join tblbatches bt on bt.courseid = sem.courseid and bt.batch = sem.batch
                where sb.courseid = @p0 and sb.semesterid = @p1 and sb.branchid = @p2 and sb.regulation = bt.regulation";
            return Query("select examnameid, examname from tblexamnames order by examnameid; "
                + "select sb.subjectid, sb.subjectname " + subjects + " order by sb.subjectcode; "
                + "select im.subjectid, im.examid, im.maxmarks, im.passmarks from tblinternalmaxmarks im where im.subjectid in (select sb.subjectid "
                + subjects + ")", courseid, semesterid, branchid);
        }

        /// <summary>Stores the grid's max and pass marks, replacing the values stored for each subject and exam.</summary>
        public string SaveSemesterInternalMaxMarks(int branchid, int semesterid, DataTable dtMaxMarks)
        {
            return Save(exec =>
            {
                foreach (DataRow dr in dtMaxMarks.Rows)
                {
                    exec(@"insert into tblinternalmaxmarks (subjectid, examid, maxmarks, passmarks) values (@p0, @p1, @p2, @p3)
                        on conflict (subjectid, examid) do update set maxmarks = excluded.maxmarks, passmarks = excluded.passmarks",
                        dr["subjectid"], dr["examid"], dr["maxmarks"], dr["passmarks"]);
                }
                return "";
            });
        }

        /// <summary>
        /// A student's record, or null for an unknown roll number. Table 0: the student (studentid, courseid, branchid,
        /// studentname, branch, semester); Table 1: the course's semesters up to the current one; Table 2: the subjects of the
        /// student's regulation; Table 3: the batch's exam sittings; Table 4: the marks with their subject's regulation and
        /// sitting (helddate, heldmonth, heldyear, examtype). tableName is the marks table's name, examMode the regulation's system.
        /// </summary>
        public DataSet ShowStudentPastPerformance(string rollNo, ref string tableName, ref char examMode)
        {
            DataSet ds = Query(@"select st.studentid, st.courseid, st.branchid, st.studentname, b.branchname as branch,
                    coalesce(sem.semestername, '-') as semester, r.examsystem
                from tblstudents st join tblbranches b on b.branchid = st.branchid
                join tblbatches bt on bt.courseid = st.courseid and bt.batch = st.batch
                join tblregulations r on r.courseid = bt.courseid and r.regulation = bt.regulation
                left join tblsemesters sem on sem.courseid = st.courseid and sem.batch = st.batch where st.rollno = @p0;
                select sem.semesterid, sem.semestername from tblsemesters sem join tblstudents st on st.courseid = sem.courseid
                where st.rollno = @p0 and sem.semesterid <= coalesce((select c.semesterid from tblsemesters c
                    where c.courseid = st.courseid and c.batch = st.batch), 32767) order by sem.semesterid;
                select sb.* from tblsubjects sb join tblstudents st on st.courseid = sb.courseid and st.branchid = sb.branchid
                join tblbatches bt on bt.courseid = st.courseid and bt.batch = st.batch
                where st.rollno = @p0 and sb.regulation = bt.regulation order by sb.semesterid, sb.subjectcode;
                select eh.* from tblexamheld eh join tblstudents st on st.courseid = eh.courseid and st.batch = eh.batch where st.rollno = @p0;
                select sb.semesterid, m.subjectid, m.imarks, m.emarks, m.credits, m.result, m.grade, sb.regulation,
                    make_date(eh.heldyear, eh.heldmonth, 1) as helddate, eh.heldmonth, eh.heldyear, eh.examtype
                from tblmarks m join tblstudents st on st.studentid = m.studentid join tblsubjects sb on sb.subjectid = m.subjectid
                left join tblexamheld eh on eh.heldserialno = m.held_serialno where st.rollno = @p0", rollNo);
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return null;
            tableName = "tblMarks";
            examMode = Convert.ToChar(ds.Tables[0].Rows[0]["examsystem"]);
            return ds;
        }

        public DataTable GetExternalGrades(int courseId, string regulation)
        {
            return QueryTable("select gradeid, gradeletter, gradepoints from tblgrades where courseid = @p0 and regulation = @p1 order by gradepoints desc, gradeletter",
                courseId, regulation);
        }

        /// <summary>
        /// Stores a student's marks (mode 'M': internal, external, credits, result) or grades ('G': grade, credits; the
        /// result follows the grade) of one sitting, found or created from the held month, year and exam type, in the marks
        /// table; each failure is also recorded as a supplementary attempt.
        /// </summary>
        public string SaveStudentMarks(int studentId, int heldMonth, int heldYear, char mode, char examType, string tableName, int[] subjectIds,
            int[] intMarks, int[] extMarks, string[] credits, string[] grades, string[] results)
        {
            if (!string.Equals(tableName, "tblMarks", StringComparison.OrdinalIgnoreCase))
                return "Unknown marks table " + tableName;
            if (heldMonth < 1 || heldMonth > 12 || heldYear < 1)
                return "Please select the held month and year";
            return Save(exec =>
            {
                for (int i = 0; i < subjectIds.Length; i++)
                {
                    string result = mode == 'M' ? results[i] : (grades[i] == "F" || grades[i] == "AB" ? "F" : "P");
                    int credit;
                    int.TryParse(credits[i], out credit);
                    object[] sitting = { studentId, subjectIds[i], examType, heldMonth, heldYear };
                    exec(@"insert into tblexamheld (courseid, batch, semesterid, examtype, heldmonth, heldyear)
                        select st.courseid, st.batch, sb.semesterid, @p2, @p3, @p4 from tblstudents st, tblsubjects sb
                        where st.studentid = @p0 and sb.subjectid = @p1 on conflict do nothing", sitting);
                    const string held = @" from tblstudents st join tblsubjects sb on sb.subjectid = @p1
                        join tblexamheld eh on eh.courseid = st.courseid and eh.batch = st.batch and eh.semesterid = sb.semesterid
                            and eh.examtype = @p2 and eh.heldmonth = @p3 and eh.heldyear = @p4
                        where st.studentid = @p0";
                    exec(@"insert into tblmarks (studentid, subjectid, semesterid, imarks, emarks, grade, credits, result, held_serialno)
                        select @p0, sb.subjectid, sb.semesterid, @p5::int, @p6::int, @p7, @p8, @p9, eh.heldserialno" + held + @"
                        on conflict (studentid, subjectid) do update set imarks = excluded.imarks, emarks = excluded.emarks, grade = excluded.grade,
                            credits = excluded.credits, result = excluded.result, held_serialno = excluded.held_serialno",
                        studentId, subjectIds[i], examType, heldMonth, heldYear, mode == 'M' ? (object)intMarks[i] : null,
                        mode == 'M' ? (object)extMarks[i] : null, mode == 'G' ? grades[i] : null, credit, result);
                    if (result == "F")
                        exec("insert into tblsupplymarks (studentid, subjectid, marksobtained, held_serialno) select @p0, @p1, @p5, eh.heldserialno" + held,
                            studentId, subjectIds[i], examType, heldMonth, heldYear, mode == 'M' ? extMarks[i] : -3);
                }
                return "";
            });
        }

        /// <summary>
        /// The tables of the exam fee due lists of a course (branch &lt;= 0 and semester &lt; 0: all). 'R': 0 semesters,
        /// 1 branches, 2 regular students, 3 branch and semester groups with payments, 4 paid roll numbers, 5 fee structure,
        /// 6 semesters whose exam is set (semid). 'S': 0 semesters with a batch, 1 branches, 2 students with backlogs,
        /// 3 supply fee calls (slno), 4 payment groups, 5 fee structure, 6 backlog subjects, 7 payments, 8 semesters,
        /// 9 semesters with a regular fee (semid). strErr is set on a database error.
        /// </summary>
        public DataSet GetExamFeeDueList(int courseId, int branchId, int semesterId, char type, ref string strErr)
        {
            const string students = @"select st.studentid, st.branchid, sem.semesterid, st.rollno, st.studentname, st.mobilenumber
                from tblstudents st join tblsemesters sem on sem.courseid = st.courseid and sem.batch = st.batch
                where st.courseid = @p0 and (@p1 <= 0 or st.branchid = @p1) and (@p2 < 0 or sem.semesterid = @p2)";
            const string latestCall = @"(select n.branchid, n.semesterid, max(n.slno) as slno from tblexamfeenotifications n
                join tblbranches b on b.branchid = n.branchid where b.courseid = @p0 and n.examtype = @p3 group by n.branchid, n.semesterid)";
            string sql = "select semesterid, semestername, batch from tblsemesters where courseid = @p0 and (@p2 < 0 or semesterid = @p2)"
                + (type == 'S' ? " and batch is not null" : "") + " order by semesterid; "
                + "select branchid, branchname from tblbranches where courseid = @p0 and (@p1 <= 0 or branchid = @p1) order by branchname; "
                + students + (type == 'S' ? " and exists (select 1 from tblmarks m where m.studentid = st.studentid and m.result = 'F')" : "") + " order by st.rollno; "
                + (type == 'S' ? "select l.slno, l.branchid, l.semesterid from " + latestCall + " l; " : "")
                + "select l.branchid, l.semesterid, count(*) as noofpaid, sum(p.amount) as totalamount from " + latestCall
                + " l join tblexamfeepayments p on p.refserialno = l.slno group by l.branchid, l.semesterid; ";
            if (type == 'R')
                sql += "select st.rollno, p.amount from (" + students + ") st join " + latestCall + @" l on l.branchid = st.branchid and l.semesterid = st.semesterid
                    join tblexamfeepayments p on p.refserialno = l.slno and p.studentid = st.studentid; ";
            sql += "select * from tblexamfeestructure where courseid = @p0 and examtype = @p3 order by yeartype, semesterid, branchid, fromno; ";
            if (type == 'R')
                sql += @"select distinct h.semesterid as semid from tblexamheld h join tblsemesters sem on sem.courseid = h.courseid
                    and sem.semesterid = h.semesterid and sem.batch = h.batch where h.courseid = @p0 and h.examtype = 'R'";
            else
                sql += @"select m.studentid, m.subjectid, sb.semesterid as semester from tblmarks m join tblsubjects sb on sb.subjectid = m.subjectid
                    where m.result = 'F' and sb.courseid = @p0;
                select st.rollno, p.refserialno, p.amount from tblexamfeepayments p join tblexamfeenotifications n on n.slno = p.refserialno
                    join tblstudents st on st.studentid = p.studentid where n.examtype = 'S' and st.courseid = @p0;
                select semesterid, semestername from tblsemesters where courseid = @p0 order by semesterid;
                select distinct semesterid as semid from tblexamfeestructure where courseid = @p0 and examtype = 'R' and semesterid is not null";
            DataSet ds = Query(sql, courseId, branchId, semesterId, type);
            if (ds == null)
                strErr = "Sorry, database error !";
            return ds;
        }

        /// <summary>The admission batches of a course (courseId &lt;= 0: of every course).</summary>
        public DataTable GetBatches(int courseId)
        {
            return QueryTable("select distinct batch from tblbatches where @p0 <= 0 or courseid = @p0 order by batch", courseId);
        }

        /// <summary>Table 0: the course's students with their batch (acadamicbatch) and regulation; Table 1: the subjects of the marks semester.</summary>
        public DataSet GetStudentsToImportUniversityMarks(int courseid, int marksSemester)
        {
            return Query(@"select st.rollno, st.studentid, st.courseid, st.branchid, st.batch as acadamicbatch, bt.regulation
                from tblstudents st join tblbatches bt on bt.courseid = st.courseid and bt.batch = st.batch where st.courseid = @p0;
                select subjectcode, branchid, regulation, subjectid, totalintmaxmarks, extmaxmarks, totalmaxmarks, totalintpassmarks,
                    extpassmarks, totalpassmarks, credits
                from tblsubjects where courseid = @p0 and semesterid = @p1", courseid, marksSemester);
        }

        /// <summary>The regulation and exam system ('M' marks, 'G' grades) of a batch.</summary>
        public DataTable GetBatchRegulationAnExamSystem(int courseid, int batch)
        {
            return QueryTable(@"select bt.regulation, r.examsystem from tblbatches bt
                join tblregulations r on r.courseid = bt.courseid and r.regulation = bt.regulation
                where bt.courseid = @p0 and bt.batch = @p1", courseid, batch);
        }

        /// <summary>Records the sitting of a batch's semester exam, once.</summary>
        public string SaveExamHeldMonthYear(int courseid, int batch, int marksSemester, char examtype, int heldMonth, int heldYear)
        {
            return Save(exec =>
            {
                exec(@"insert into tblexamheld (courseid, batch, semesterid, examtype, heldmonth, heldyear)
                    values (@p0, @p1, @p2, @p3, @p4, @p5) on conflict do nothing", courseid, batch, marksSemester, examtype, heldMonth, heldYear);
                return "";
            });
        }

        /// <summary>
        /// For the external marks import of a course, branch and batch: Table 0 students, Table 1 subjects, Table 2 sections,
        /// Table 3 every marks row of the marks semester (the page's delete removes them all, and the save puts them back),
        /// Table 4 the batch's sittings of that semester. tableName is the marks table.
        /// </summary>
        public DataSet GetExamRegisteredStudents(int courseid, int branchId, int minusOne, int zero, int marksSemester, ref string tableName, int batch, char examSystem)
        {
            tableName = "tblMarks";
            return Query(@"select studentid, rollno, sectionid from tblstudents where courseid = @p0 and branchid = @p1 and batch = @p3 order by rollno;
                select subjectid, subjectcode, shortform from tblsubjects where courseid = @p0 and branchid = @p1 and semesterid = @p2;
                select distinct sectionid from tblstudents where courseid = @p0 and branchid = @p1 and batch = @p3;
                select * from tblmarks where semesterid = @p2;
                select examtype, heldmonth, heldyear, heldserialno from tblexamheld where courseid = @p0 and batch = @p3 and semesterid = @p2",
                courseid, branchId, marksSemester, batch);
        }

        /// <summary>
        /// Runs the page's delete batch, then stores every marks row and every supplementary failure, in one transaction
        /// with the marks table locked.
        /// </summary>
        public string SaveExternalMarks(DataTable dtMarks, DataTable dtSupply, string tableName, string sql, char examType, int batch)
        {
            if (!string.Equals(tableName, "tblMarks", StringComparison.OrdinalIgnoreCase))
                return "Unknown marks table " + tableName;
            return Save(exec =>
            {
                exec("lock table tblmarks in exclusive mode");
                RunBatch(exec, sql);
                foreach (DataRow dr in dtMarks.Rows)
                {
                    exec(@"insert into tblmarks (studentid, subjectid, semesterid, imarks, emarks, grade, credits, result, held_serialno)
                        values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", dr["studentid"], dr["subjectid"], dr["semesterid"], dr["imarks"],
                        dr["emarks"], dr["grade"], dr["credits"], dr["result"], dr["held_serialno"]);
                }
                foreach (DataRow dr in dtSupply.Rows)
                {
                    exec("insert into tblsupplymarks (studentid, subjectid, marksobtained, held_serialno) values (@p0, @p1, @p2, @p3)",
                        dr["studentid"], dr["subjectid"], dr["marksobtained"], dr["held_serialno"]);
                }
                return "";
            });
        }

        /// <summary>
        /// For the faculty analysis of a course, branch and batch: Table 0 the students and sections, Table 1 their marks of
        /// the marks semester with the total, Table 2 the subjects (with the batch's regulation), Table 3 the batch's
        /// regulation, Table 4 its sittings, Table 5 who teaches each subject in each section (sectionname = section id).
        /// </summary>
        public DataSet GetExternalMarks(int courseId, int branchId, int marksSemester, int semesterId, bool withFaculty, ref string tableName, int batch)
        {
            tableName = "tblMarks";
            return Query(@"select rollno, studentid, sectionid from tblstudents where courseid = @p0 and branchid = @p1 and batch = @p3;
                select m.studentid, m.subjectid, m.emarks, greatest(coalesce(m.imarks, 0), 0) + greatest(coalesce(m.emarks, 0), 0) as total,
                    m.result, m.grade
                from tblmarks m join tblstudents st on st.studentid = m.studentid
                where st.courseid = @p0 and st.branchid = @p1 and st.batch = @p3 and m.semesterid = @p2;
                select sb.subjectid, sb.shortform, sb.regulation from tblsubjects sb
                join tblbatches bt on bt.courseid = sb.courseid and bt.regulation = sb.regulation and bt.batch = @p3
                where sb.courseid = @p0 and sb.branchid = @p1 and sb.semesterid = @p2;
                select regulation from tblbatches where courseid = @p0 and batch = @p3;
                select heldserialno, examtype, heldmonth, heldyear from tblexamheld where courseid = @p0 and batch = @p3 and semesterid = @p2;
                select sf.subjectid, sf.sectionid as sectionname, sf.employeeid, e.employeename from tblsubjectfaculty sf
                join tblemployees e on e.employeeid = sf.employeeid join tblsubjects sb on sb.subjectid = sf.subjectid
                where sb.courseid = @p0 and sb.branchid = @p1 and sb.semesterid = @p2", courseId, branchId, marksSemester, batch);
        }

        /// <summary>Stores the faculty analysis rows, replacing those of the same subject and section.</summary>
        public string SaveFacultyAnalysys(DataTable dtsaveTable, string tableName, int marksSemester, int zero)
        {
            if (!string.Equals(tableName, "tblFAnalysis", StringComparison.OrdinalIgnoreCase))
                return "Unknown analysis table " + tableName;
            return Save(exec =>
            {
                foreach (DataRow dr in dtsaveTable.Rows)
                {
                    exec("delete from tblfanalysis where subjectid = @p0 and sectionid = @p1", dr["subjectid"], dr["sectionid"]);
                    exec(@"insert into tblfanalysis (subjectid, sectionid, semesterid, subjectname, faculty, facultyid, noofreg, noofattend, noofpass,
                            highmark, minmarks, avgmarks, maxobtainedgrade)
                        values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)", dr["subjectid"], dr["sectionid"], dr["semesterid"],
                        dr["subjectname"], dr["faculty"], dr["facultyid"], dr["noofreg"], dr["noofattend"], dr["noofpass"], dr["highmark"],
                        dr["minmarks"], dr["avgmarks"], dr["maxobtainedgrade"]);
                }
                return "";
            });
        }

        /// <summary>The internal exam names (serialno = examnameid).</summary>
        public DataTable GetExamNames()
        {
            return QueryTable("select examnameid as serialno, examname from tblexamnames order by examnameid");
        }

        /// <summary>
        /// The stored internal marks of an exam (255 = Final) in the subjects of a semester and regulation, for the students
        /// of a course and branch (section &lt;= 0: all), in roll-number order, with the course, branch, semester and exam names.
        /// </summary>
        public DataTable GetInternalMarksReport(int courseId, int branchId, int semesterId, string regulation, int examId, int sectionId)
        {
            return QueryTable(@"select st.rollno, st.studentname, im.subjectid, im.marks, c.coursename, b.branchname, se.semestername,
                    coalesce(en.examname, 'Final') as examname
                from tblinternalmarks im
                join tblstudents st on st.studentid = im.studentid
                join tblsubjects s on s.subjectid = im.subjectid
                join tblcourses c on c.courseid = st.courseid
                join tblbranches b on b.branchid = st.branchid
                join tblsemesters se on se.courseid = st.courseid and se.semesterid = s.semesterid
                left join tblexamnames en on en.examnameid = im.examid
                where st.courseid = @p0 and st.branchid = @p1 and s.semesterid = @p2 and s.regulation = @p3 and im.examid = @p4
                    and (@p5 <= 0 or st.sectionid = @p5)
                order by st.rollno", courseId, branchId, semesterId, regulation, examId, sectionId);
        }

        /// <summary>
        /// Stores imported internal marks. The rows carry the subject id in StudentId, the exam id in CourseId, the marks
        /// (-1 absent) in Batch and the user in UserId; the roll number must be a student of the course and branch.
        /// </summary>
        public string ImportPreviousInternalMarks(int courseid, int branchid, int markssemester, short loginUserId, DataTable dstud)
        {
            return Save(exec =>
            {
                foreach (DataRow dr in dstud.Rows)
                {
                    if (exec(@"insert into tblinternalmarks (studentid, subjectid, examid, marks, enteredby)
                            select studentid, @p0, @p1, @p2, @p3 from tblstudents where rollno = @p4 and courseid = @p5 and branchid = @p6
                            on conflict (studentid, subjectid, examid) do update set marks = excluded.marks, enteredby = excluded.enteredby",
                            dr["StudentId"], dr["CourseId"], dr["Batch"], dr["UserId"], dr["RollNo"], courseid, branchid) == 0)
                        return "Roll number " + dr["RollNo"] + " is not a student of this course and branch";
                }
                return "";
            });
        }
    }
}
