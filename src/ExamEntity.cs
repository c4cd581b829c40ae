/*
 * Holds one exam session as plain string fields that all start empty, so the times, the length,
 * the total score and the numeric state code are stored as text.
 */
namespace Lorririx.NetExam
{
    public class ExamEntity
    {
        public string ExamID="";//考试场次编号
        public string ExamName="";//考试场次名称
        public string ExamStartTime="";//考试开始时间    
        public string ExamStopTime="";//考试结束时间
        public string ExamTimeLength="";//考试时间长度
        public string ExamPageType="";//试卷类型编号
        public string ExamModeID="";//考试模式编号
        public string ExamQuestionStore="";//试题库编号
        public string ExamLoginType="";//登录类型
        public string ExamTotalScore="";//试卷总分
        public string ExamState="";//考试进度状态:0-未开始；1-正在考；2-正在阅，3-已交卷，4-已批分
    }
}
