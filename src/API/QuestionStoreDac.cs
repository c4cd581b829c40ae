using System.Data;

namespace Lorririx.API
{
    /// <summary>
    /// One question-bank file, the Store_List.FileName of a store, opened as a SQLite database.
    /// </summary>
    public class QuestionStoreDac
    {
        private string connString;

        /// <summary>
        /// 题库文件
        /// </summary>
        /// <param name="fileName">题库文件名</param>
        public QuestionStoreDac(string fileName)
        {
            connString = "Data Source=" + fileName;
        }

        /// <summary>
        /// The query's rows as the table tableName of a new DataSet.
        /// </summary>
        public DataSet ExecuteQuery(string sql, string tableName)
        {
            return UniDac.Fill(connString, new string[] { sql }, new string[] { tableName });
        }

        /// <summary>
        /// One DataSet holding the result of sqls[i] under the name tableNames[i].
        /// </summary>
        public DataSet ExecuteQuery(string[] sqls, string[] tableNames)
        {
            return UniDac.Fill(connString, sqls, tableNames);
        }

        /// <summary>
        /// At most count rows of Store_Questions that match condition, in random order, as the
        /// first table of the DataSet. The condition is SQL and goes in as it comes.
        /// </summary>
        public DataSet getRndSubjects(int count, string condition)
        {
            string strSql = "select * from Store_Questions where " + condition + " order by random() limit @p0";
            return UniDac.Fill(connString, new string[] { strSql }, new string[] { "Store_Questions" }, count);
        }

        /// <summary>
        /// The PaperId of one stored paper of the mode, picked at random, or "" when the mode has
        /// none.
        /// </summary>
        public string getRandomPaperId(string modeId)
        {
            object paperId = UniDac.Scalar(connString, "select PaperId from Paper_List where ModeId = @p0 order by random() limit 1", modeId);
            return paperId == null ? "" : paperId.ToString();
        }
    }
}
