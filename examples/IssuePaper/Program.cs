/*
 * Command-line entry that issues one student's exam package through PaperProductor.ExamPageIssue,
 * printing the result and turning it into the exit code.
 */
using System;
using Lorririx.NetExam;

namespace IssuePaper
{
    /// <summary>
    /// Issues one student's paper package: IssuePaper.exe connString workPath studentId
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("usage: IssuePaper.exe \"Data Source=exam.db\" workPath studentId");
                return 2;
            }
            bool issued = PaperProductor.ExamPageIssue(args[0], args[1], args[2]);
            Console.WriteLine(issued);
            // Exit code 0 means issued and 1 not issued; 2 is kept for a wrong argument count.
            return issued ? 0 : 1;
        }
    }
}
