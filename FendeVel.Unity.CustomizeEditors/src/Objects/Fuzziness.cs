/*
 * Groups the tuning settings for candidate selection, edit transforms and search strategy, and
 * Update copies one instance's settings onto another. Ranged settings are RangeValue objects that
 * hold a value with its minimum and maximum, while switches are plain booleans. Update changes the
 * existing RangeValue objects in place instead of swapping references, so any code holding those
 * objects sees the new numbers.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class Fuzziness
    {
        #region Fields
        //Candidates Selection
        public RangeValue<uint> maxNumSuggPerWord;
        /// <summary>
        /// None of the RangeValue fields is initialized here; each must be assigned before Update
        /// runs on this instance or receives it as source.
        /// </summary>
        public RangeValue<uint> maxNumSuggTotal;
        public RangeValue<uint> minLengthToSugg;
        public RangeValue<double> maxDiscardScore;
        public RangeValue<double> unknownScore;
        public RangeValue<double> weightInScoring;
        public bool isCorrectDigitsWords; 
        public bool allowPhonetic;

        //Transform Configuration
        public bool allowInsertion; 
        public bool allowDeletion;
        public bool allowReplacement;
        public bool allowTransposition;
        public bool allowSpaceInsertion;
        public bool allowCompounSpaceInsertion;

        public RangeValue<double> identityCost;
        public RangeValue<double> phoneticEquivalenceCost;
        public RangeValue<double> phoneticConflictCost;
        public RangeValue<double> insertionCost;
        public RangeValue<double> deletionCost;
        public RangeValue<double> replacementCost;
        public RangeValue<double> transpostionCost;
        public RangeValue<double> spaceInsertionCost;
        public RangeValue<double> compoundSpaceInsertonCost;
        public RangeValue<double> firstLetterUppercaingCost;
        public RangeValue<double> lowercasingCost;


        //Search Strategy
        public RangeValue<uint> maxNumberOfStates;
        public RangeValue<double> costThreshold;


        #endregion
        /// <summary>
        /// Copies every setting from source, field for field. Source must be non-null, and so must
        /// each of its RangeValue fields, because their Minimum, Maximum and Value are read.
        /// </summary>
        public void Update(Fuzziness source)
        {
 	        this.maxNumSuggPerWord.Update(source.maxNumSuggPerWord);
            this.maxNumSuggTotal.Update(source.maxNumSuggTotal);
            this.minLengthToSugg.Update(source.minLengthToSugg);
            this.maxDiscardScore.Update(source.maxDiscardScore);
            this.unknownScore.Update(source.unknownScore);
            this.weightInScoring.Update(source.weightInScoring);
            // Boolean switches are value types, so plain assignment is enough, and later changes
            // to source do not affect them.
            this.isCorrectDigitsWords = source.isCorrectDigitsWords;
            this.allowPhonetic = source.allowPhonetic;
            this.allowInsertion = source.allowInsertion;
            this.allowDeletion = source.allowDeletion;
            this.allowReplacement = source.allowReplacement;
            this.allowTransposition = source.allowTransposition;
            this.allowSpaceInsertion = source.allowSpaceInsertion;
            this.allowCompounSpaceInsertion = source.allowCompounSpaceInsertion;
            // The cost ranges follow the same in-place pattern: each target RangeValue takes
            // source's Minimum, Maximum and Value, and Value is not clamped to the range.
            this.identityCost.Update(source.identityCost);
            this.phoneticEquivalenceCost.Update(source.phoneticEquivalenceCost);
            this.phoneticConflictCost.Update(source.phoneticConflictCost);
            this.insertionCost.Update(source.insertionCost);
            this.deletionCost.Update(source.deletionCost);
            this.replacementCost.Update(source.replacementCost);
            this.transpostionCost.Update(source.transpostionCost);
            this.spaceInsertionCost.Update(source.spaceInsertionCost);
            this.compoundSpaceInsertonCost.Update(source.compoundSpaceInsertonCost);
            this.firstLetterUppercaingCost.Update(source.firstLetterUppercaingCost);
            this.lowercasingCost.Update(source.lowercasingCost);
            this.maxNumberOfStates.Update(source.maxNumberOfStates);
            this.costThreshold.Update(source.costThreshold);  
        }
    }
}
