/*
 * Exposes job logs as stream readers in a disposable collection.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDmsStreamedFileCollection : IDisposable
    {
        IList<StreamReader> JobLogs { get; }
    }
}
