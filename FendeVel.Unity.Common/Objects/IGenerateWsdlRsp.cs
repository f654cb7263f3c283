/*
 * Result of WSDL generation: an overall success flag and lists of error and success messages.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IGenerateWsdlRsp
    {
        bool AllSucceeded { get; set; }
        IList<string> ErrList { get; set; }
        IList<string> SuccessList { get; set; }
    }
}
