/*
 * Plain data holder for an account's id, name, description and type, with a pipe-separated
 * ToString. The Create methods of the account and access list classes fill only some of these
 * fields, leaving the rest empty or null.
 */
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSSecurityAccountDescriptor
        : IDMSSecurityAccountDescriptor
    {
        #region IDMSSecurityAccountDescriptor Members

        public string AccountId
        {
            get;
            set;
        }

        public string AccountName
        {
            get;
            set;
        }

        public string AccountDescription
        {
            get;
            set;
        }

        public DMSSecurityAccountType Type
        {
            get;
            set;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("AccountId={0}|AccountName={1}|AccountDescription={2}|Type={3}",
                AccountId,AccountName,AccountDescription,Type);
        }
    }
}
