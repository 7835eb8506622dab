// Stand-in for Active Directory, Exchange and Office 365: answers from directory.txt beside the
// program (see the README).
using System;
using System.IO;
using System.Linq;

namespace TORTEZA.ADExchangeManager
{
    public class ADOperations
    {
        /// <summary>
        /// Signs in as c.UserAdmin, renamed domain\account, then looks for c.SamAccountName in its
        /// domain, or with searchInSubDomain in its sub-domains too.
        /// </summary>
        public bool SearchUser(ref ExchangeUserCredentials c, bool searchInSubDomain)
        {
            string[][] accounts = Accounts();
            string[] admin = SignIn(accounts, c.UserAdmin.UserName, c.UserAdmin.Password);
            c.UserAdmin.UserName = admin[3] + "\\" + admin[0];
            string name = c.SamAccountName;
            string[] user = accounts.FirstOrDefault(a => Same(a[0], name) && (Same(a[3], admin[3]) ||
                searchInSubDomain && a[3].EndsWith("." + admin[3], StringComparison.OrdinalIgnoreCase)));
            if (user == null) return false;
            c.UserSMTPAdd = user[2];
            return true;
        }

        /// <summary>
        /// Without impersonation only the administrator's own mailbox is reached.
        /// </summary>
        public bool ValidateOffice365EmailID(string emailID, string adminUser, string adminPassword, bool useImpersonation)
        {
            string[][] accounts = Accounts();
            string[] admin = SignIn(accounts, adminUser, adminPassword);
            return useImpersonation ? accounts.Any(a => Same(a[2], emailID)) : Same(admin[2], emailID);
        }

        private static string[] SignIn(string[][] accounts, string user, string password)
        {
            string[] admin = accounts.FirstOrDefault(a => (Same(a[0], user) || Same(a[2], user)) && a[1] == password);
            if (admin == null) throw new UnauthorizedAccessException("Sign-in failed for " + user);
            return admin;
        }

        private static string[][] Accounts()
        {
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.txt"))
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split('\t')).ToArray();
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
