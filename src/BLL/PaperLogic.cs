/*
 * Builds new exam papers from a question-store database and loads saved ones. The constructor
 * looks up the store's file name in Store_List and keeps one QuestionStoreDac for it. The list,
 * random-paper, question-store, CreatePaper and one-argument ReadPaper calls all use that
 * instance, while the three-argument ReadPaper opens its own. CreatePaper draws random questions
 * for each PaperModeParaEntity group and splits the group's score evenly, whereas ReadPaper
 * rebuilds a saved paper with its stored scores. Both map rows into PaperQuestionEntity the same
 * way, and type-5 operation questions take their steps from Store_OprateStep.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Lorririx.API;
namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// One group of a paper mode: how many questions of one type to draw, optional difficulty and
    /// knowledge-point filters, and the score for the whole group. The string fields start as null,
    /// and CreatePaper skips a filter only when its value is exactly empty, so a null EasyLevel
    /// becomes EasyLevel = ''.
    /// </summary>
    public class PaperModeParaEntity
    {
        private string modeId;
        private string questionType;
        private string questionTypeName;
        private string easyLevel;
        private string kownPoint;
        /// <summary>
        /// This is the total for the whole group, not for each question; CreatePaper divides it by
        /// QuestionCount.
        /// </summary>
        private decimal score;
        private int questionCount;
        public string ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }
        public string QuestionType
        {
            get { return questionType; }
            set { questionType = value; }
        }
        public string QuestionTypeName
        {
            get { return questionTypeName; }
            set { questionTypeName = value; }
        }
        public string EasyLevel
        {
            get { return easyLevel; }
            set { easyLevel = value; }
        }
        public string KownPoint
        {
            get { return kownPoint; }
            set { kownPoint = value; }
        }
        public decimal Score
        {
            get { return score; }
            set { score = value; }
        }
        public int QuestionCount
        {
            get { return questionCount; }
            set { questionCount = value; }
        }
    }
    public class PaperLogic
    {
        /// <summary>
        /// Opened once by the constructor; the three-argument ReadPaper does not use it and opens
        /// its own store instead.
        /// </summary>
        private QuestionStoreDac storeFile = null;
        /// <summary>
        /// Kept so the one-argument ReadPaper can copy it onto the paper it returns.
        /// </summary>
        private string storeId = "";



        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="storeId">题库名称</param>
        public PaperLogic(string storeId)
        {
            this.storeId = storeId;
            // The id is turned into a file name through Store_List before the store is opened; an
            // unknown id gives an empty file name, and that name is still passed to
            // QuestionStoreDac.
            string storeFileName = getStoreFileName(storeId);
            storeFile = new QuestionStoreDac(storeFileName);
        }
        
        
        /// <summary>
        /// Lists the id and name of the papers saved for one mode; single quotes in ModeId are
        /// doubled, so O'Neil becomes O''Neil inside the literal.
        /// </summary>
        public DataTable ReadPaperList(string ModeId)
        {
            string strSql = "select PaperId,paperName from Paper_List where ModeId = '" + EscapeSql(ModeId) + "'";

            DataSet ds = storeFile.ExecuteQuery(strSql, "Paper_List");

            return ds.Tables[0];
        }
        public string getRandomPaperId(string ModeId)
        {
            return storeFile.getRandomPaperId(ModeId);
        }

        public DataSet ReadQuestionStore()
        {
            // Both whole tables come back in one DataSet under the names question and
            // oprateQuestion, the same names that ReadPaper uses.
            string[] sqlArray = new string[2];
            sqlArray[0] = "select * from Store_Questions";
            sqlArray[1] = "select * from Store_OprateStep";
            string[] tbArray = new string[2];
            tbArray[0] = "question";
            tbArray[1] = "oprateQuestion";
            return storeFile.ExecuteQuery(sqlArray, tbArray);
        }

        /// <summary>
        /// The paper is built in memory only: PaperId stays empty, and TotalScore is copied from
        /// the mode instead of being summed from the drawn questions.
        /// </summary>
        public PaperEntity CreatePaper(PaperModeEntity mode, string paperName)
        {
            PaperEntity paper = new PaperEntity();
            paper.PaperName = paperName;
            paper.ModeId = mode.ModeId;
            paper.StoreId = mode.SourseStoreId;
            paper.TotalScore = mode.TotalScore;

            // Gains one " and QuesId<>N" clause for each question drawn and is appended to every
            // later filter, so a question picked for one group is not picked again for a later
            // group; QuesId is compared unquoted, as a number.
            string existCQId = "";//已经存在的操作题题干

            // All steps are read once before the loop and then filtered in memory for each
            // operation question, so no query runs per question.
            DataTable dtOperateStep = readOprateStep();

            foreach ( PaperModeParaEntity para in mode.ParaCollection )
            {
                // An empty EasyLevel or KownPoint adds no condition; otherwise the filter narrows
                // by difficulty, or by the knowledge codes that Store_KownPoint lists for the
                // given point names.
                string strEasy = para.EasyLevel == "" ? "" : " and EasyLevel = '" + EscapeSql(para.EasyLevel) + "' " ;
                string strKnow = para.KownPoint == "" ? "" : " and KnowRange in (select DM from Store_KownPoint where MC in (" + Func.AddFormat(para.KownPoint) + ")) ";
                // Each question gets an equal share, so Score 10 with QuestionCount 4 gives 2.5.
                // The decimal is cast to double first, so a count of zero gives an infinite or NaN
                // share rather than an exception, and ToString formats the share in the current
                // culture.
                double score = (double)para.Score / para.QuestionCount;

                // Asks the store for QuestionCount random rows that match the type and the filters
                // above; for example, type 1, EasyLevel 2 and an earlier pick 17 give QuesType='1'
                // and EasyLevel = '2'  and QuesId<>17.
                DataSet ds = storeFile.getRndSubjects(para.QuestionCount, "QuesType='" + EscapeSql(para.QuestionType) + "'" + strEasy + strKnow + existCQId);

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Types 1 to 4 keep the image and all four options, and no steps are attached
                    // to them. Operation questions (type 5) take the steps branch.
                    if ( ds.Tables[0].Rows[i]["QuesType"].ToString().Trim() != "5" )//操作题比较特殊
                    {
                        PaperQuestionEntity question = new PaperQuestionEntity();
                        question.GroupQuestionID = ds.Tables[0].Rows[i]["QuesId"].ToString().Trim();
                        question.QuestionImagePath = ds.Tables[0].Rows[i]["imagePath"].ToString().Trim();
                        question.QuestionKen = ds.Tables[0].Rows[i]["KnowRange"].ToString().Trim();
                        question.QuestionMark = score.ToString().Trim();
                        question.QuestionMS = ds.Tables[0].Rows[i]["Descript"].ToString().Trim();
                        question.QuestionStraitGrade = ds.Tables[0].Rows[i]["EasyLevel"].ToString().Trim();
                        question.QuestionType = ds.Tables[0].Rows[i]["QuesType"].ToString().Trim();
                        question.QuestionXX1 = ds.Tables[0].Rows[i]["Option1"].ToString().Trim();
                        question.QuestionXX2 = ds.Tables[0].Rows[i]["Option2"].ToString().Trim();
                        question.QuestionXX3 = ds.Tables[0].Rows[i]["Option3"].ToString().Trim();
                        question.QuestionXX4 = ds.Tables[0].Rows[i]["Option4"].ToString().Trim();

                        // The id is added only after the question is built, so the exclusion
                        // applies to later getRndSubjects calls and not to rows already returned
                        // in this batch.
                        existCQId +=" and QuesId<>" + question.GroupQuestionID + "";
                        paper.QuestionCollection.Add(question);
                    }
                    else//操作题读取操作步骤
                    {
                        PaperQuestionEntity question = new PaperQuestionEntity();
                        question.GroupQuestionID = ds.Tables[0].Rows[i]["QuesId"].ToString().Trim();
                        question.PageQuestionID = "";
                        question.QuestionKen = ds.Tables[0].Rows[i]["KnowRange"].ToString().Trim();
                        question.QuestionMark = score.ToString().Trim();
                        question.QuestionMS = ds.Tables[0].Rows[i]["Descript"].ToString().Trim();
                        question.QuestionStraitGrade = ds.Tables[0].Rows[i]["EasyLevel"].ToString().Trim();
                        question.QuestionType = ds.Tables[0].Rows[i]["QuesType"].ToString().Trim();
                        // Steps are matched to the question by QuesId as a string and sorted by
                        // OprateCode, so the order of Pr follows OprateCode.
                        DataRow[] drOpSteps = dtOperateStep.Select("QuesId='" + question.GroupQuestionID.Trim() + "'", "OprateCode");
                        // The first step's Param1 names the material file; a question with no
                        // steps gets an empty MaterialFile and an empty Pr.
                        question.MaterialFile = drOpSteps.Length > 0 ? drOpSteps[0]["Param1"].ToString().Trim() : "";
                        // The layout is chosen by KnowRange, not QuesType: any value other than 6
                        // keeps only the step descriptions.
                        if (question.QuestionKen.Trim() != "6")//操作流程题
                        {
                            string[] ps = new String[drOpSteps.Length];
                            for (int j = 0; j < drOpSteps.Length; j++)
                            {
                                ps[j] = drOpSteps[j]["StepDescript"].ToString().Trim();
                            }
                            // Only knowledge range 0 also keeps Option1 from the question row.
                            if (question.QuestionKen.Trim() == "0")//小焊不是场景操作题
                            {
                                question.QuestionXX1 = ds.Tables[0].Rows[i]["Option1"].ToString().Trim();
                            }
                            question.Pr = ps;
                        }
                        else//是场景操作题
                        {
                            String[] ps = new String[drOpSteps.Length];                          
                            for (int j = 0; j < drOpSteps.Length; j++)
                            {//[子任务描述$subtasksId$param1$param2]  
                                // Each scene step packs four fields into one string with $ between
                                // them; for example, description Wire, code 2, Param1 a.dwg and an
                                // empty Param2 give Wire$2$a.dwg$.
                                ps[j] =
                                drOpSteps[j]["StepDescript"].ToString().Trim() + "$" +
                                drOpSteps[j]["OprateCode"].ToString().Trim()
                                + "$" + drOpSteps[j]["Param1"].ToString().Trim()
                                + "$" + drOpSteps[j]["Param2"].ToString().Trim();
                                                          
                            }
                            question.Pr = ps;
                        }                        
                        // Operation questions are also added to the exclusion chain.
                        existCQId +=" and QuesId<>" + question.GroupQuestionID + "";
                        paper.QuestionCollection.Add(question);
                    }
                }
            }
            return paper;
        }

        /// <summary>
        /// Reads every step of every question in the store, not only the steps of the paper being
        /// built.
        /// </summary>
        private System.Data.DataTable readOprateStep()
        {
            string strSql = "select * from Store_OprateStep";
            DataSet ds = storeFile.ExecuteQuery(strSql, "Store_OprateStep");
            return ds.Tables[0];
        }


        /// <summary>
        /// Loads a saved paper as raw tables from the store named by storeId, not the one opened in
        /// the constructor. The result holds three tables: question (paper rows joined to store
        /// questions), oprateQuestion (only QuesId and StepDescript) and mode (type, score and
        /// amount for each mode parameter).
        /// </summary>
        public System.Data.DataSet ReadPaper(string paperId,string storeId, string modeId)
        {
            string strModeMark = "select QuesType,Score,Amount from Mode_Param where ModeId = '" + EscapeSql(modeId) + "'";
            string[] sqlArray = new string[2];
            // A non-numeric paperId becomes NULL through SqlNumber, and PaperId = NULL matches no
            // row, so both paper tables come back empty.
            sqlArray[0] = "select a.OrderId,a.Score,b.* from Paper_Questions as a inner join  Store_Questions as b on a.QuesId = b.QuesId where a.PaperId = " + SqlNumber(paperId);
            sqlArray[1] = "select QuesId,StepDescript from Store_OprateStep where QuesId in (select QuesId from Paper_Questions where PaperId = " + SqlNumber(paperId) + ")";
            string[] tbArray = new string[2];
            tbArray[0] = "question";
            tbArray[1] = "oprateQuestion";

            string storeFileName = getStoreFileName(storeId);

            QuestionStoreDac store = new QuestionStoreDac(storeFileName);
            DataSet dsModeMark = store.ExecuteQuery(strModeMark, "mode");
            DataSet ds = store.ExecuteQuery(sqlArray, tbArray);
            // The mode table is copied because a DataTable that already belongs to one DataSet
            // cannot be added to another.
            ds.Tables.Add(dsModeMark.Tables["mode"].Copy());
            return ds;
        }
        /// <summary>
        /// Rebuilds a saved paper from the constructor's store. Each score is the Score stored in
        /// Paper_Questions, not a recomputed share, and PaperName, ModeId and TotalScore stay at
        /// their defaults.
        /// </summary>
        public PaperEntity ReadPaper(string paperId)
        {
            PaperEntity paper=new PaperEntity();
            paper.PaperId = paperId;
            paper.StoreId = storeId;
            string[] sqlArray = new string[2];
            sqlArray[0] = "select a.OrderId,a.Score,b.* from Paper_Questions as a inner join  Store_Questions as b on a.QuesId = b.QuesId where a.PaperId = " + SqlNumber(paperId);
            // Unlike the three-argument overload, this query selects every step column, because
            // the OprateCode sort and the Param1 and Param2 reads below need them.
            sqlArray[1] = "select * from Store_OprateStep where QuesId in (select QuesId from Paper_Questions where PaperId = " + SqlNumber(paperId) + ")";
            string[] tbArray = new string[2];
            tbArray[0] = "question";
            tbArray[1] = "oprateQuestion";
            DataSet ds = storeFile.ExecuteQuery(sqlArray, tbArray);
            //试题
            for (int i = 0; i < ds.Tables["question"].Rows.Count; i++)
            {
                // Rows are mapped as in CreatePaper, except that QuestionMark comes from the
                // stored Score column and no exclusion clauses are built.
                if ( ds.Tables[0].Rows[i]["QuesType"].ToString().Trim() != "5" )//非操作题
                {
                    PaperQuestionEntity question = new PaperQuestionEntity();
                    question.GroupQuestionID = ds.Tables[0].Rows[i]["QuesId"].ToString().Trim();
                    question.QuestionImagePath = ds.Tables[0].Rows[i]["imagePath"].ToString().Trim();
                    question.QuestionKen = ds.Tables[0].Rows[i]["KnowRange"].ToString().Trim();
                    question.QuestionMark = ds.Tables[0].Rows[i]["Score"].ToString().Trim();
                    question.QuestionMS = ds.Tables[0].Rows[i]["Descript"].ToString().Trim();
                    question.QuestionStraitGrade = ds.Tables[0].Rows[i]["EasyLevel"].ToString().Trim();
                    question.QuestionType = ds.Tables[0].Rows[i]["QuesType"].ToString().Trim();
                    question.QuestionXX1 = ds.Tables[0].Rows[i]["Option1"].ToString().Trim();
                    question.QuestionXX2 = ds.Tables[0].Rows[i]["Option2"].ToString().Trim();
                    question.QuestionXX3 = ds.Tables[0].Rows[i]["Option3"].ToString().Trim();
                    question.QuestionXX4 = ds.Tables[0].Rows[i]["Option4"].ToString().Trim();
                    paper.QuestionCollection.Add(question);
                }
                else//操作题读取操作步骤
                {
                    PaperQuestionEntity question = new PaperQuestionEntity();
                    question.GroupQuestionID = ds.Tables[0].Rows[i]["QuesId"].ToString().Trim();
                    question.PageQuestionID = "";
                    question.QuestionKen = ds.Tables[0].Rows[i]["KnowRange"].ToString().Trim();
                    question.QuestionMark = ds.Tables[0].Rows[i]["Score"].ToString().Trim();
                    question.QuestionMS = ds.Tables[0].Rows[i]["Descript"].ToString().Trim();
                    question.QuestionStraitGrade = ds.Tables[0].Rows[i]["EasyLevel"].ToString().Trim();
                    question.QuestionType = ds.Tables[0].Rows[i]["QuesType"].ToString().Trim();
                    // As in CreatePaper, the steps are sorted by OprateCode and the first one gives
                    // the material file.
                    DataRow[] drOpSteps = ds.Tables["oprateQuestion"].Select("QuesId='" + question.GroupQuestionID.Trim() + "'", "OprateCode");
                    question.MaterialFile = drOpSteps.Length > 0 ? drOpSteps[0]["Param1"].ToString().Trim() : "";
                    // Same KnowRange split as CreatePaper: 6 packs each step as
                    // description$code$Param1$Param2, any other value keeps descriptions only, and
                    // 0 also keeps Option1.
                    if (question.QuestionKen.Trim() != "6")//操作流程题
                    {
                        String[] ps = new String[drOpSteps.Length];
                        for (int j = 0; j < drOpSteps.Length; j++)
                        {
                            ps[j] = drOpSteps[j]["StepDescript"].ToString().Trim();
                        }
                        if (question.QuestionKen.Trim() == "0")//小焊
                        {
                            question.QuestionXX1 = ds.Tables[0].Rows[i]["Option1"].ToString().Trim();
                        }
                        question.Pr = ps;
                    }
                    else//是场景操作题
                    {
                        String[] ps = new String[drOpSteps.Length];
                        for (int j = 0; j < drOpSteps.Length; j++)
                        {//[子任务描述$subtasksId$param1$param2]
                            ps[j] =
                            drOpSteps[j]["StepDescript"].ToString().Trim() + "$" +
                            drOpSteps[j]["OprateCode"].ToString().Trim()
                            + "$" + drOpSteps[j]["Param1"].ToString().Trim()
                            + "$" + drOpSteps[j]["Param2"].ToString().Trim();
                        }
                        question.Pr = ps;
                    }
                    paper.QuestionCollection.Add(question);
                }
            }
            return paper;
        }


        /// <summary>
        /// 获取考试试题类型的名称
        /// </summary>
        /// <param name="typeCode">题目类型代码</param>
        /// <returns></returns>
        private string GetQuestionTypeName(string typeCode)
        {
            // Maps type codes 1 to 5 to their display names (single choice, multiple choice,
            // true/false, fill-in, operation); any other code, including an untrimmed one such as
            // "1 ", gives an empty string.
            switch (typeCode)
            {
                case "1":
                    return "单选题";
                case "2":
                    return "多选题";
                case "3":
                    return "判断题";
                case "4":
                    return "填空题";
                case "5":
                    return "操作题";
                default:
                    return "";
            }
        }


        private string getStoreFileName(string storeId)
        {
            // Single quotes in the store id are doubled; the lookup runs through
            // UniDac.ExecuteScalar and not through a question store.
            string strSql = string.Format("select FileName from Store_List where StoreId = '{0}'", EscapeSql(storeId));

            object storeTag = Lorririx.API.UniDac.ExecuteScalar(strSql);
            // When the query returns null, the file name is empty.
            return storeTag == null ? "" : storeTag.ToString();
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote for use inside a quoted SQL literal and turns null into
            // empty, so it's becomes it''s.
            return value == null ? "" : value.Replace("'", "''");
        }

        private static string SqlNumber(string value)
        {
            long number;
            // Writes the id as a plain integer when it parses as a long, so " 42" becomes 42, and
            // writes the SQL keyword NULL otherwise, for example for 4a.
            return long.TryParse(value, out number) ? number.ToString(System.Globalization.CultureInfo.InvariantCulture) : "NULL";
        }
    }
    
}
