/*
 * Runs PaperProductor.ExamPageIssue end to end on a TestBank, then decrypts the student's
 * Paper_<id>.epp with TestBank.ReadEpp and checks the subject elements and the image and material
 * files copied beside them. Subjects gives the root's child elements and Items the texts under a
 * subject's Items element. The cases are a student with no exam, a paper drawn from the exam
 * database's rules, a stored paper, and a mode with no stored paper.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace Lorririx.NetExam.Tests
{
    public class PaperProductorTests
    {
        private static XmlElement[] Subjects(XmlElement paper)
        {
            return paper.ChildNodes.Cast<XmlElement>().ToArray();
        }

        private static string[] Items(XmlElement subject)
        {
            return subject["Items"].ChildNodes.Cast<XmlElement>().Select(item => item.InnerText).ToArray();
        }

        [Fact]
        public void StudentWithNoExamGetsNoPackage()
        {
            using (TestBank bank = new TestBank())
            {
                // S999 has no Stdnt_ExamInfo row, so the call returns false and creates no
                // ExamPage folder.
                Assert.False(PaperProductor.ExamPageIssue(bank.ConnString, bank.Folder, "S999"));
                Assert.False(Directory.Exists(Path.Combine(bank.Folder, "ExamPage")));
            }
        }

        [Fact]
        public void RandomPaperPackageHoldsEveryQuestionKind()
        {
            using (TestBank bank = new TestBank())
            {
                Assert.True(PaperProductor.ExamPageIssue(bank.ConnString, bank.Folder, "S001"));

                string package = bank.Package("E1", "S001");
                XmlElement paper = TestBank.ReadEpp(Path.Combine(package, "Paper_S001.epp")).DocumentElement;
                Assert.Equal("S001", paper.GetAttribute("ExamineeId"));
                Assert.Equal("E1", paper.GetAttribute("ExamId"));
                XmlElement[] subjects = Subjects(paper);
                // M1's five rules in the exam database ask for one question of each kind 1 to 4
                // and two of kind 5. The kind-1 rule (level 1, point 网络) matches only question 1,
                // so subjects[0] is fixed, while the two kind-5 questions can come in either
                // order; the checks below therefore look them up by QuesId.
                Assert.Equal(new[] { "1", "2", "3", "4", "5", "5" }, subjects.Select(s => s.GetAttribute("QuesType")));
                Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, subjects.Select(s => s.GetAttribute("OrderNo")));

                Assert.Equal("q1.png", subjects[0]["Descript"].GetAttribute("Image"));
                Assert.Equal(new[] { "TCP", "IP", "ARP", "HTTP" }, Items(subjects[0]));
                Assert.Equal(new[] { "对", "错" }, Items(subjects[2]));
                Assert.Equal(new[] { "", "" }, Items(subjects[3]));
                // The image sits in the work folder's "1" folder and is copied into the exam's
                // shared Images folder.
                Assert.True(File.Exists(Path.Combine(bank.Folder, "ExamPage", "E1", "Images", "q1.png")));

                // Kind 2: the first step names the material file and is left out of the text.
                XmlElement edit = subjects.Single(s => s.GetAttribute("QuesId") == "40");
                string orderNo = edit.GetAttribute("OrderNo");
                // The C# literal holds two backslashes, so FileName is the order number, a doubled
                // backslash, then the first step's file name.
                Assert.Equal(orderNo + "\\\\a.doc", edit.GetAttribute("FileName"));
                // Steps are stored as 3, 1, 2. After sorting and dropping step 1, step 2 becomes
                // 第1步 and step 3 becomes 第2步.
                Assert.Equal("[br]第1步：设置标题[br]第2步：保存文档", edit["Descript"].InnerText);
                Assert.True(File.Exists(Path.Combine(package, orderNo, "a.doc")));

                XmlElement site = subjects.Single(s => s.GetAttribute("QuesId") == "41");
                Assert.Equal("[br]第1步：访问首页[br]第2步：下载文件(要求保存在题目文件夹下)", site["Descript"].InnerText);
                // Each item is the step number, the host taken from the step's URL without its
                // scheme, and the port.
                Assert.Equal(new[] { "61 www.example.com 80", "66 files.example.com 21" }, Items(site));
            }
        }

        [Fact]
        public void FixedPaperExamsReadTheStoredPaperOrNone()
        {
            using (TestBank bank = new TestBank())
            {
                // Mode M2 has no stored paper: the package holds an empty paper.
                Assert.True(PaperProductor.ExamPageIssue(bank.ConnString, bank.Folder, "S003"));
                XmlElement empty = TestBank.ReadEpp(Path.Combine(bank.Package("E3", "S003"), "Paper_S003.epp")).DocumentElement;
                Assert.Equal("S003", empty.GetAttribute("ExamineeId"));
                Assert.Equal("E3", empty.GetAttribute("ExamId"));
                Assert.Empty(empty.ChildNodes);

                // The two-argument call uses the connection string of the call before.
                Assert.True(PaperProductor.ExamPageIssue(bank.Folder, "S002"));
                string package = bank.Package("E2", "S002");
                XmlElement paper = TestBank.ReadEpp(Path.Combine(package, "Paper_S002.epp")).DocumentElement;
                Assert.Equal("3", paper.GetAttribute("PaperId"));
                XmlElement[] subjects = Subjects(paper);
                // Scores and order come from Paper_Questions: question 1 at order 1 with 10 points
                // and question 40 at order 2 with 80, so the material goes under folder 2.
                Assert.Equal(new[] { "10", "80" }, subjects.Select(s => s.GetAttribute("Score")));
                Assert.Equal("2\\\\a.doc", subjects[1].GetAttribute("FileName"));
                Assert.Equal("[br]第1步：设置标题[br]第2步：保存文档", subjects[1]["Descript"].InnerText);
                Assert.True(File.Exists(Path.Combine(package, "2", "a.doc")));
            }
        }
    }
}
