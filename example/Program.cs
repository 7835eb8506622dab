/*
 * Runs the mailbox check from the command line: it loads messages for the language in args[0] and
 * prints four of them. For each mailbox from args[4] on, it adds a grid row and runs ValidateUser
 * on the thread pool. It waits for each check to finish before starting the next, so rows and
 * results stay in step.
 */
using System;
using System.Net;
using System.Threading;
using ExportModule;
using ExportModule.Classes;
using ExportModule.Presenter;
using SYSLocalLibrary;
using TORTEZA.ADExchangeManager;
using TORTEZA.Writer.SysWriterCommon;

// Does what the user validation screen does: Example.exe <language> <exchange|office365> <admin> <password> <mailbox>...
class Program
{
    static void Main(string[] args)
    {
        Commons.ClassObjects.ResourceStrManager = new ClassResourceManager("ExportModule.Resources.Messages", typeof(Commons).Assembly);
        Commons.Strings.AppLanguage = args[0];
        Console.WriteLine(Commons.Message.DUPLICATEDATE);
        Console.WriteLine(Commons.Message.DATEVALID_SELECTEDDATESHOULDGREATERTHANENDDATE);
        Console.WriteLine(Commons.Message.DATEVALID_STARTDATESHOULDNOTGREATERCURRENTDATE);
        Console.WriteLine(Commons.Message.DATEVALID_SELECTEDDATESHOULDGREATERTHANCURRENT);

        // Any second argument other than "office365" selects Exchange.
        ExportOptionView.ExpAs = args[1] == "office365" ? Settings.ExportAs.Office365 : Settings.ExportAs.EXCHANGE;
        for (int i = 4; i < args.Length; i++)
        {
            var row = Settings.GeneralSettings.m_dtMailboxInfo.Rows.Add();
            var credentials = new ExchangeUserCredentials
            {
                SamAccountName = args[i],
                UserAdmin = new NetworkCredential(args[2], args[3]),
                SearchInSubDomain = true
            };
            // i - 4 is the index of the row just added, because the static grid starts empty and
            // gains one row per mailbox; for example, args[6] uses row 2.
            var param = new ValidateUserParam { m_RowIndex = i - 4, m_objDone = new ManualResetEvent(false) };
            ThreadPool.QueueUserWorkItem(new UserValidationControlPresenter(credentials, ExportOptionView.ExpAs).ValidateUser, param);
            // Blocks until the work item sets the event; without this wait, the result and the row
            // would be read too early.
            param.m_objDone.WaitOne();
            Console.WriteLine("{0}: {1} {2}", args[i], param.m_blResult ? "valid" : "invalid", row["User SMTP Address"]);
        }
    }
}
