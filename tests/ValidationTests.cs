/*
 * Checks the user validation presenter against the directory file: message language, Exchange
 * lookup, Office 365 checks, a call without a wait handle, and a target changed after
 * construction. Most checks go through Validate, which copies the example program's steps. The
 * tests share static state (the mailbox grid, ExpAs, the Office 365 settings and AppLanguage), so
 * they run one at a time.
 */
using System.Data;
using System.Net;
using System.Threading;
using ExportModule;
using ExportModule.Classes;
using ExportModule.Presenter;
using SYSLocalLibrary;
using TORTEZA.ADExchangeManager;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

// The tests share GeneralSettings, ExpAs and AppLanguage.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ValidationTests
{
    /// <summary>
    /// The row most recently added by Validate, so a test can read its SMTP cell afterwards.
    /// </summary>
    private DataRow row;

    private static ExchangeUserCredentials User(string mailbox, string password = "Admin2026")
    {
        return new ExchangeUserCredentials { SamAccountName = mailbox, UserAdmin = new NetworkCredential("administrator", password), SearchInSubDomain = true };
    }

    // As the example does: a new grid row, the check queued on the thread pool, the caller waiting.
    private bool Validate(UserValidationControlPresenter presenter, Settings.ExportAs target)
    {
        ExportOptionView.ExpAs = target;
        // The "before" marker shows whether the check wrote the cell. The static grid keeps rows
        // from earlier tests, so the index is looked up rather than assumed.
        row = Settings.GeneralSettings.m_dtMailboxInfo.Rows.Add("before");
        var param = new ValidateUserParam { m_RowIndex = row.Table.Rows.IndexOf(row), m_objDone = new ManualResetEvent(false) };
        ThreadPool.QueueUserWorkItem(presenter.ValidateUser, param);
        // The ten-second limit turns a work item that never signals into a failure instead of a
        // hang.
        Assert.True(param.m_objDone.WaitOne(10000));
        return param.m_blResult;
    }

    [Fact]
    public void Messages_FollowAppLanguage()
    {
        Commons.ClassObjects.ResourceStrManager = new ClassResourceManager("ExportModule.Resources.Messages", typeof(Commons).Assembly);
        Commons.Strings.AppLanguage = "fr";
        Assert.Equal("Cette date est déjà sélectionnée.", Commons.Message.DUPLICATEDATE);
        Commons.Strings.AppLanguage = "de";
        // German has no resources of its own, so the neutral English text is returned.
        Assert.Equal("This date has already been selected.", Commons.Message.DUPLICATEDATE);
    }

    [Fact]
    public void Exchange_KnownAccountIsValid_UnknownOrWrongPasswordIsNot()
    {
        var user = User("lbernard");
        Assert.True(Validate(new UserValidationControlPresenter(user), Settings.ExportAs.EXCHANGE));
        Assert.Equal("louis.bernard@paris.corp.local", row["User SMTP Address"]);
        Assert.False(Settings.GeneralSettings.m_bIsMailboxNameInvalid);
        // ADOperations.SearchUser rewrites the user name it receives to domain\account; this
        // asserts that the caller's credentials keep their original name.
        Assert.Equal("administrator", user.UserAdmin.UserName);

        Assert.False(Validate(new UserValidationControlPresenter(User("nobody")), Settings.ExportAs.EXCHANGE));
        Assert.True(Settings.GeneralSettings.m_bIsMailboxNameInvalid);
        // SignIn throws for a wrong password; the test expects the check to report false.
        Assert.False(Validate(new UserValidationControlPresenter(User("jdupont", "wrong")), Settings.ExportAs.EXCHANGE));
    }

    [Fact]
    public void Exchange_AccountWithoutSmtpIsValid_AndLeavesItsCell()
    {
        Assert.True(Validate(new UserValidationControlPresenter(User("svcbackup")), Settings.ExportAs.EXCHANGE));
        // The test expects a valid account to leave the cell unchanged.
        Assert.Equal("before", row["User SMTP Address"]);
    }

    [Fact]
    public void Office365_FirstSuccessIsKept_UnknownAddressIsInvalid()
    {
        // Cleared so the first success can be stored. With impersonation on,
        // ValidateOffice365EmailID accepts any known address, not only the administrator's.
        Settings.GeneralSettings.m_objO365UserCredentials = null;
        Settings.GeneralSettings.m_UseImpersonationO365 = true;
        var o365 = Settings.ExportAs.Office365;
        var first = User("jean.dupont@corp.local");
        Assert.True(Validate(new UserValidationControlPresenter(first, o365), o365));
        Assert.True(Validate(new UserValidationControlPresenter(User("marie.martin@corp.local"), o365), o365));
        // The second success must not replace the stored credentials.
        Assert.Same(first, Settings.GeneralSettings.m_objO365UserCredentials);
        Assert.False(Validate(new UserValidationControlPresenter(User("nobody@corp.local"), o365), o365));
    }

    [Fact]
    public void WithoutWaitHandle_ResultIsInParam()
    {
        ExportOptionView.ExpAs = Settings.ExportAs.EXCHANGE;
        Settings.GeneralSettings.m_dtMailboxInfo.Rows.Add();
        // There is no wait handle, and the method runs on the test thread against the row just
        // added.
        var param = new ValidateUserParam { m_RowIndex = Settings.GeneralSettings.m_dtMailboxInfo.Rows.Count - 1 };
        new UserValidationControlPresenter(User("jdupont")).ValidateUser(param);
        Assert.True(param.m_blResult);
    }

    [Fact]
    public void TargetChangedAfterConstruction_ReleasesCallerWithInvalid()
    {
        // The presenter is built without a target, and then Validate sets ExpAs to Office365. The
        // caller must still be released, with false.
        Assert.False(Validate(new UserValidationControlPresenter(User("jdupont")), Settings.ExportAs.Office365));
    }
}
