using System.IO;
using Xunit;

namespace Lorririx.NetExam.Tests
{
    public class PaperProductorTests
    {
        [Fact]
        public void StudentWithNoExamGetsNoPackage()
        {
            using (TestBank bank = new TestBank())
            {
                Assert.False(PaperProductor.ExamPageIssue(bank.ConnString, bank.Folder, "S999"));
                Assert.False(Directory.Exists(Path.Combine(bank.Folder, "ExamPage")));
            }
        }
    }
}
