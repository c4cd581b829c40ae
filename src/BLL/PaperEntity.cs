/*
 * Holds one exam paper: its ids, name, integer total score and the questions that CreatePaper or
 * ReadPaper add to it; every string field starts empty rather than null.
 */
using System.Collections.Generic;

namespace Lorririx.NetExam.BLL
{
    public class PaperEntity
    {
        private string paperId="";

        public string PaperId
        {
            get { return paperId; }
            set { paperId = value; }
        }
        private string paperName="";

        public string PaperName
        {
            get { return paperName; }
            set { paperName = value; }
        }
        private string modeId="";

        public string ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }
        private string storeId="";

        public string StoreId
        {
            get { return storeId; }
            set { storeId = value; }
        }
        private int totalScore=0;

        public int TotalScore
        {
            get { return totalScore; }
            set { totalScore = value; }
        }
        /// <summary>
        /// The list is created together with the object, so question-building code can add to it
        /// without a null check.
        /// </summary>
        public List<PaperQuestionEntity> QuestionCollection  //试题数据表
        = new List<PaperQuestionEntity>();
    }
}
