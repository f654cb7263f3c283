/*
 * Property item offering four Fuzziness values, of which only CustomValue is settable, with a
 * settable selected index, a FireCustomValue call, and flags for a phonetics library and for
 * case-sensitive suggestions.
 */
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyFuzzinessItem:IPropertyItem
    {
        /// <summary>
        /// Selection index among the fuzziness choices; this contract does not fix which index
        /// stands for High, Medium, Low or Custom.
        /// </summary>
        int SelectedIndex { get; set; }
        /// <summary>
        /// High的Fuzziness
        /// </summary>
        Fuzziness HighValue { get; }

        /// <summary>
        /// Medium的Fuzziness
        /// </summary>
        Fuzziness MediumValue { get; }
        /// <summary>
        /// Low的Fuzziness
        /// </summary>
        Fuzziness LowValue { get; }
        /// <summary>
        /// Custom的Fuzziness
        /// </summary>
        Fuzziness CustomValue { get; set; }

        void FireCustomValue();

        bool IsExistPhoneticsLib { get; set; }

        bool IsSuggestionCaseSensitive { get; set; }
    }
}
