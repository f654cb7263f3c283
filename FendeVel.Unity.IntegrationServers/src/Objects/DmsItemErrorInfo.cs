using System;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects {

    /// <summary>
    /// An object that is part of a collection that has an error associated with it.
    /// </summary>
    /// <typeparam name="TItem">Item type, could be a data element or a job file.</typeparam>
    public class DmsItemErrorInfo<TItem> : IDmsItemErrorInfo<TItem> {
        /// <summary>
        /// The parameterless constructor leaves Item and Error at their default values.
        /// </summary>
        public DmsItemErrorInfo () {
        }

        /// <summary>
        /// This pairs an item with its error so that one failure does not hide the rest of a batch.
        /// </summary>
        public DmsItemErrorInfo(TItem item, Exception error) {
            Item = item;
            Error = error;
        }

        /// <summary>
        /// An individual item in a larger collection of items.
        /// </summary>
        public TItem Item { get; set; }

        /// <summary>
        /// The error of the item.
        /// </summary>
        public Exception Error { get; set; }
    }
}
