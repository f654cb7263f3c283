// Stand-in for the native definition engine wrapper: OutputNodeTokenMappings, the tokens the input was mapped to.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeTokenMappings : Output
    {
        /// <summary>Token values as given (parsed input), else every word mapped to the first token of the definition.</summary>
        public OutputTokenResult Result() { var r = new OutputTokenResult { Input = input }; if (tokens != null) { foreach (var kv in tokens) r.TokenArray.Add(new OutputTokenPair { Token = kv.Key, Substring = kv.Value }); } else { var d = node.GetDefinition(); var ts = d == null ? null : d.GetDatatype().GetTokens(); string tok = ts != null && ts.Count > 0 ? ts[0].GetName() : string.Empty; if (input.Length > 0) r.TokenArray.Add(new OutputTokenPair { Token = tok, Substring = input }); } return r; }
        public bool Changed() { return Result().TokenArray.Count > 0; }
    }
}
