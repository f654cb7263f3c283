/*
 * Reports a regex-guess test on a group definition as one score entry in the result list, with no
 * table columns of its own.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class GroupLibRegexGuessTestResult : DataTableTestResultBase<OutputGroupLibRegexGuess>
    {
        public GroupLibRegexGuessTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // Any nonzero raw score marks the result as changed; a score of 0 leaves it unchanged.
            IsChanged = output.GetRawScore() != 0;
            // Pattern recognition definitions show the same raw score under the confidence score
            // label, and every other definition type uses the plain score label.
            if (QKBDefType == Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.PatternRecognition)
            {
                ResultList.Add(new KeyValuePair<string, string>(Resources.DefinitionTestResultRegexConfidenceScoreLabel, output.GetRawScore().ToString()));
            }
            else
            {
                ResultList.Add(new KeyValuePair<string, string>(Resources.DefinitionTestResultScoreLabel, output.GetRawScore().ToString()));
            }
        }

        /// <summary>
        /// Always empty, so this class supplies no summary text.
        /// </summary>
        public override string Label
        {
            get { return ""; }
        }
    }
}
