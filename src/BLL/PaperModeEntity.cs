/*
 * Holds one paper scheme as plain state: its own id and name, the id and name of the question
 * store it draws from, a list of scheme parameters, and counts and a score. Every property reads
 * and writes its backing field directly, with no checks and no derived values.
 */
using System.Collections.Generic;

using System.Data.Common;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 试卷方案
    /// </summary>
    public class PaperModeEntity
    {
        /// <summary>
        /// String fields start as null until assigned, so readers of ModeId, ModeName,
        /// SourseStoreId, SourseStoreName and KnowPoint must allow for null.
        /// </summary>
        private string modeId;
        /// <summary>
        /// 试卷方案Id
        /// </summary>
        public string ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }
        private string modeName;
        /// <summary>
        /// 试卷方案名称
        /// </summary>
        public string ModeName
        {
            get { return modeName; }
            set { modeName = value; }
        }
        private string sourseStoreId;
        /// <summary>
        /// 试题库Id
        /// </summary>
        public string SourseStoreId
        {
            get { return sourseStoreId; }
            set { sourseStoreId = value; }
        }

        private string sourseStoreName;

        /// <summary>
        /// 试题库名称
        /// </summary>
        public string SourseStoreName
        {
            get { return sourseStoreName; }
            set { sourseStoreName = value; }
        }

        /// <summary>
        /// 方案参数集合
        /// </summary>
        public List<PaperModeParaEntity> ParaCollection = new List<PaperModeParaEntity>();

        /// <summary>
        /// Numeric fields start at zero, and their setters accept any int, including negative
        /// values.
        /// </summary>
        private int subjectNumber;

        /// <summary>
        /// 题目数量
        /// </summary>
        public int SubjectNumber
        {
            get { return subjectNumber; }
            set { subjectNumber = value; }
        }
        /// <summary>
        /// The class does not tie TotalScore to SubjectNumber or to the entries in ParaCollection,
        /// so it does not keep these values consistent with each other.
        /// </summary>
        private int totalScore;
        /// <summary>
        /// 总分数
        /// </summary>
        public int TotalScore
        {
            get { return totalScore; }
            set { totalScore = value; }
        }

        private int paperNumber;

        /// <summary>
        /// 试卷数量
        /// </summary>
        public int PaperNumber
        {
            get { return paperNumber; }
            set { paperNumber = value; }
        }

        private string knowPoint;

        /// <summary>
        /// 知识点ID
        /// </summary>
        public string KnowPoint
        {
            get { return knowPoint; }
            set { knowPoint = value; }
        }
    }
}
