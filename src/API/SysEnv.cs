namespace Lorririx.API
{
    /// <summary>
    /// Settings shared by the whole process.
    /// </summary>
    public static class SysEnv
    {
        private static string connString = "";

        /// <summary>
        /// The exam database's SQLite connection string, such as "Data Source=exam.db". The
        /// three-argument ExamPageIssue sets it; UniDac reads it on every call.
        /// </summary>
        public static string ConnString
        {
            get { return connString; }
            set { connString = value; }
        }
    }
}
