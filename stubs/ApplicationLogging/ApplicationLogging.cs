// Stand-in for Miratia's application logging library (Miratia.ApplicationLogging with its WA_RESULT log
// record, and the board identity of Miratia.Boards), which is not in the tree and not served on NuGet.
// A record holds a board id, a message code and named values; the application logger writes each
// record as one line to the trace listeners.
using System.Collections.Generic;
using System.Diagnostics;

namespace Miratia
{
    public class WA_RESULT
    {
        private readonly int m_boardId;
        private readonly int m_code;
        private readonly List<string> m_values = new List<string>();

        public WA_RESULT(int boardId, int code)
        {
            m_boardId = boardId;
            m_code = code;
        }

        public void Add(string name, object value) { m_values.Add(name + "=" + value); }

        public override string ToString() { return string.Format("board {0} 0x{1:X8}: {2}", m_boardId, m_code, string.Join(", ", m_values)); }
    }

    namespace Boards
    {
        public static class Board
        {
            public static int BoardId;
        }
    }

    namespace ApplicationLogging
    {
        public class AppLogger
        {
            public void Log(WA_RESULT record) { Trace.WriteLine(record.ToString(), "WISCE"); }
        }

        public static class LoggerFactory
        {
            private static readonly AppLogger s_appLogger = new AppLogger();

            public static AppLogger GetAppLogger() { return s_appLogger; }
        }
    }
}
