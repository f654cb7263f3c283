/*
 * Three mutable holder classes, each with a ToString that builds its display text. PriorityInfo
 * pairs a CategoryLikelihood with a description and prints the description. ConditionInfo stores
 * one column filter and renders it as an English phrase. EncodingInfo pairs an integer with a
 * description and prints the description. Each parameterless constructor sets its strings to empty
 * rather than null, so ToString on a default instance returns text.
 */
using System.Text;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    public class PriorityInfo
    {
        private CategoryLikelihood priority;
        private string desc;

        /// <summary>
        /// Constructor
        /// </summary>
        public PriorityInfo()
        {
            // A default instance prints as an empty string, because ToString returns only the
            // description.
            priority = CategoryLikelihood.Unknown;
            desc = "";
        }

        public PriorityInfo(CategoryLikelihood priority, string desc)
        {
            this.priority = priority;
            this.desc = desc;
        }

        public CategoryLikelihood Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public string Description
        {
            get { return desc; }
            set { desc = value; }
        }

        public override string ToString()
        {
            return desc;
        }
    }

    /// <summary>
    /// Describes a single filter on one column: the column, whether it holds numbers, the
    /// comparison, the value to compare with, and whether case matters.
    /// </summary>
    public class ConditionInfo
    {
        private string colName;
        private bool colIsNumeric;
        private ComparisonTypes comparisonType;
        private string comparisonVal;
        private bool matchCase;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConditionInfo()
        {
            // A default instance renders as a leading space, then "is equal to", then a space and
            // an empty pair of quotes, because the column name is empty and the column is treated
            // as text.
            colName = "";
            colIsNumeric = false;
            comparisonType = ComparisonTypes.Equals;
            comparisonVal = "";
            matchCase = false;
        }

        public ConditionInfo(string colName, bool colIsNumeric, ComparisonTypes compType, string compVal, bool matchCase)
        {
            this.colName = colName;
            this.colIsNumeric = colIsNumeric;
            this.comparisonType = compType;
            this.comparisonVal = compVal;
            this.matchCase = matchCase;
        }

        public string ColumnName
        {
            get { return colName; }
            set { colName = value; }
        }

        public bool ColumnIsNumeric
        {
            get { return colIsNumeric; }
            set { colIsNumeric = value;}
        }

        public ComparisonTypes ComparisonType
        {
            get { return comparisonType; }
            set { comparisonType = value; }
        }

        public string ComparisonValue
        {
            get { return comparisonVal; }
            set { comparisonVal = value; }
        }

        public bool MatchCase
        {
            get { return matchCase; }
            set { matchCase = value; }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.Append(colName);
            sb.Append(" ");

            // The switch has no default branch, so a ComparisonTypes value not listed here appends
            // nothing. That leaves two adjacent spaces between the column name and the value.
            switch (comparisonType)
            {
                case ComparisonTypes.Equals:
                    {
                        sb.Append("is equal to");
                        break;
                    }
                case ComparisonTypes.NotEquals:
                    {
                        sb.Append("is not equal to");
                        break;
                    }
                case ComparisonTypes.BeginsWith:
                    {
                        sb.Append("begins with");
                        break;
                    }
                case ComparisonTypes.EndsWith:
                    {
                        sb.Append("ends with");
                        break;
                    }
                case ComparisonTypes.Contains:
                    {
                        sb.Append("contains");
                        break;
                    }
                case ComparisonTypes.Like:
                    {
                        sb.Append("like");
                        break;
                    }
                case ComparisonTypes.GreaterThan:
                    {
                        sb.Append("is greater than");
                        break;
                    }
                case ComparisonTypes.GreaterThanOrEqualTo:
                    {
                        sb.Append("is greater than or equal to");
                        break;
                    }
                case ComparisonTypes.LessThan:
                    {
                        sb.Append("is less than");
                        break;
                    }
                case ComparisonTypes.LessThanOrEqualTo:
                    {
                        sb.Append("is less than or equal to");
                        break;
                    }
            }

            sb.Append(" ");
            
            // Quotes wrap the value only for non-numeric columns. For example, column Age,
            // GreaterThan, value 30, numeric gives: Age is greater than 30. Column Name,
            // BeginsWith, value Sm, text gives: Name begins with "Sm".
            if (colIsNumeric == false)
            {
                sb.Append("\"");
            }

            sb.Append(comparisonVal);
            
            if (colIsNumeric == false)
            {
                sb.Append("\"");
            }

            // The flag is appended after the closing quote with two spaces. For example, the Name
            // condition above with MatchCase set ends with "Sm", two spaces, then [case
            // sensitive].
            if (matchCase)
            {
                sb.Append("  [case sensitive]");
            }

            return sb.ToString();
        }
    }


    public class EncodingInfo
    {
        private int encodingVal;
        private string encodingDesc;

        public EncodingInfo()
        {
            // The default value is -1 with an empty description, so a default instance prints as
            // empty text.
            encodingVal = -1;
            encodingDesc = "";
        }

        public EncodingInfo(int val, string desc)
        {
            encodingVal = val;
            encodingDesc = desc;
        }

        public int EncodingValue
        {
            get { return encodingVal; }
            set { encodingVal = value; }
        }

        public string EncodingDescription
        {
            get { return encodingDesc; }
            set { encodingDesc = value; }
        }

        public override string ToString()
        {
            return encodingDesc;
        }
    }
}
