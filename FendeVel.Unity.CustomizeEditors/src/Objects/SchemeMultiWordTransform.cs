/*
 * Immutable record built in one constructor call: the original input string, a list of words
 * paired with WordRunStatus values, the extracted phrase, scheme and token strings, and an
 * IsAffected flag.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class SchemeMultiWordTransform
    {
        public SchemeMultiWordTransform(string originalInput, IList<KeyValuePair<string, WordRunStatus>> inputs, string extractedPhrase, string scheme, string token, bool isAffected)
        {
            Input = originalInput;
            // The list reference is stored as given, so later changes to the caller's list show
            // through Inputs.
            Inputs = inputs;
            ExtractedPhrase = extractedPhrase;
            Scheme = scheme;
            Token = token;
            IsAffected = isAffected;
        }

        public string Input { get; private set; }
        public IList<KeyValuePair<string, WordRunStatus>> Inputs { get; private set; }

        public string ExtractedPhrase { get; private set; }
        public string Scheme { get; private set; }
        public string Token { get; private set; }
        public bool IsAffected { get; private set; }
    }
}
