/*
 * Reports the outcome of a WSDL generation as an overall success flag plus a list of succeeded
 * items and a list of failed items.
 */
using FendeVel.Unity.Common.Objects;
using System.Collections.Generic;

namespace FendeVel.Unity.IntegrationServers.Objects {
    public class GenerateWsdlRsp : IGenerateWsdlRsp
    {
        #region Construction

        /// <summary>
        /// The default means success with both lists null, so readers must handle null lists.
        /// </summary>
        public GenerateWsdlRsp()
            : this(true, null, null)
        {
        }

        /// <summary>
        /// Stores the lists as given, without copying them.
        /// </summary>
        public GenerateWsdlRsp(
            bool bAllSucceeded,
            IList<string> successList,
            IList<string> errList)
        {
            this.AllSucceeded = bAllSucceeded;
            this.ErrList = errList;
            this.SuccessList = successList;
        }
        #endregion

        #region IGenerateWsdlRsp Members

        public bool AllSucceeded
        {
            get;
            set;
        }

        public IList<string> ErrList
        {
            get;
            set;
        }

        public IList<string> SuccessList
        {
            get;
            set;
        }

        #endregion
    }
}
