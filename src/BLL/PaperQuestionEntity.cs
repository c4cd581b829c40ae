/*
 * Holds one paper question as strings filled in by PaperLogic, with Pr carrying the ordered
 * operation steps of operation questions.
 */
using System;

namespace Lorririx.NetExam.BLL
{
	public class PaperQuestionEntity
	{
        private String[] pr;
		public string[] Pr
		{
			get
			{
				return pr;
			}
			set
			{
                // The setter copies into a new array and trims each entry, so later changes to the
                // caller's array do not reach Pr; it expects a non-null array with non-null
                // entries.
                pr = new string[value.Length];
                for (int i = 0; i < pr.Length; i++)
                {
                    pr[i] = value[i].Trim();
                }
			}
		}
		public string QuestionType ="";//题目类型
        public String PageQuestionID="";//题组序号
		public string GroupQuestionID="";//题目序号
		public string QuestionMark="";//分值
		public string QuestionMS="";//描述
        public string QuestionKen="";//知识点
        public string QuestionXX1="";//选项1
        public string QuestionXX2="";//选项2
        public string QuestionXX3="";//选项3
        public string QuestionXX4="";//选项4
        public string QuestionStraitGrade="";//难度级别
        public string QuestionImagePath="";//题干图片路径
        public string MaterialFile ="";//素材仓文件名
	}
}
