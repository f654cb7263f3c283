/*
 * Converts an access control list from the DotNetDisCommClient types into this library's types
 * through Create. The owner and each entry become account descriptors that carry only the account
 * id. The object definition is copied with its name passed through ConvertForwardSlashToBackSlash.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DotNetDisCommClient;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSSecurityACList
        : IDMSSecurityACList
    {
        #region IDMSSecurityACList Members

        /// <summary>
        /// acList and its ObjectDefinition must be non-null, since both are dereferenced. Account
        /// names are set to an empty string and types to -1 cast to the enum, as fillers for the
        /// missing values.
        /// </summary>
        public static DMSSecurityACList Create(DISSecurityACList acList)
        {
            var result = new DMSSecurityACList();

            result.Owner = 
                new DMSSecurityAccountDescriptor() 
                { 
                    AccountId = acList.Owner,
                    //Not returned by the .net wrapper:
                    AccountName = string.Empty,
                    Type = (DMSSecurityAccountType)(-1)
                };

            result.ObjectDefinition =
                new DMSObjectDefinition() 
                { 
                    Name = acList.ObjectDefinition.Name.ConvertForwardSlashToBackSlash(),
                    Type = acList.ObjectDefinition.Type
                };

            // A null source element list leaves ACElements null rather than empty, so readers must
            // check for null; otherwise there is one new element per source element, in source
            // order.
            if (acList.ACElements != null)
            {
                var acElems = new List<IDMSSecurityACElement>();

                foreach (var elem in acList.ACElements)
                {
                    acElems.Add(
                        new DMSSecurityACElement() 
                        { 
                            AccountDescriptor = new DMSSecurityAccountDescriptor() 
                            { 
                                AccountId = elem.AccountId,
                                //Not returned by the .net wrapper:
                                Type = (DMSSecurityAccountType)(-1),
                                AccountName = string.Empty
                            },
                            Permission =
                                elem.Permission
                        });
                }

                result.ACElements = acElems;
            }

            return result;
        }

        public IDMSObjectDefinition ObjectDefinition
        {
            get;
            set;
        }

        public IDMSSecurityAccountDescriptor Owner
        {
            get;
            set;
        }

        public IList<IDMSSecurityACElement> ACElements
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// The entries are not included in this text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ObjectDefinition={0}|Owner={1}", ObjectDefinition, Owner);
        }
    }
}
