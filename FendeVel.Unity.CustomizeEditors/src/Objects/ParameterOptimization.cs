/*
 * Holds three selected option indices and compares instances by them.
 */
using System;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class ParameterOptimization : IComparable
    {
        #region IComparable Member
        /// <summary>
        /// Returns 0 only when all three indices match; any difference, a null or a different type
        /// gives -1, so the result signals equality, never order.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj!=null && obj is ParameterOptimization)
            {
                ParameterOptimization dest = obj as ParameterOptimization;
                if (dest.SelectedInputLengthIndex == this.SelectedInputLengthIndex &&
                    dest.SelectedResourceLimitIndex == this.SelectedResourceLimitIndex &&
                    dest.SelectedTreeDepthIndex == this.SelectedTreeDepthIndex) 
                    return 0;
            }
            return -1;
        }
        public int SelectedResourceLimitIndex; 
        public int SelectedTreeDepthIndex; 
        public int SelectedInputLengthIndex; 
        #endregion
    }
}
