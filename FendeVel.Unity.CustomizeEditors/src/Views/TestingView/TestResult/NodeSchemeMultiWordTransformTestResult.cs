/*
 * Builds Result, a list of SchemeMultiWordTransform items in which each extracted word is paired
 * with the node's input split into considered and discarded runs. LoadResult tokenizes the first
 * result's Input once and keeps a table of token-index spans already extracted. For each
 * qualifying result, PrepareInputs splits the input around those spans, and NotExitsInResult drops
 * items equal to one already kept. Group and single-node scheme extraction differ in which spans
 * are known before each item and whether a scheme is shown; any other node type throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class NodeSchemeMultiWordTransformTestResult : TestResultBase<OutputNodeSchemeMultiWordTransform>, ISchemeMultiWordTransformTestResult
    {
        public NodeSchemeMultiWordTransformTestResult(IUnityContainer container)
            : base(container, typeof (ISchemeMultiWordTransformTestResult).ToString())
        {
        }

        protected override void LoadResult()
        {
            IsChanged = output.Changed();
            bool enableChangedColumns = IsChanged && !(NodePM is IGroupNodePM);
            Result = new List<SchemeMultiWordTransform>();

            Type nodeType = output.GetNodeType();
            List<OutputSchemeWordTransform> results = output.Result();
            IList<string> tokenWords = null;
            Dictionary<uint, int> mapping = null;
            if (results.Count > 0)
            {
                // Splits on single spaces and rebuilds a list in which words alternate with " "
                // pieces, keeping runs of spaces. "ab  cd" splits to ["ab", "", "cd"], becomes
                // ["ab", " ", " ", "cd", " "], and then loses its trailing " ", so joining any
                // range reproduces the original spacing. The one list serves every result.
                List<string> tokens = results[0].Input.Split(' ').ToList();
                tokenWords = new List<string>();
                foreach (string token in tokens)
                {
                    if (!String.IsNullOrEmpty(token))
                    {
                        tokenWords.Add(token);
                    }
                    tokenWords.Add(" ");
                }
                // An empty Input splits to [""], which gives [" "] and then an empty list.
                tokenWords.RemoveAt(tokenWords.Count-1);
                mapping = new Dictionary<uint, int>();
                // mapping sends each word's token index to its position in tokenWords; for ["ab",
                // " ", " ", "cd"] it holds 0→0 and 1→3. With no results, tokenWords and mapping
                // stay null and the loops below add nothing.
                uint tokenIndex = 0;
                for(int i=0; i<tokenWords.Count; i++)
                {
                    if (!tokenWords[i].Equals(" "))
                    {
                        mapping.Add(tokenIndex,i);
                        tokenIndex = tokenIndex + 1;
                    }
                }
            }
            
            // Holds the Start and End token indexes of words already extracted; PrepareInputs
            // turns these spans into discarded runs.
            DataTable previousExtractedWordsSEP = new DataTable();
            previousExtractedWordsSEP.Columns.Add(new DataColumn("Start", typeof(uint)));
            previousExtractedWordsSEP.Columns.Add(new DataColumn("End", typeof(uint)));
            bool previousProcessed = false;
            // previousProcessed is true when any result carries a token. In that case only
            // extracted results produce items; when no result has a token, every result produces
            // one.
            foreach (OutputSchemeWordTransform wordTransform in results)
            {
                if (!String.IsNullOrEmpty(wordTransform.Token))
                {
                    previousProcessed = true;
                    break;
                }
            }

            if (nodeType.Equals(typeof (GroupLibSchemeExtraction)))
            {
                // Each item is built before the current word's span is recorded, so it discards
                // only words extracted by earlier results, and the spans grow in result order.
                foreach (var wordTransform in results)
                {
                    bool extracted = !String.IsNullOrEmpty(wordTransform.Token);
                    if (!previousProcessed || extracted)
                    {
                        IList<KeyValuePair<string, WordRunStatus>> inputs =
                            PrepareInputs(previousExtractedWordsSEP, tokenWords, mapping);
                        // The phrase shows the word only when it was extracted; otherwise it is
                        // empty.
                        SchemeMultiWordTransform item = new SchemeMultiWordTransform(wordTransform.Input, inputs, extracted ? wordTransform.Word : "", wordTransform.Scheme, wordTransform.Token, wordTransform.TokenChanged);
                        // NotExitsInResult returns true when an equal item is already in Result,
                        // so the item is added only when no equal one exists.
                        if (!NotExitsInResult(item, Result))
                        {
                            Result.Add(item);
                        }
                    }
                    if (extracted)
                    {
                        DataRow dataRow = previousExtractedWordsSEP.NewRow();
                        dataRow[0] = wordTransform.StartIndex;
                        dataRow[1] = wordTransform.EndIndex;
                        previousExtractedWordsSEP.Rows.Add(dataRow);
                    }
                }                
            }
            else if (nodeType.Equals(typeof (DefNodeLibSchemeExtraction)))
            {
                // The single-node case first records the spans of extracted results whose token
                // didn't change, so those words are discarded in every item from the start. Spans
                // of changed tokens are added during the second pass, each after the item for its
                // own result is built.
                foreach (OutputSchemeWordTransform wordTransform in results)
                {
                    if (!String.IsNullOrEmpty(wordTransform.Token))
                    {
                        if (!wordTransform.TokenChanged)
                        {
                            DataRow dataRow = previousExtractedWordsSEP.NewRow();
                            dataRow[0] = wordTransform.StartIndex;
                            dataRow[1] = wordTransform.EndIndex;
                            previousExtractedWordsSEP.Rows.Add(dataRow);
                        }
                    }
                }

                foreach (OutputSchemeWordTransform wordTransform in results)
                {
                    bool extracted = !String.IsNullOrEmpty(wordTransform.Token);
                    if ((!previousProcessed || extracted))
                    {
                        IList<KeyValuePair<string, WordRunStatus>> inputs =
                            PrepareInputs(previousExtractedWordsSEP, tokenWords, mapping);
                        // No scheme is passed for single nodes, so every item compared in
                        // NotExitsInResult has an empty scheme.
                        SchemeMultiWordTransform item = new SchemeMultiWordTransform(wordTransform.Input, inputs, extracted ? wordTransform.Word : "", "", wordTransform.Token, wordTransform.TokenChanged);
                        if (!NotExitsInResult(item, Result))
                        {
                            Result.Add(item);
                        }
                    }
                    if (extracted)
                    {
                        if (wordTransform.TokenChanged)
                        {
                            DataRow dataRow = previousExtractedWordsSEP.NewRow();
                            dataRow[0] = wordTransform.StartIndex;
                            dataRow[1] = wordTransform.EndIndex;
                            previousExtractedWordsSEP.Rows.Add(dataRow);
                        }
                    }
                }
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        private IList<KeyValuePair<string, WordRunStatus>> PrepareInputs(DataTable dtpreviousExtractedWordsSEP, 
                IList<string> tokenWords, Dictionary<uint, int> mapping)
        {
            IList<KeyValuePair<string, WordRunStatus>> inputs = new List<KeyValuePair<string, WordRunStatus>>();

            // Setting Sort on DefaultView and copying with ToTable gives a Start-ordered copy. The
            // caller's table keeps its rows, but its default view stays sorted.
            dtpreviousExtractedWordsSEP.DefaultView.Sort = "Start ASC";
            dtpreviousExtractedWordsSEP = dtpreviousExtractedWordsSEP.DefaultView.ToTable();
            IList<KeyValuePair<uint, uint>> previousExtractedWordsSEP = new List<KeyValuePair<uint, uint>>();
            foreach (DataRow rowItem in dtpreviousExtractedWordsSEP.Rows)
            {
                // After sorting, a span that starts at or before the last kept End extends that
                // End to the larger value, so (0,1),(1,2),(4,4) become (0,2),(4,4). Spans that
                // meet without sharing an index, such as (0,1) and (2,3), stay apart.
                if (previousExtractedWordsSEP.Count > 0)
                {
                    if ((uint)rowItem[0] <= previousExtractedWordsSEP[previousExtractedWordsSEP.Count-1].Value)
                    {
                        previousExtractedWordsSEP[previousExtractedWordsSEP.Count - 1] = new KeyValuePair<uint, uint>(previousExtractedWordsSEP[previousExtractedWordsSEP.Count - 1].Key,
                                Math.Max(previousExtractedWordsSEP[previousExtractedWordsSEP.Count - 1].Value, (uint)rowItem[1]));
                        continue;
                    }
                }
                previousExtractedWordsSEP.Add(new KeyValuePair<uint, uint>((uint)rowItem[0], (uint)rowItem[1]));
            }

            // pin is a position in tokenWords, not a token index. Each span may be preceded by a
            // considered run from pin up to just before its start word. The span itself, from
            // start word to end word with spaces included, is discarded, and pin moves past it.
            // For "a b c d" and span (1,2), mapping gives 2 and 4, so "a " is considered, "b c"
            // discarded, and " d" considered after the loop.
            int pin = 0;
            foreach (KeyValuePair<uint, uint> item in previousExtractedWordsSEP)
            {
                // Start and End must be keys of mapping; an index outside the tokenized input
                // makes the lookup throw KeyNotFoundException.
                if (pin < mapping[item.Key])
                {
                    string input = GetTextFromChoppedWords(tokenWords, pin, mapping[item.Key] - 1);
                    inputs.Add(new KeyValuePair<string, WordRunStatus>(input, 
                            WordRunStatus.WORD_RUN_CONSIDERED));
                }
                string discardedItem = GetTextFromChoppedWords(tokenWords, mapping[item.Key], mapping[item.Value]);
                inputs.Add(new KeyValuePair<string, WordRunStatus>(discardedItem, 
                        WordRunStatus.WORD_RUN_DISCARDED));
                pin = mapping[item.Value] + 1;
            }
            // With no spans, the whole input comes back as one considered run; with an empty
            // tokenWords, no runs come back.
            if (pin <= (tokenWords.Count - 1))
            {
                string input = GetTextFromChoppedWords(tokenWords, pin, tokenWords.Count - 1);
                inputs.Add(new KeyValuePair<string, WordRunStatus>(input,
                        WordRunStatus.WORD_RUN_CONSIDERED));
            }
            return inputs;
        }

        /// <summary>
        /// Concatenates tokenWords from pin through endPinInChoppedWord inclusive; when the end is
        /// below pin, the result is empty.
        /// </summary>
        private string GetTextFromChoppedWords(IList<string> tokenWords, int pin, int endPinInChoppedWord)
        {
            StringBuilder retVal = new StringBuilder();
            for (int i = pin; i <= endPinInChoppedWord; i++)
            {
                retVal.Append(tokenWords[i]);
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Returns false for a null or empty list, and when every compared item differs in input
        /// count, in any input pair, or in phrase, scheme or token.
        /// </summary>
        private bool NotExitsInResult(SchemeMultiWordTransform newItem, IList<SchemeMultiWordTransform> result)
        {
            // retVal is reset for each kept item. A full match breaks out at once, so retVal is
            // true after the loop only when some item matched.
            bool retVal = true;
            if (result != null && result.Count > 0)
            {
                foreach (SchemeMultiWordTransform item in result)
                {
                    retVal = true;
                    if (item.Inputs.Count == newItem.Inputs.Count)
                    {
                        for (int i = 0; i < item.Inputs.Count; i++)
                        {
                            // Inputs are compared pairwise by text and status, stopping at the
                            // first pair that differs.
                            if (item.Inputs[i].Key != newItem.Inputs[i].Key || item.Inputs[i].Value != newItem.Inputs[i].Value)
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        retVal = false;
                        continue;
                    }
                    // TokenChanged is not compared, so two items that differ only in it count as
                    // equal.
                    if (retVal && (item.ExtractedPhrase != newItem.ExtractedPhrase || item.Scheme != newItem.Scheme 
                            || item.Token != newItem.Token))
                    {
                        retVal = false;
                        continue;
                    }
                    if (retVal)
                    {
                        break;
                    }
                }
            }
            else
            {   
                retVal = false;
            }
            return retVal;
        }

        #region ISchemeMultiWordTransformTestResult Members

        /// <summary>
        /// LoadResult replaces this with a new list on each load.
        /// </summary>
        public IList<SchemeMultiWordTransform> Result { get; private set; }

        #endregion
    }
}
