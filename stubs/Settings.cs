// Stand-in for TORTEZA.Writer.SysWriterCommon's settings, shared by the export program.
using System.Data;
using TORTEZA.ADExchangeManager;

namespace TORTEZA.Writer.SysWriterCommon
{
    public class Settings
    {
        public enum ExportAs { EXCHANGE, Office365 }

        public class GeneralSettings
        {
            /// <summary>The mailbox grid, a row per mailbox.</summary>
            public static DataTable m_dtMailboxInfo = new DataTable { Columns = { "User SMTP Address" } };
            public static bool m_UseImpersonationO365;
            public static ExchangeUserCredentials m_objO365UserCredentials;
            public static bool m_bIsMailboxNameInvalid;
        }
    }
}
