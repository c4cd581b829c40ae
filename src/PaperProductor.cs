/*
 * Builds one student's exam paper package on disk. ExamPageIssue looks up the student's exam row
 * and loads the exam's mode with its per-type parameters. A BLL.PaperLogic object then either
 * composes a paper (PaperGiveType "0") or reads one picked for the mode, and the result is
 * exported. Export copies question images into a shared Images folder under
 * WorkPath/ExamPage/examId, writes the paper as XML in a per-student folder, and copies
 * operation-question material folders beside it. The XML pass numbers any question without a
 * PageQuestionID and writes that number back onto the question, and the material copy names
 * folders by that number, so writing must come before copying.
 */
using System;
using System.Xml;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace Lorririx.NetExam
{
    /// <summary>
    /// 学生试卷生成组件
    /// </summary>
    public class PaperProductor
    {
        /// <summary>
        /// 试卷生成器
        /// </summary>
        /// <param name="conString">数据库连接字符串</param>
        /// <param name="WorkPath">当前工作路径</param>
        /// <param name="studentId">学生试卷ID</param>
        /// <returns>是否成功生成试卷</returns>
        public static bool ExamPageIssue(string conString, string WorkPath, string studentId)
        {
            string newPackage = null;   //本次新建的学生试卷包目录，失败时删除
            try
            {
               // The connection string goes into the SysEnv.ConnString setting before any query
               // runs. The two-argument overload skips this step and queries with whatever value
               // that setting already holds.
               Lorririx.API.SysEnv.ConnString = conString; //传入连接字符串
                
               //根据学生ID获取考试ID和考试设定类型
                ExamEntity exam = getExamByStudentId(studentId);

               //根据考试设定类型获取试题及设定，生成并保存试卷
                BLL.PaperEntity PagePaper = ProductExamPaper(exam); 

               //生成并保存学生试卷包
               if (PagePaper != null)     
               {
                   // This is the same folder ExportExamPaper builds for the student: ExamPage,
                   // then the exam id, then the trimmed student id. For example, exam E01 and
                   // student " S001 " give WorkPath/ExamPage/E01/S001.
                   string package = Path.Combine(WorkPath, "ExamPage", exam.ExamID, studentId.Trim());
                   // The check runs before export creates anything, so it shows the state before
                   // this call. A rerun for a student who already has a package leaves newPackage
                   // null, and nothing is deleted if that rerun fails.
                   if (!Directory.Exists(package)) newPackage = package;
                   // The ExamPage folder is the package root. WorkPath is also the store root that
                   // images and material are read from.
                   ExportExamPaper(PagePaper, Path.Combine(WorkPath, "ExamPage"), WorkPath , exam.ExamID, studentId);
                   // True means the export finished without throwing. Missing source images or
                   // material folders are skipped silently and do not change this result.
                   return true;
               }
               else
               {
                   // Reached when ProductExamPaper returns null, which happens when the student's
                   // exam has an empty ModeId. Nothing has been written yet, so there is nothing
                   // to clean up.
                   return false;
               }
            }
            catch (Exception ex)
            {
                // Any failure becomes false: a missing exam, a bad mode row, a parse error or an IO
                // error. The cause goes to the trace listeners, and a package folder that this
                // call made is removed with what was written into it.
                return IssueFailed(ex, newPackage);
            }
        }

        /// <summary>
        /// 试卷生成器
        /// </summary>
        /// <param name="WorkPath">当前工作路径</param>
        /// <param name="studentId">学生试卷ID</param>
        /// <returns>是否成功生成试卷</returns>
        public static bool ExamPageIssue(string WorkPath, string studentId)
        {
            // Set only when the student's package folder is absent before export, so a failure
            // never removes a folder left by an earlier issue.
            string newPackage = null;   //本次新建的学生试卷包目录，失败时删除
            try
            {
                //根据学生ID获取考试ID和考试设定类型
                ExamEntity exam = getExamByStudentId(studentId);

                //根据考试设定类型获取试题及设定，生成并保存试卷
                BLL.PaperEntity PagePaper = ProductExamPaper(exam);

                //生成并保存学生试卷包
               if (PagePaper != null)     
               {
                   // Same package path as the three-argument overload, built from the exam id and
                   // the trimmed student id.
                   string package = Path.Combine(WorkPath, "ExamPage", exam.ExamID, studentId.Trim());
                   if (!Directory.Exists(package)) newPackage = package;
                   ExportExamPaper(PagePaper, Path.Combine(WorkPath, "ExamPage"), WorkPath, exam.ExamID, studentId);
                   return true;
               }
               else
               {
                   // False without any disk work, because no paper was produced for an exam with
                   // an empty mode id.
                   return false;
               }
            }
            catch (Exception ex)
            {
                // Failure handling is shared with the three-argument overload through IssueFailed.
                return IssueFailed(ex, newPackage);
            }
        }

        /// <summary>
        /// 试卷生成失败：报告原因，删除本次新建的试卷包
        /// </summary>
        /// <param name="ex">失败原因</param>
        /// <param name="newPackage">本次新建的学生试卷包目录，没有则为null</param>
        /// <returns>false</returns>
        private static bool IssueFailed(Exception ex, string newPackage)
        {
            // The full exception text, stack trace included, goes to the trace listeners before
            // any cleanup is tried.
            System.Diagnostics.Trace.TraceError("ExamPageIssue: " + ex);
            // Cleanup has its own try block, so a failed delete is traced as well. It never
            // replaces the false result with a second exception.
            try
            {
                // A folder that was there before keeps its files, such as a student's saved work.
                if (newPackage != null && Directory.Exists(newPackage)) Directory.Delete(newPackage, true);
            }
            catch (Exception deleteEx)
            {
                // The delete error is reported separately from the original cause, which was
                // already traced above.
                System.Diagnostics.Trace.TraceError("ExamPageIssue: " + deleteEx);
            }
            // Always false, so callers can write return IssueFailed(...) directly in their catch
            // blocks.
            return false;
        }

        #region 试卷生成试题取题
        /// <summary>
        /// 试卷生成试题取题
        /// </summary>
        /// <param name="exam">考试列表</param>
        /// <returns>学生考试试题</returns>
        private static BLL.PaperEntity ProductExamPaper(ExamEntity exam)
        {
            // Stays null unless the exam has a mode id. ExamPageIssue relies on that null to tell
            // "no paper" from a built one.
            BLL.PaperEntity paper = null;       //初始化临时存储试卷

            // getExamByStudentId never returns null, so in practice the mode id test is the check
            // that decides whether a paper is produced.
            if (exam != null && exam.ExamModeID != "")
            {
                //获取考试模式
                BLL.PaperModeEntity paperModel = GetModeDetail(exam.ExamModeID);

                //实例化业务逻辑对象
                BLL.PaperLogic logic = new BLL.PaperLogic(paperModel.SourseStoreId);

                // Only the exact string "0" composes a new paper from the mode's parameters. Any
                // other PaperGiveType, including an empty one, reads a stored paper whose id
                // getRandomPaperId picks for the mode.
                if (exam.ExamPageType == "0")
                {
                    //随机试题试卷
                    paper = logic.CreatePaper(paperModel, "");
                }
                else
                {
                    //固定试题试卷
                    paper = logic.ReadPaper(logic.getRandomPaperId(paperModel.ModeId));
                }
            }
            // A null here makes ExamPageIssue return false without touching the disk.
            return paper;
        }
        #endregion

        #region 获取试题
        /// <summary>
        /// 根据学生获取考试列表
        /// </summary>
        /// <param name="StudentId">学生ID</param>
        /// <returns>学生考试列表</returns>
        private static ExamEntity getExamByStudentId(string StudentId)
        {
            // Returned unfilled when the student has no exam, so callers see an entity with its
            // default field values rather than null.
            ExamEntity exam = new ExamEntity();
            // Single quotes in the id are doubled before it is spliced into the SQL text, so a'b
            // is sent as 'a''b'. The subquery finds every exam the student is linked to in
            // Stdnt_ExamInfo.
            string sqlString = "select * from Exam_List where ExamId in (select ExamId from Stdnt_ExamInfo where StudentId='" + (StudentId == null ? null : StudentId.Replace("'", "''")) + "')";
            // The result table is named Exam_List here, and that name is what the next check looks
            // up.
            DataSet dsResult = Lorririx.API.UniDac.ExecuteQuery(sqlString, "Exam_List");
            // Both checks are needed. A result with no tables, or a table with no rows, leaves the
            // entity unfilled instead of throwing on Rows[0].
            if (dsResult.Tables.Count > 0 && dsResult.Tables["Exam_List"].Rows.Count > 0)
            {
                // Only the first row is read, so a student linked to several exams gets whichever
                // exam the database returns first. Every field is trimmed, and a DBNull column
                // becomes an empty string through ToString.
                exam.ExamID = dsResult.Tables[0].Rows[0]["ExamId"].ToString().Trim();
                exam.ExamName = dsResult.Tables[0].Rows[0]["ExamName"].ToString().Trim();
                // ModeId feeds GetModeDetail, and an empty value here is what makes
                // ProductExamPaper return null.
                exam.ExamModeID = dsResult.Tables[0].Rows[0]["ModeId"].ToString().Trim();
                // PaperGiveType decides, in ProductExamPaper, between a composed paper and a
                // stored one.
                exam.ExamPageType = dsResult.Tables[0].Rows[0]["PaperGiveType"].ToString().Trim();
                exam.ExamStartTime = dsResult.Tables[0].Rows[0]["StartDate"].ToString().Trim();
                exam.ExamStopTime = dsResult.Tables[0].Rows[0]["EndDate"].ToString().Trim();
                exam.ExamState = dsResult.Tables[0].Rows[0]["State"].ToString().Trim();
                exam.ExamTimeLength = dsResult.Tables[0].Rows[0]["TimeSpan"].ToString().Trim();
                exam.ExamTotalScore = dsResult.Tables[0].Rows[0]["TotalScore"].ToString().Trim();
                exam.ExamQuestionStore = dsResult.Tables[0].Rows[0]["StoreId"].ToString().Trim();
            }
            return exam;
        }
          
        /// <summary>
        /// 根据模式ID加载模式
        /// </summary>
        /// <param name="ModeId">模式ID</param>
        /// <returns>模式实体</returns>
        private static BLL.PaperModeEntity GetModeDetail(string ModeId)
        {
            // Filled from two result sets fetched in one ExecuteQuery call.
            BLL.PaperModeEntity paperMode = new BLL.PaperModeEntity();
            // Quotes are doubled as in getExamByStudentId. The escaped id goes into both
            // statements, while the unescaped ModeId is what gets stored on the entities.
            string safeModeId = ModeId == null ? null : ModeId.Replace("'", "''");
            // The second statement joins each parameter row to Store_QuestionType to pick up the
            // type name MC. A parameter whose QuesType has no matching DM is left out of the
            // result.
            string[] strSql = {"select * from Mode_List where ModeId = '" + safeModeId + "'",
                               "select a.*,b.MC from Mode_Param as a inner join Store_QuestionType as b on a.QuesType = b.DM where a.ModeId='" + safeModeId + "'"};
            // Result table names, in the same order as the statements; the loops below read the
            // tables by these names.
            string[] strTable = {"Mode_List", "Mode_Param"};

            // A single round trip returns both the mode row and its parameter rows as named tables
            // in one DataSet.
            DataSet ds = Lorririx.API.UniDac.ExecuteQuery(strSql, strTable);

            //加载模式基础数据
            foreach (DataRow dr in ds.Tables["Mode_List"].Rows)
            {
                // If Mode_List has several rows for the id, the last one wins. With none, the base
                // fields keep their defaults, though parameters may still load.
                paperMode.ModeId = ModeId;
                paperMode.ModeName = dr["ModeName"].ToString().Trim();
                // StoreId becomes SourseStoreId, which ProductExamPaper hands to the PaperLogic
                // constructor.
                paperMode.SourseStoreId = dr["StoreId"].ToString().Trim();
                // A blank TotalScore becomes 0. Any other non-integer text throws FormatException,
                // which ExamPageIssue turns into false.
                paperMode.TotalScore = int.Parse(dr["TotalScore"].ToString().Trim() == "" ? "0" : dr["TotalScore"].ToString().Trim());
                paperMode.KnowPoint = dr["KnowRange"].ToString().Trim();
            }

            //加载试题模式参数
            foreach (DataRow dr in ds.Tables["Mode_Param"].Rows)
            {
                // One parameter entity is built per question-type row and appended in the order
                // the rows come back.
                BLL.PaperModeParaEntity paperModeParam = new BLL.PaperModeParaEntity();
                paperModeParam.ModeId = ModeId;
                paperModeParam.QuestionType = dr["QuesType"].ToString().Trim();
                paperModeParam.QuestionTypeName = dr["MC"].ToString().Trim();
                paperModeParam.EasyLevel = dr["EasyLevel"].ToString().Trim();
                paperModeParam.KownPoint = dr["KnowRange"].ToString().Trim();
                // Amount has no blank fallback, so a blank or non-numeric value throws and the
                // whole issue fails.
                paperModeParam.QuestionCount = int.Parse(dr["Amount"].ToString().Trim());
                // decimal.Parse follows the current culture's decimal separator. A blank Score
                // throws just as a blank Amount does.
                paperModeParam.Score = decimal.Parse(dr["Score"].ToString().Trim());
                paperMode.ParaCollection.Add(paperModeParam);
            }
            return paperMode;
        }
        #endregion  
        
        #region 生成试卷包
        /// <summary>
        /// 生成学生试卷包
        /// </summary>
        /// <param name="paper">试卷实体</param>
        /// <param name="path">试卷保存包路径</param>
        /// <param name="storePath">试卷存储路径</param>
        /// <param name="examId">考试ID</param>
        /// <param name="studentId">学生ID</param>
        private static void ExportExamPaper(BLL.PaperEntity paper, string path, string storePath, string examId, params string[] studentId)
        {
            // studentId is a params array, so the callers' single id arrives as a one-element
            // array. Each id is handled in turn against the same paper.
            for (int i = 0, count = studentId.Length; i < count; i++)
            {
                // Trimmed for the folder name only. The untrimmed id goes to ConPage, which trims
                // it again for the file name.
                string id = studentId[i].Trim();
                // Images go to the exam-level folder shared by every student of the exam, once per
                // id. Files already there are left alone, so repeat runs cost only existence
                // checks.
                ImageCopy(Path.Combine(path, examId), storePath, paper);
                // The package folder is ExamPage/examId/studentId, and the trimmed storePath is
                // the root that material folders are read from.
                ConPage(Path.Combine(path, examId, id), paper, storePath.Trim(), examId, studentId[i]);
            }
        }

        /// <summary>
        /// 复制试题中的图片
        /// </summary>
        /// <param name="TPath">试卷包路径，是试卷包内路径，所以要加Images</param>
        /// <param name="questionPath">试题存储路径，是试卷包以外的存储路径</param>
        /// <param name="paper">试卷</param>
        private static void ImageCopy(string TPath, string questionPath, BLL.PaperEntity paper)
        {
            // Walks every question whatever its type, and acts only on those that name an image.
            for (int i = 0; i < paper.QuestionCollection.Count; i++)
            {
                if (paper.QuestionCollection[i].QuestionImagePath.Trim() != "")
                {
                    // The Images folder is created only once some question has an image.
                    // CreateDirectory does nothing when the folder already exists, so calling it
                    // per question is harmless.
                    string NewDirectory = Path.Combine(TPath, "Images");
                    Directory.CreateDirectory(NewDirectory);
                    // An image already in the package is kept. Two questions naming the same file
                    // share the first copy, and a later student's run copies nothing.
                    if (!File.Exists(Path.Combine(NewDirectory, paper.QuestionCollection[i].QuestionImagePath.Trim())))
                    {
                        // The source is storePath/GroupQuestionID/imageName. A missing source is
                        // skipped without error.
                        if (File.Exists(Path.Combine(questionPath, paper.QuestionCollection[i].GroupQuestionID.Trim(), paper.QuestionCollection[i].QuestionImagePath.Trim())))
                        {
                            // File.Copy is called without overwrite; the existence check above
                            // keeps it from throwing on an existing target.
                            File.Copy(Path.Combine(questionPath, paper.QuestionCollection[i].GroupQuestionID.Trim(), paper.QuestionCollection[i].QuestionImagePath.Trim()),
                                      Path.Combine(NewDirectory, paper.QuestionCollection[i].QuestionImagePath.Trim()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 生成试卷包
        /// </summary>
        /// <param name="PagePath">试卷包存档路径</param>
        /// <param name="Page">试卷</param>
        /// <param name="QuestionGroupPath">试题包路径</param>
        /// <param name="ExamID">考试Id</param>
        /// <param name="CerID">学生Id</param>
        private static void ConPage(string PagePath, BLL.PaperEntity Page, string QuestionGroupPath, string ExamID, string CerID)
        {
            // CreateXml must run before CopyFile. The XML pass assigns order numbers to questions
            // that lack a PageQuestionID, and CopyFile names its folders by those numbers. The
            // student folder must also exist before the XML file is opened inside it.
            Directory.CreateDirectory(PagePath);
            //生成基本事件XML文档

            CreateXml(ExamID, CerID, Path.Combine(PagePath, "Paper_" + CerID.Trim() + ".epp"), ref Page);

            //复制试题相关文件到事件子目录
            CopyFile(QuestionGroupPath, PagePath, ref Page);
        }

        /// <summary>
        /// 把试题根据试题包Id到试卷包里面
        /// </summary>
        /// <param name="QuestionPath">试题包路径</param>
        /// <param name="PagePath">试卷包路径</param>
        /// <param name="Page">试卷</param>
        private static void CopyFile(string QuestionPath, string PagePath, ref BLL.PaperEntity Page)
        {
            // Material is read from storePath/Material/Store_ followed by the paper's StoreId; a
            // StoreId of 12 gives Material/Store_12.
            string loadpath = Path.Combine(QuestionPath, "Material", "Store_" + Page.StoreId);
            for (int i = 0; i < Page.QuestionCollection.Count; i++)
            {
                // Only operation questions (type 5) carry material folders; other types are passed
                // over.
                if (Page.QuestionCollection[i].QuestionType.Trim() == "5")
                {
                    // Kinds 1, 2 and 3 copy the question's own material folder, named by
                    // GroupQuestionID, to a folder named by PageQuestionID, the order number
                    // CreateXml may have just set.
                    if (Page.QuestionCollection[i].QuestionKen.Trim() == "2" | Page.QuestionCollection[i].QuestionKen.Trim() == "3" | Page.QuestionCollection[i].QuestionKen.Trim() == "1")
                    {
                        string loadFile = Path.Combine(loadpath, Page.QuestionCollection[i].GroupQuestionID);
                        string saveFile = Path.Combine(PagePath, Page.QuestionCollection[i].PageQuestionID);
                        // A missing source folder is skipped. CopyDirectory overwrites files, so a
                        // reissue refreshes the material while other files in the target folder
                        // stay.
                        if (Directory.Exists(loadFile)) CopyDirectory(loadFile, saveFile);
                    }
                    // Kinds 4, 5 and 6 get an empty folder named after the paper question id.
                    if (Page.QuestionCollection[i].QuestionKen.Trim() == "4" | Page.QuestionCollection[i].QuestionKen.Trim() == "5" | Page.QuestionCollection[i].QuestionKen.Trim() == "6")
                    {
                        string saveFile = Path.Combine(PagePath, Page.QuestionCollection[i].PageQuestionID);
                        // The existence check keeps a folder that already holds files exactly as
                        // it is.
                        if (!Directory.Exists(saveFile)) Directory.CreateDirectory(saveFile);
                    }
                }
            }
        }

        /// <summary>
        /// 将试卷转换为xml格式的存储，生成基本xml文档
        /// </summary>
        /// <param name="ExamID">考试ID</param>
        /// <param name="CerID">考试准证号（学生试卷ID）</param>
        /// <param name="FilePath">试卷保存XML文件路径</param>
        /// <param name="ExamPage">试卷</param>
        private static void CreateXml(string ExamID, string CerID, string FilePath, ref BLL.PaperEntity ExamPage)
        {
            // First writes just an empty Rslt_List root and closes the file, so XmlDocument can
            // load it as the base document to fill in memory.
            System.Xml.XmlTextWriter WriteXml = new XmlTextWriter(FilePath, Encoding.GetEncoding("GB2312"));
            //写入根的XML文件
            WriteXml.WriteStartElement("Rslt_List");
            WriteXml.WriteEndElement();
            WriteXml.Flush();
            // Close releases the file before Load opens the same path.
            WriteXml.Close();

            System.Xml.XmlDocument QuestionPaper = new XmlDocument();
            QuestionPaper.Load(FilePath);

            //添加试卷属性
            XmlAttribute AttPaperId = QuestionPaper.CreateAttribute("PaperId");
            // PaperId, ExamineeId and ExamId all go on the root element, and every value is
            // trimmed.
            AttPaperId.Value = ExamPage.PaperId.Trim();
            XmlAttribute AttCerID = QuestionPaper.CreateAttribute("ExamineeId");
            AttCerID.Value = CerID.Trim();
            XmlAttribute AttExamID = QuestionPaper.CreateAttribute("ExamId");
            AttExamID.Value = ExamID.Trim();

            QuestionPaper.DocumentElement.Attributes.Append(AttPaperId);
            QuestionPaper.DocumentElement.Attributes.Append(AttCerID);
            QuestionPaper.DocumentElement.Attributes.Append(AttExamID);

            // One counter is shared by all five passes, so numbers run on across types. Two
            // single-choice questions without ids get 1 and 2, and the first multiple-choice one
            // without an id then gets 3.
            int OrderNo = 0;       //序列号

            //先处理单选的题目
            for (int i = 0; i < ExamPage.QuestionCollection.Count; i++)
            {
                // Questions are written in five passes by type, 1 to 5, so the XML groups them in
                // that order whatever their order in the collection. A question of any other type
                // is not written and keeps its PageQuestionID.
                if (ExamPage.QuestionCollection[i].QuestionType.Trim() == "1")
                {
                    //试题
                    System.Xml.XmlElement SubQuestion = QuestionPaper.CreateElement("Subject");

                    //属性
                    XmlAttribute AttSubId = QuestionPaper.CreateAttribute("QuesId");
                    AttSubId.Value = ExamPage.QuestionCollection[i].GroupQuestionID.Trim();

                    XmlAttribute AttOrderNo = QuestionPaper.CreateAttribute("OrderNo");

                    // An existing PageQuestionID is kept as the order number and does not advance
                    // the counter. With ids "", "7", "" the questions get 1, 7 and 2.
                    if (ExamPage.QuestionCollection[i].PageQuestionID.Trim() != "") AttOrderNo.Value = ExamPage.QuestionCollection[i].PageQuestionID.Trim();
                    else
                    {
                        OrderNo++;
                        // Written back onto the question so CopyFile, which runs after this
                        // method, names its folders with the same number.
                        ExamPage.QuestionCollection[i].PageQuestionID = OrderNo.ToString().Trim();
                        AttOrderNo.Value = OrderNo.ToString();
                    }

                    XmlAttribute AttSubType = QuestionPaper.CreateAttribute("QuesType");
                    AttSubType.Value = ExamPage.QuestionCollection[i].QuestionType.Trim();
                    // The KnowRange attribute carries QuestionKen, the same value CopyFile and the
                    // type 5 pass use to pick a question's kind.
                    XmlAttribute AttSubKnowPoint = QuestionPaper.CreateAttribute("KnowRange");
                    AttSubKnowPoint.Value = ExamPage.QuestionCollection[i].QuestionKen.Trim();

                    XmlAttribute AttSubScore = QuestionPaper.CreateAttribute("Score");
                    AttSubScore.Value = ExamPage.QuestionCollection[i].QuestionMark.Trim();
                    SubQuestion.Attributes.Append(AttSubId);
                    SubQuestion.Attributes.Append(AttOrderNo);
                    SubQuestion.Attributes.Append(AttSubType);
                    SubQuestion.Attributes.Append(AttSubKnowPoint);
                    SubQuestion.Attributes.Append(AttSubScore);

                    //试题说明
                    System.Xml.XmlElement SubDescription = QuestionPaper.CreateElement("Descript");
                    // The Image attribute is always present, and it is empty when the question has
                    // no image. Its value is the bare file name ImageCopy placed in the exam's
                    // Images folder.
                    XmlAttribute AttImage = QuestionPaper.CreateAttribute("Image");
                    SubDescription.InnerText = ExamPage.QuestionCollection[i].QuestionMS.Trim();
                    AttImage.Value = ExamPage.QuestionCollection[i].QuestionImagePath.Trim();
                    SubDescription.Attributes.Append(AttImage);

                    //试题选项
                    System.Xml.XmlElement SubItems = QuestionPaper.CreateElement("Items");
                    // Exactly four Item elements hold option texts XX1 to XX4, even when some of
                    // them are blank.
                    System.Xml.XmlElement SubItem1 = QuestionPaper.CreateElement("Item");
                    SubItem1.InnerText = ExamPage.QuestionCollection[i].QuestionXX1.Trim();

                    System.Xml.XmlElement SubItem2 = QuestionPaper.CreateElement("Item");
                    SubItem2.InnerText = ExamPage.QuestionCollection[i].QuestionXX2.Trim();

                    System.Xml.XmlElement SubItem3 = QuestionPaper.CreateElement("Item");
                    SubItem3.InnerText = ExamPage.QuestionCollection[i].QuestionXX3.Trim();

                    System.Xml.XmlElement SubItem4 = QuestionPaper.CreateElement("Item");
                    SubItem4.InnerText = ExamPage.QuestionCollection[i].QuestionXX4.Trim();

                    SubItems.AppendChild(SubItem1);
                    SubItems.AppendChild(SubItem2);
                    SubItems.AppendChild(SubItem3);
                    SubItems.AppendChild(SubItem4);

                    SubQuestion.AppendChild(SubDescription);
                    SubQuestion.AppendChild(SubItems);

                    // ChildNodes[0] is the Rslt_List root, the only child the loaded file has.
                    QuestionPaper.ChildNodes[0].AppendChild(SubQuestion);
                }
            }

            //多选题目整理
            for (int i = 0; i < ExamPage.QuestionCollection.Count; i++)
            {
                // Multiple choice uses the same layout as single choice; only the selecting type
                // differs.
                if (ExamPage.QuestionCollection[i].QuestionType.Trim() == "2")
                {
                    //试题
                    System.Xml.XmlElement SubQuestion = QuestionPaper.CreateElement("Subject");

                    //属性
                    XmlAttribute AttSubId = QuestionPaper.CreateAttribute("QuesId");
                    AttSubId.Value = ExamPage.QuestionCollection[i].GroupQuestionID.Trim();

                    XmlAttribute AttOrderNo = QuestionPaper.CreateAttribute("OrderNo");

                    if (ExamPage.QuestionCollection[i].PageQuestionID.Trim() != "") AttOrderNo.Value = ExamPage.QuestionCollection[i].PageQuestionID.Trim();
                    else
                    {
                        OrderNo++;
                        // Continues the counter from the single-choice pass.
                        ExamPage.QuestionCollection[i].PageQuestionID = OrderNo.ToString().Trim();
                        AttOrderNo.Value = OrderNo.ToString();
                    }

                    XmlAttribute AttSubType = QuestionPaper.CreateAttribute("QuesType");
                    AttSubType.Value = ExamPage.QuestionCollection[i].QuestionType.Trim();
                    XmlAttribute AttSubKnowPoint = QuestionPaper.CreateAttribute("KnowRange");
                    AttSubKnowPoint.Value = ExamPage.QuestionCollection[i].QuestionKen.Trim();

                    XmlAttribute AttSubScore = QuestionPaper.CreateAttribute("Score");
                    AttSubScore.Value = ExamPage.QuestionCollection[i].QuestionMark.Trim();
                    SubQuestion.Attributes.Append(AttSubId);
                    SubQuestion.Attributes.Append(AttOrderNo);
                    SubQuestion.Attributes.Append(AttSubType);
                    SubQuestion.Attributes.Append(AttSubKnowPoint);
                    SubQuestion.Attributes.Append(AttSubScore);

                    //试题说明
                    System.Xml.XmlElement SubDescription = QuestionPaper.CreateElement("Descript");
                    XmlAttribute AttImage = QuestionPaper.CreateAttribute("Image");
                    SubDescription.InnerText = ExamPage.QuestionCollection[i].QuestionMS.Trim();
                    AttImage.Value = ExamPage.QuestionCollection[i].QuestionImagePath.Trim();
                    SubDescription.Attributes.Append(AttImage);

                    //试题选项
                    System.Xml.XmlElement SubItems = QuestionPaper.CreateElement("Items");
                    System.Xml.XmlElement SubItem1 = QuestionPaper.CreateElement("Item");
                    SubItem1.InnerText = ExamPage.QuestionCollection[i].QuestionXX1.Trim();

                    System.Xml.XmlElement SubItem2 = QuestionPaper.CreateElement("Item");
                    SubItem2.InnerText = ExamPage.QuestionCollection[i].QuestionXX2.Trim();

                    System.Xml.XmlElement SubItem3 = QuestionPaper.CreateElement("Item");
                    SubItem3.InnerText = ExamPage.QuestionCollection[i].QuestionXX3.Trim();

                    System.Xml.XmlElement SubItem4 = QuestionPaper.CreateElement("Item");
                    SubItem4.InnerText = ExamPage.QuestionCollection[i].QuestionXX4.Trim();

                    SubItems.AppendChild(SubItem1);
                    SubItems.AppendChild(SubItem2);
                    SubItems.AppendChild(SubItem3);
                    SubItems.AppendChild(SubItem4);

                    SubQuestion.AppendChild(SubDescription);
                    SubQuestion.AppendChild(SubItems);

                    QuestionPaper.ChildNodes[0].AppendChild(SubQuestion);
                }
            }

            //处理判断题
            for (int i = 0; i < ExamPage.QuestionCollection.Count; i++)
            {
                // True/false questions share the attribute and description layout, but their
                // options are fixed.
                if (ExamPage.QuestionCollection[i].QuestionType.Trim() == "3")
                {
                    //试题
                    System.Xml.XmlElement SubQuestion = QuestionPaper.CreateElement("Subject");

                    //属性
                    XmlAttribute AttSubId = QuestionPaper.CreateAttribute("QuesId");
                    AttSubId.Value = ExamPage.QuestionCollection[i].GroupQuestionID.Trim();

                    XmlAttribute AttOrderNo = QuestionPaper.CreateAttribute("OrderNo");

                    if (ExamPage.QuestionCollection[i].PageQuestionID.Trim() != "") AttOrderNo.Value = ExamPage.QuestionCollection[i].PageQuestionID.Trim();
                    else
                    {
                        OrderNo++;
                        ExamPage.QuestionCollection[i].PageQuestionID = OrderNo.ToString().Trim();
                        AttOrderNo.Value = OrderNo.ToString();
                    }

                    XmlAttribute AttSubType = QuestionPaper.CreateAttribute("QuesType");
                    AttSubType.Value = ExamPage.QuestionCollection[i].QuestionType.Trim();
                    XmlAttribute AttSubKnowPoint = QuestionPaper.CreateAttribute("KnowRange");
                    AttSubKnowPoint.Value = ExamPage.QuestionCollection[i].QuestionKen.Trim();

                    XmlAttribute AttSubScore = QuestionPaper.CreateAttribute("Score");
                    AttSubScore.Value = ExamPage.QuestionCollection[i].QuestionMark.Trim();
                    SubQuestion.Attributes.Append(AttSubId);
                    SubQuestion.Attributes.Append(AttOrderNo);
                    SubQuestion.Attributes.Append(AttSubType);
                    SubQuestion.Attributes.Append(AttSubKnowPoint);
                    SubQuestion.Attributes.Append(AttSubScore);

                    //试题说明
                    System.Xml.XmlElement SubDescription = QuestionPaper.CreateElement("Descript");
                    XmlAttribute AttImage = QuestionPaper.CreateAttribute("Image");
                    SubDescription.InnerText = ExamPage.QuestionCollection[i].QuestionMS.Trim();
                    AttImage.Value = ExamPage.QuestionCollection[i].QuestionImagePath.Trim();
                    SubDescription.Attributes.Append(AttImage);

                    //试题选项
                    System.Xml.XmlElement SubItems = QuestionPaper.CreateElement("Items");
                    System.Xml.XmlElement SubItem1 = QuestionPaper.CreateElement("Item");
                    // Two fixed option labels replace XX1 to XX4, which this type does not read.
                    SubItem1.InnerText = "对";
                    System.Xml.XmlElement SubItem2 = QuestionPaper.CreateElement("Item");
                    SubItem2.InnerText = "错";

                    SubItems.AppendChild(SubItem1);
                    SubItems.AppendChild(SubItem2);

                    SubQuestion.AppendChild(SubDescription);
                    SubQuestion.AppendChild(SubItems);

                    QuestionPaper.ChildNodes[0].AppendChild(SubQuestion);
                }
            }

            //把填空题提出来
            for (int i = 0; i < ExamPage.QuestionCollection.Count; i++)
            {
                // Fill-in questions share the attribute and description layout above.
                if (ExamPage.QuestionCollection[i].QuestionType.Trim() == "4")
                {
                    //试题
                    System.Xml.XmlElement SubQuestion = QuestionPaper.CreateElement("Subject");

                    //属性
                    XmlAttribute AttSubId = QuestionPaper.CreateAttribute("QuesId");
                    AttSubId.Value = ExamPage.QuestionCollection[i].GroupQuestionID.Trim();

                    XmlAttribute AttOrderNo = QuestionPaper.CreateAttribute("OrderNo");

                    if (ExamPage.QuestionCollection[i].PageQuestionID.Trim() != "") AttOrderNo.Value = ExamPage.QuestionCollection[i].PageQuestionID.Trim();
                    else
                    {
                        OrderNo++;
                        ExamPage.QuestionCollection[i].PageQuestionID = OrderNo.ToString().Trim();
                        AttOrderNo.Value = OrderNo.ToString();
                    }

                    XmlAttribute AttSubType = QuestionPaper.CreateAttribute("QuesType");
                    AttSubType.Value = ExamPage.QuestionCollection[i].QuestionType.Trim();
                    XmlAttribute AttSubKnowPoint = QuestionPaper.CreateAttribute("KnowRange");
                    AttSubKnowPoint.Value = ExamPage.QuestionCollection[i].QuestionKen.Trim();

                    XmlAttribute AttSubScore = QuestionPaper.CreateAttribute("Score");
                    AttSubScore.Value = ExamPage.QuestionCollection[i].QuestionMark.Trim();
                    SubQuestion.Attributes.Append(AttSubId);
                    SubQuestion.Attributes.Append(AttOrderNo);
                    SubQuestion.Attributes.Append(AttSubType);
                    SubQuestion.Attributes.Append(AttSubKnowPoint);
                    SubQuestion.Attributes.Append(AttSubScore);

                    //试题说明
                    System.Xml.XmlElement SubDescription = QuestionPaper.CreateElement("Descript");
                    XmlAttribute AttImage = QuestionPaper.CreateAttribute("Image");
                    SubDescription.InnerText = ExamPage.QuestionCollection[i].QuestionMS.Trim();
                    AttImage.Value = ExamPage.QuestionCollection[i].QuestionImagePath.Trim();
                    SubDescription.Attributes.Append(AttImage);

                    //试题选项
                    System.Xml.XmlElement SubItems = QuestionPaper.CreateElement("Items");
                    // Items here are empty elements marking answer slots. The first is always
                    // present, then one more for each of XX2, XX3 and XX4 that is not blank, so
                    // XX2 and XX4 set give three. The option texts themselves are not written.
                    XmlElement SubItem1 = QuestionPaper.CreateElement("Item");
                    SubItems.AppendChild(SubItem1);
                    if (ExamPage.QuestionCollection[i].QuestionXX2.Trim() != "")
                    {
                        XmlElement SubItem2 = QuestionPaper.CreateElement("Item");
                        SubItems.AppendChild(SubItem2);
                    }
                    if (ExamPage.QuestionCollection[i].QuestionXX3.Trim() != "")
                    {
                        XmlElement SubItem3 = QuestionPaper.CreateElement("Item");
                        SubItems.AppendChild(SubItem3);
                    }
                    if (ExamPage.QuestionCollection[i].QuestionXX4.Trim() != "")
                    {
                        XmlElement SubItem4 = QuestionPaper.CreateElement("Item");
                        SubItems.AppendChild(SubItem4);
                    }

                    SubQuestion.AppendChild(SubDescription);
                    SubQuestion.AppendChild(SubItems);

                    QuestionPaper.ChildNodes[0].AppendChild(SubQuestion);
                }
            }

            //处理操作题
            for (int i = 0; i < ExamPage.QuestionCollection.Count; i++)
            {
                // Operation questions: QuestionKen picks the kind, and Pr holds one entry per
                // step.
                if (ExamPage.QuestionCollection[i].QuestionType.Trim() == "5")
                {
                    //试题
                    System.Xml.XmlElement SubQuestion = QuestionPaper.CreateElement("Subject");

                    //属性
                    XmlAttribute AttSubId = QuestionPaper.CreateAttribute("QuesId");
                    AttSubId.Value = ExamPage.QuestionCollection[i].GroupQuestionID.Trim();

                    XmlAttribute AttOrderNo = QuestionPaper.CreateAttribute("OrderNo");

                    if (ExamPage.QuestionCollection[i].PageQuestionID.Trim() != "") AttOrderNo.Value = ExamPage.QuestionCollection[i].PageQuestionID.Trim();
                    else
                    {
                        OrderNo++;
                        ExamPage.QuestionCollection[i].PageQuestionID = OrderNo.ToString().Trim();
                        AttOrderNo.Value = OrderNo.ToString();
                    }

                    XmlAttribute AttSubType = QuestionPaper.CreateAttribute("QuesType");
                    AttSubType.Value = ExamPage.QuestionCollection[i].QuestionType.Trim();
                    XmlAttribute AttSubKnowPoint = QuestionPaper.CreateAttribute("KnowRange");
                    AttSubKnowPoint.Value = ExamPage.QuestionCollection[i].QuestionKen.Trim();

                    XmlAttribute AttSubScore = QuestionPaper.CreateAttribute("Score");
                    AttSubScore.Value = ExamPage.QuestionCollection[i].QuestionMark.Trim();
                    string FileName = "";
                    // Every kind except "0" gets a FileName attribute. It is appended before
                    // QuesId, so it comes first among the attributes.
                    if (ExamPage.QuestionCollection[i].QuestionKen.Trim() != "0")
                    {
                        XmlAttribute AttfileName = QuestionPaper.CreateAttribute("FileName");
                        // The default value is the order number, which is the folder name CopyFile
                        // uses for this question.
                        AttfileName.Value = ExamPage.QuestionCollection[i].PageQuestionID.Trim();
                        // For kinds 2 and 3 with at least one step, the value becomes the order
                        // number, two backslash characters, then MaterialFile.
                        if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "2")
                        {
                            if (ExamPage.QuestionCollection[i].Pr.Length != 0)
                            {
                                AttfileName.Value = ExamPage.QuestionCollection[i].PageQuestionID + "\\\\" + ExamPage.QuestionCollection[i].MaterialFile;
                                FileName = AttfileName.Value;
                            }
                        }
                        else
                        {
                            if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "3")
                            {
                                if (ExamPage.QuestionCollection[i].Pr.Length != 0)
                                {
                                    AttfileName.Value = ExamPage.QuestionCollection[i].PageQuestionID + "\\\\" + ExamPage.QuestionCollection[i].MaterialFile;
                                    FileName = AttfileName.Value;
                                }
                            }
                        }
                        SubQuestion.Attributes.Append(AttfileName);
                    }
                    SubQuestion.Attributes.Append(AttSubId);
                    SubQuestion.Attributes.Append(AttOrderNo);
                    SubQuestion.Attributes.Append(AttSubType);
                    SubQuestion.Attributes.Append(AttSubKnowPoint);
                    SubQuestion.Attributes.Append(AttSubScore);

                    //试题说明
                    System.Xml.XmlElement SubDescription = QuestionPaper.CreateElement("Descript");
                    // Built from the Pr steps. Each step is prefixed with the marker [br] and a
                    // numbered 第n步： label.
                    string SubDescriptionWord = "";
                    for (int j = 0; j < ExamPage.QuestionCollection[i].Pr.Length; j++)
                    {
                        // The first step is handled apart because kinds 2 and 3 drop it. Their
                        // text starts at Pr[1], numbered j so it shows as step 1, while other
                        // kinds number each step j + 1. Kind 1 with Pr {"a","b"} gives
                        // [br]第1步：a[br]第2步：b, and kind 2 with {"x","a","b"} gives the same.
                        if (j == 0)
                        {
                            if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "2" | ExamPage.QuestionCollection[i].QuestionKen.Trim() == "3")
                                SubDescriptionWord = "";
                            else
                            {
                                if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "6")
                                {
                                    // Kind 6 entries are '$'-separated: field 0 is the step text
                                    // and field 1 a code. Codes 66 to 69 get a fixed note appended
                                    // asking that the result be saved in the question folder. An
                                    // entry with no '$' throws here.
                                    string stepCode = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[1];
                                    if (stepCode.Trim() != "66" & stepCode.Trim() != "67" & stepCode.Trim() != "68" & stepCode.Trim() != "69")
                                    {
                                        string stepText = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[0];
                                        SubDescriptionWord = SubDescriptionWord + "[br]第" + (j + 1).ToString() + "步：" + stepText;
                                    }
                                    else
                                    {
                                        string stepText = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[0] + "(要求保存在题目文件夹下)";
                                        SubDescriptionWord = SubDescriptionWord + "[br]第" + (j + 1).ToString() + "步：" + stepText;
                                    }
                                }
                                else
                                {
                                    SubDescriptionWord = SubDescriptionWord + "[br]第" + (j + 1).ToString() + "步：" + ExamPage.QuestionCollection[i].Pr[j].Trim();
                                }

                            }

                        }
                        else
                        {
                            // Later steps of kinds 2 and 3 are numbered j, one less than for other
                            // kinds, because step 0 was not shown.
                            if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "2" | ExamPage.QuestionCollection[i].QuestionKen.Trim() == "3")
                                SubDescriptionWord = SubDescriptionWord + "[br]第" + j.ToString() + "步：" + ExamPage.QuestionCollection[i].Pr[j].Trim();
                            else
                            {
                                // Kind 6 is split and checked the same way as for the first step.
                                if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "6")
                                {
                                    string stepCode = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[1];
                                    if (stepCode.Trim() != "66" & stepCode.Trim() != "67" & stepCode.Trim() != "68" & stepCode.Trim() != "69")
                                    {
                                        string stepText = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[0];
                                        SubDescriptionWord = SubDescriptionWord + "[br]第" + (j + 1).ToString() + "步：" + stepText;
                                    }
                                    else
                                    {
                                        string stepText = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[0] + "(要求保存在题目文件夹下)";
                                        SubDescriptionWord = SubDescriptionWord + "[br]第" + (j + 1).ToString() + "步：" + stepText;
                                    }
                                }
                                else
                                {
                                    SubDescriptionWord = SubDescriptionWord + "[br]第" + (j + 1).ToString() + "步：" + ExamPage.QuestionCollection[i].Pr[j].Trim();
                                }
                            }
                        }
                    }

                    // Kinds 1 to 5 each get the step text as their description, with no Items. A
                    // QuestionKen outside 0 to 6 gets no Descript element at all.
                    if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "1")
                    {
                        SubDescription.InnerText = SubDescriptionWord;
                        SubQuestion.AppendChild(SubDescription);
                    }
                    else if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "2")
                    {
                        SubDescription.InnerText = SubDescriptionWord;
                        SubQuestion.AppendChild(SubDescription);
                    }
                    else if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "3")
                    {
                        SubDescription.InnerText = SubDescriptionWord;
                        SubQuestion.AppendChild(SubDescription);
                    }
                    else if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "4")
                    {
                        SubDescription.InnerText = SubDescriptionWord;
                        SubQuestion.AppendChild(SubDescription);
                    }
                    else if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "5")
                    {
                        SubDescription.InnerText = SubDescriptionWord;
                        SubQuestion.AppendChild(SubDescription);
                    }
                    else if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "0")
                    {
                        // Kind 0 is text entry. It gets fixed description text and two Items, the
                        // first holding QuestionMS and the second XX1; the step text built above
                        // is not used.
                        SubDescription.InnerText = "这是一道文字录入题";

                        //试题选项
                        System.Xml.XmlElement SubItems = QuestionPaper.CreateElement("Items");
                        System.Xml.XmlElement SubItem1 = QuestionPaper.CreateElement("Item");
                        SubItem1.InnerText = ExamPage.QuestionCollection[i].QuestionMS.Trim();

                        System.Xml.XmlElement SubItem2 = QuestionPaper.CreateElement("Item");
                        SubItem2.InnerText = ExamPage.QuestionCollection[i].QuestionXX1.Trim();

                        SubItems.AppendChild(SubItem1);
                        SubItems.AppendChild(SubItem2);

                        SubQuestion.AppendChild(SubDescription);
                        SubQuestion.AppendChild(SubItems);
                    }
                    else if (ExamPage.QuestionCollection[i].QuestionKen.Trim() == "6")
                    {
                        // Kind 6 shows the steps and adds one Item per Pr entry built from fields
                        // 1, 2 and 3, so each entry needs at least four '$' fields.
                        SubDescription.InnerText = SubDescriptionWord;

                        //试题选项
                        System.Xml.XmlElement SubItems = QuestionPaper.CreateElement("Items");
                        for (int j = 0; j < ExamPage.QuestionCollection[i].Pr.Length; j++)
                        {
                            System.Xml.XmlElement SubItem1 = QuestionPaper.CreateElement("Item");
                            string ip = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[2].Trim();
                            string Port = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[3].Trim();

                            if (ip.Trim().Length > 9)
                            {
                                if (ip.IndexOf("://", 0, 9) != -1)
                                {
                                    ip = ip.Substring(ip.IndexOf("://", 0, 9) + 3, ip.Length - ip.IndexOf("://", 0, 9) - 3);
                                }
                            }
                            // The port field gets the same prefix stripping under the same length
                            // guard.
                            if (Port.Trim().Length > 9)
                            {
                                if (Port.IndexOf("://", 0, 9) != -1)
                                    Port = Port.Substring(Port.IndexOf("://", 0, 9) + 3, Port.Length - Port.IndexOf("://", 0, 9) - 3);
                            }
                            SubItem1.InnerText = ExamPage.QuestionCollection[i].Pr[j].Trim().Split('$')[1].Trim() + @" " + ip + @" " + Port;
                            SubItems.AppendChild(SubItem1);
                        }

                        SubQuestion.AppendChild(SubDescription);
                        SubQuestion.AppendChild(SubItems);
                    }
                    // Appended after its children are built, so each question lands at the end of
                    // the root in pass order.
                    QuestionPaper.ChildNodes[0].AppendChild(SubQuestion);
                }
            }

            //完整xml文件再填充内容 
            #region 二进制填充
            Lorririx.API.CryptoFile cf = new Lorririx.API.CryptoFile();
            // Overwrites the plain file at FilePath with the CryptoFile output of the whole
            // document, once every question is in it; a paper with no questions gets the root
            // with its attributes.
            cf.Write(ref QuestionPaper, FilePath);//保存文档
            #endregion
        }

        /// <summary>
        /// 拷贝文件夹
        /// </summary>
        /// <param name="sourcePath">源文件夹</param>
        /// <param name="destPath">目标名称</param>
        private static void CopyDirectory(string sourcePath, string destPath)
        {
            // Recursive copy. Files at each level are overwritten, and nested folders are mirrored
            // under destPath. A missing source throws from GetFiles, so callers check
            // Directory.Exists first.
            DirectoryInfo di = new DirectoryInfo(sourcePath.Trim());
            FileInfo[] fi = di.GetFiles();
            Directory.CreateDirectory(destPath);
            for (int i = 0; i < fi.Length; i++)
            {
                // Copies overwrite, so a reissue replaces material files of the same name.
                fi[i].CopyTo(Path.Combine(destPath, fi[i].Name), true);
            }

            // Subfolders are handled after this level's files, each by a recursive call with the
            // matching destination path.
            DirectoryInfo[] cdi = di.GetDirectories();
            for (int i = 0; i < cdi.Length; i++)
            {
                CopyDirectory(cdi[i].FullName, Path.Combine(destPath, cdi[i].Name));
            }
        }
        #endregion
    }
}
