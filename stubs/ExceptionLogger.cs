// Stand-in for the Logger library: one line per entry to standard error.
using System;

namespace Logger
{
    public class ExceptionLogger
    {
        private readonly string m_sName;

        public ExceptionLogger(string name)
        {
            m_sName = name;
        }

        public void LogDebug(string className, string method, Exception ex)
        {
            Console.Error.WriteLine("{0}: {1}.{2}: {3}", m_sName, className, method, ex.Message);
        }
    }
}
