using System;

namespace FendeVel.Unity.Common.Services
{
    public interface IFoldersService
    {
    }
}
