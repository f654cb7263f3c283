/*
 * Builds this library's account object from a DotNetDisCommClient account through Create. It
 * copies the account id, maps the account type by name, and copies each command permission field
 * by field into a new list.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DotNetDisCommClient;

namespace FendeVel.Unity.IntegrationServers.Objects {
    public class DMSSecurityAccount : IDMSSecurityAccount {

        public static DMSSecurityAccount Create(DISSecurityAccount acct)
        {
            // The type is converted by name: the source value's name is parsed into
            // DMSSecurityAccountType, so a name with no match throws ArgumentException.
            // AccountName and AccountDescription stay null here, unlike the empty names set by the
            // access list conversion.
            var accountDescriptor = new DMSSecurityAccountDescriptor()
            {
                AccountId = acct.AccountDescriptor.AccountId,
                Type = (DMSSecurityAccountType)System.Enum.Parse(typeof(DMSSecurityAccountType), acct.AccountDescriptor.Type.ToString()),
            };

            var acctResult = new DMSSecurityAccount()
            {
                AccountDescriptor = accountDescriptor
            };

            // Permissions stay null when the source has none.
            if (acct.Permissions != null)
            {
                IList<IDMSCmdPermissionElement> cpList = new List<IDMSCmdPermissionElement>();

                foreach (var cp in acct.Permissions)
                {
                    cpList.Add(new DMSCmdPermissionElement()
                    {
                        AccessValue = cp.AccessValue,
                        Description = cp.Description,
                        PermissionBit = cp.PermissionBit
                    });
                }

                acctResult.Permissions = cpList;
            }

            return acctResult;
        }

        #region IDMSSecurityAccount Members

        public IDMSSecurityAccountDescriptor AccountDescriptor
        {
            get;
            set;
        }

        public IList<IDMSCmdPermissionElement> Permissions
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Only the descriptor is shown, wrapped in brackets; permissions are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("AccountDescriptor=[{0}]", AccountDescriptor);
        }
    }
}
