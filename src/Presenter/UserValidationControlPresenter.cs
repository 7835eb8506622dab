/*
 * Checks whether a mailbox user exists, through an Active Directory search for Exchange or an
 * e-mail check for Office 365, and reports the outcome to a waiting caller. The constructors store
 * the credentials in the Exchange or the Office 365 field. ValidateUser, which takes a single
 * object argument, picks its branch from ExportOptionView.ExpAs. Results flow out through shared
 * Settings.GeneralSettings state and through the ValidateUserParam object, whose done signal is
 * raised when the check ends.
 */
using System;
using TORTEZA.ADExchangeManager;
using TORTEZA.Writer.SysWriterCommon;
using ExportModule.Classes;
using Logger;

namespace ExportModule.Presenter
{
    internal class UserValidationControlPresenter
    {
        /// <summary>
        /// Static, so every constructor call replaces the logger shared by all instances.
        /// </summary>
        public static ExceptionLogger m_objLogFile;
        public ExchangeUserCredentials m_objExchangeUserCredentials;
        public ExchangeUserCredentials m_objO365UserCredentials;
        private readonly ADOperations m_objADOperations;
        private ExchangeUserCredentials m_objExchUserCredentials;
        private Settings.ExportAs exportAs;

        /// <summary>
        /// Always fills the Exchange field and leaves the Office 365 field null, so only the
        /// Exchange branch of ValidateUser can succeed with this instance.
        /// </summary>
        public UserValidationControlPresenter(ExchangeUserCredentials p_objExchangeUserCredentials)
        {
            m_objADOperations = new ADOperations();
            this.m_objExchangeUserCredentials = p_objExchangeUserCredentials;
            m_objLogFile = new ExceptionLogger("UserValidationControlPresenter");
        }

        public UserValidationControlPresenter(ExchangeUserCredentials p_objExchangeUserCredentials, Settings.ExportAs exportAs)
        {
            m_objADOperations = new ADOperations();
            // Any value other than EXCHANGE, not only Office365, puts the credentials in the
            // Office 365 field.
            if (exportAs == Settings.ExportAs.EXCHANGE)
                this.m_objExchangeUserCredentials = p_objExchangeUserCredentials;
            else
                m_objO365UserCredentials = p_objExchangeUserCredentials;
            this.exportAs = exportAs;
            m_objLogFile = new ExceptionLogger("UserValidationControlPresenter");
        }

        public void ValidateUser ( object p_objParam )
        {
            bool l_result = false;
            string emailID = "";

            // The argument must be a ValidateUserParam. This cast sits outside the try, so a wrong
            // type throws without setting the result or the done signal.
            ValidateUserParam l_objValidParams = ( ValidateUserParam ) p_objParam;

            try
            {
                // The branch is chosen by ExportOptionView.ExpAs, not by the exportAs passed to the
                // constructor; when the matching credential field was not set, this throws and the
                // mailbox is reported as invalid.
                if ( ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE ) emailID = m_objExchangeUserCredentials.SamAccountName;
                else if ( ExportOptionView.ExpAs == Settings.ExportAs.Office365 ) emailID = m_objO365UserCredentials.SamAccountName;

                if ( ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE )
                {
                    // SearchUser gets the credentials by ref and may change them, so the admin
                    // user name is saved here and written back afterwards.
                    string l_sAdminUserName = m_objExchangeUserCredentials.UserAdmin.UserName;
                    l_result =
                        m_objADOperations.SearchUser (
                                                    ref m_objExchangeUserCredentials,
                                                    m_objExchangeUserCredentials.SearchInSubDomain)
                                                    ;
                                                  
                    // Copies the found SMTP address into the mailbox table row given by
                    // m_RowIndex. An empty result leaves the row as it was.
                    if ( !string.IsNullOrEmpty ( m_objExchangeUserCredentials.UserSMTPAdd ) )
                        Settings.GeneralSettings.m_dtMailboxInfo.Rows[l_objValidParams.m_RowIndex]["User SMTP Address"] =
                            m_objExchangeUserCredentials.UserSMTPAdd;
                    m_objExchangeUserCredentials.UserAdmin.UserName = l_sAdminUserName;
                }
                else if ( ExportOptionView.ExpAs == Settings.ExportAs.Office365 )
                {
                    l_result =
                        m_objADOperations.ValidateOffice365EmailID (
                                                                  emailID, 
                                                                  m_objO365UserCredentials.UserAdmin.UserName,
                                                                  m_objO365UserCredentials.UserAdmin.Password,
                                                                  Settings.GeneralSettings.m_UseImpersonationO365)
                                                                  ;
                    if ( ExportOptionView.ExpAs == Settings.ExportAs.Office365 )
                    {
                        
                        // Stores the credentials globally only after the first success; later
                        // validations do not replace them.
                        if ( l_result && Settings.GeneralSettings.m_objO365UserCredentials == null )
                        {
                            Settings.GeneralSettings.m_objO365UserCredentials = m_objO365UserCredentials;
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // Errors are logged and swallowed, leaving l_result false.
                m_objLogFile.LogDebug ( "UserValidationControlPresenter", "ValidateUser", ex );
            }
            finally
            {
                // Once the try is entered, this runs on every path, including an ExpAs that
                // matches neither branch, so the global invalid flag, the result and the done
                // signal follow l_result.
                Settings.GeneralSettings.m_bIsMailboxNameInvalid = !l_result;

                l_objValidParams.m_blResult = l_result;
                if ( l_objValidParams.m_objDone != null ) l_objValidParams.m_objDone.Set ();
            }
        }
    }
}
