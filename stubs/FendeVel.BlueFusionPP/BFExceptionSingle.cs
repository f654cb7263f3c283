// Stand-in for the native definition engine wrapper: BFExceptionSingle, the engine's error with its message.
using System;

namespace FendeVel.BlueFusionPP
{
    public partial class BFExceptionSingle : Exception
    {
        public BFExceptionSingle() { }
        public BFExceptionSingle(string message) : base(message) { }
        public string GetMessage() { return Message; }
    }
}
