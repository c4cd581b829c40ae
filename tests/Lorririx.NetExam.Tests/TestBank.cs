/*
 * Builds a throwaway fixture: a unique temp folder holding an exam database and a bank database,
 * both made from the same schema and filled with fixed rows, plus the image and material files the
 * library copies. The constructor works in order: exam schema and data first, then the Store_List
 * row that points store 1 at the bank file, then the bank's own data. Helpers give the paths, the
 * connection string and a student's package folder, and decrypt .epp files; Dispose deletes
 * everything.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Mono.Data.Sqlite;
using Xunit;

// SysEnv.ConnString is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorririx.NetExam.Tests
{
    /// <summary>
    /// An exam database and a separate bank file, both made from src/Schema.sql in a temporary
    /// folder that also serves as the work folder.
    /// </summary>
    internal sealed class TestBank : IDisposable
    {
        /// <summary>
        /// Exam-side rows cover modes, the five M1 rules, exams and which student sits which exam.
        /// E1's fourth field is '0' and goes with a drawn paper in the tests, while E2 and E3 have
        /// '1' and use stored papers.
        /// </summary>
        private const string ExamData = @"
insert into Store_QuestionType values ('1','单选题'),('2','多选题'),('3','判断题'),('4','填空题'),('5','操作题');
insert into Mode_List values ('M1','随机','1',100,''),('M2','无试卷','1',100,''),('M3','固定','1',90,'');
insert into Mode_Param values ('M1','1','1','网络',1,10),('M1','2','','',1,10),('M1','3','','',1,10),
    ('M1','4','','',1,10),('M1','5','','',2,60);
insert into Exam_List values ('E1','随机','M1','0','','','0',60,100,'1'),('E2','固定','M3','1','','','0',60,90,'1'),
    ('E3','无试卷','M2','1','','','0',60,100,'1');
insert into Stdnt_ExamInfo values ('S001','E1'),('S002','E2'),('S003','E3');";

        /// <summary>
        /// Bank-side rows: questions 2 and 4 are the only type-1 questions at level 2, question 3
        /// has point 7 so no named point matches it, and the steps are inserted out of order. This
        /// file's own Mode_Param holds one M1 rule, and ReadPaper reads it in place of the exam
        /// database's five.
        /// </summary>
        private const string BankData = @"
insert into Store_KownPoint values ('1','网络'),('2','文档'),('7','其他');
insert into Store_Questions values
    (1,'1','1','传输层协议是？','1','q1.png','TCP','IP','ARP','HTTP'),
    (2,'1','2','q2','2','','a','b','c','d'),
    (3,'1','7','q3','1','','a','b','c','d'),
    (4,'1','1','q4','2','','a','b','c','d'),
    (10,'2','1','应用层协议有？','1','','HTTP','FTP','SMTP','IP'),
    (20,'3','1','HTTP 使用 80 端口。','1','','','','',''),
    (30,'4','1','FTP 使用__和__端口。','1','','20','21','',''),
    (40,'5','2','编辑文档','1','','','','',''),
    (41,'5','6','网站操作','1','','','','','');
insert into Store_OprateStep values (40,3,'保存文档','',''),(40,1,'打开文档','a.doc',''),(40,2,'设置标题','',''),
    (41,61,'访问首页','http://www.example.com','80'),(41,66,'下载文件','ftp://files.example.com','21');
insert into Paper_List values (1,'甲','M1'),(2,'乙','M1'),(3,'丙','M3');
insert into Paper_Questions values (1,1,1,10),(1,20,2,10),(2,10,1,20),(3,1,1,10),(3,40,2,80);
insert into Mode_Param values ('M1','1','','',2,20);";

        /// <summary>
        /// A new GUID per instance keeps each test's files apart.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "netexam-" + Guid.NewGuid().ToString("N"));

        public TestBank()
        {
            // Schema.sql is read from the test output folder, so it has to be copied there at
            // build time.
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql"));
            Directory.CreateDirectory(Folder);
            // Opening a SQLite connection creates the database file, so the first Run on each path
            // makes it.
            Run(ExamDb, schema + ExamData);
            // The bank path is bound as @p0, so Store_List points store 1 at the bank file's
            // absolute path.
            Run(ExamDb, "insert into Store_List values ('1', @p0)", BankDb);
            Run(BankDb, schema + BankData);
            // Question 1's image and question 40's material folder, where the library looks.
            Directory.CreateDirectory(Path.Combine(Folder, "1"));
            File.WriteAllText(Path.Combine(Folder, "1", "q1.png"), "image");
            Directory.CreateDirectory(Path.Combine(Folder, "Material", "Store_1", "40"));
            File.WriteAllText(Path.Combine(Folder, "Material", "Store_1", "40", "a.doc"), "material");
        }

        public string ExamDb
        {
            get { return Path.Combine(Folder, "exam.db"); }
        }

        public string BankDb
        {
            get { return Path.Combine(Folder, "bank.db"); }
        }

        public string ConnString
        {
            get { return "Data Source=" + ExamDb; }
        }

        /// <summary>
        /// The student's package folder under the work folder.
        /// </summary>
        public string Package(string examId, string studentId)
        {
            return Path.Combine(Folder, "ExamPage", examId, studentId);
        }

        /// <summary>
        /// Decrypts a .epp file (DES, key and IV "NetExam8", GB2312 text) into its XML.
        /// </summary>
        public static XmlDocument ReadEpp(string path)
        {
            // DES.Create defaults to CBC and PKCS7, the same settings that CryptoFile.Write sets
            // explicitly.
            byte[] cipher = File.ReadAllBytes(path);
            byte[] key = Encoding.ASCII.GetBytes("NetExam8");
            using (DES des = DES.Create())
            using (ICryptoTransform decryptor = des.CreateDecryptor(key, key))
            {
                byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Encoding.GetEncoding("GB2312").GetString(plain));
                return doc;
            }
        }

        public static void Run(string db, string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + db))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // The delete is recursive, so the databases and any issued packages go with the
            // folder.
            Directory.Delete(Folder, true);
        }
    }
}
