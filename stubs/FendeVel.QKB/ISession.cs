// Stand-in for the QKB library session: ISession, an open session on one QKB folder.
using System;

namespace FendeVel.QKB
{
    public interface ISession : IDisposable
    {
        IQKB QKB { get; }
    }
}
