/*
 * Carries the response of a WSDL generation request to event handlers, fixed at construction.
 */
using System;

namespace FendeVel.Unity.Common.Objects
{
    public class DMSGenerateWsdlEventArgs : EventArgs
    {
        public DMSGenerateWsdlEventArgs(IGenerateWsdlRsp rsp)
        {
            Response = rsp;
        }

        public IGenerateWsdlRsp Response { get; private set; }
    }
}
