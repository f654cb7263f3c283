/*
 * Pairs a command permission bit with its description and a job type description.
 */
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    public interface ICommandPermBitInfo
    {
        DMSCmdPermBit CommandPermBit { get; set; }
        string CommandPermBitDesc { get; set; }
        string JobTypeDesc { get; set; }
    }
}
