// Stand-in for TORTEZA.ADExchangeManager's credentials.
using System.Net;

namespace TORTEZA.ADExchangeManager
{
    public class ExchangeUserCredentials
    {
        /// <summary>The account for Exchange, the mailbox address for Office 365.</summary>
        public string SamAccountName { get; set; }
        public NetworkCredential UserAdmin { get; set; }
        public bool SearchInSubDomain { get; set; }
        public string UserSMTPAdd { get; set; }
    }
}
