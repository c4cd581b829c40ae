/*
 * Tests PaperLogic against a TestBank by listing and picking stored papers, reading the whole
 * bank, reading one paper with its mode, and drawing a new paper from rules. Paper and question
 * rows exist only in the bank file that the exam database's Store_List names for store "1", so
 * each passing result shows the logic reaching that file.
 */
using System.Data;
using System.Linq;
using Lorririx.API;
using Lorririx.NetExam.BLL;
using Xunit;

namespace Lorririx.NetExam.Tests
{
    public class PaperLogicTests
    {
        private static PaperLogic Open(TestBank bank)
        {
            // Must come before any query, since UniDac reads SysEnv.ConnString on every call; that
            // shared value is also why the test assembly runs serially.
            SysEnv.ConnString = bank.ConnString;
            return new PaperLogic("1");
        }

        [Fact]
        public void StoredPapersOfAModeAreListedAndOneIsPicked()
        {
            using (TestBank bank = new TestBank())
            {
                PaperLogic logic = Open(bank);

                DataTable papers = logic.ReadPaperList("M1");
                // The ids are ordered before comparing so the test does not depend on the query's
                // row order.
                Assert.Equal(new[] { "1", "2" }, papers.Rows.Cast<DataRow>().Select(r => r["PaperId"].ToString()).OrderBy(id => id));
                Assert.Equal("甲", papers.Select("PaperId = 1")[0]["paperName"]);
                Assert.Contains(logic.getRandomPaperId("M1"), new[] { "1", "2" });

                // M2 has no row in the bank's Paper_List, which gives an empty table and an
                // empty-string id rather than null.
                Assert.Empty(logic.ReadPaperList("M2").Rows);
                Assert.Equal("", logic.getRandomPaperId("M2"));
            }
        }

        [Fact]
        public void ReadQuestionStoreGivesQuestionsAndSteps()
        {
            using (TestBank bank = new TestBank())
            {
                DataSet ds = Open(bank).ReadQuestionStore();

                // 9 and 5 are the row counts that BankData puts into Store_Questions and
                // Store_OprateStep.
                Assert.Equal(9, ds.Tables["question"].Rows.Count);
                Assert.Equal(5, ds.Tables["oprateQuestion"].Rows.Count);
            }
        }

        [Fact]
        public void ReadPaperWithModeReadsTheBankFile()
        {
            using (TestBank bank = new TestBank())
            {
                DataSet ds = Open(bank).ReadPaper("3", "1", "M1");

                DataTable questions = ds.Tables["question"];
                Assert.Equal(2, questions.Rows.Count);
                // Paper 3 holds question 1 at 10 points and question 40 at 80 in Paper_Questions,
                // so the three step rows are question 40's.
                Assert.Equal("80", questions.Select("QuesId = 40")[0]["Score"].ToString());
                Assert.Equal(3, ds.Tables["oprateQuestion"].Rows.Count);
                // The bank file's Mode_Param has one rule for M1; the exam database's has five.
                DataRow mode = ds.Tables["mode"].Rows.Cast<DataRow>().Single();
                Assert.Equal("2", mode["Amount"].ToString());
            }
        }

        [Fact]
        public void CreatePaperFollowsEachRuleAndDrawsNoQuestionTwice()
        {
            using (TestBank bank = new TestBank())
            {
                PaperModeEntity mode = new PaperModeEntity();
                mode.ModeId = "M9";
                mode.SourseStoreId = "1";
                mode.TotalScore = 40;
                mode.ParaCollection.Add(new PaperModeParaEntity { QuestionType = "1", EasyLevel = "2", KownPoint = "", QuestionCount = 5, Score = 10 });
                mode.ParaCollection.Add(new PaperModeParaEntity { QuestionType = "1", EasyLevel = "", KownPoint = "网络,文档", QuestionCount = 10, Score = 30 });

                PaperEntity paper = Open(bank).CreatePaper(mode, "练习");

                string[] ids = paper.QuestionCollection.Select(q => q.GroupQuestionID).ToArray();
                // Level 2 holds only 2 and 4; the names map to points 1 and 2, of which only 1 is
                // left; 3 is of point 7.
                Assert.Equal(new[] { "2", "4" }, ids.Take(2).OrderBy(id => id));
                Assert.Equal(new[] { "1" }, ids.Skip(2));
                // The marks agree with each rule's Score over its QuestionCount (10/5 = 2 and
                // 30/10 = 3), though fewer questions were drawn; TotalScore stays the mode's 40,
                // not the 7 the marks add up to.
                Assert.Equal("2", paper.QuestionCollection[0].QuestionMark);
                Assert.Equal("3", paper.QuestionCollection[2].QuestionMark);
                Assert.Equal("1", paper.StoreId);
                Assert.Equal(40, paper.TotalScore);
            }
        }
    }
}
