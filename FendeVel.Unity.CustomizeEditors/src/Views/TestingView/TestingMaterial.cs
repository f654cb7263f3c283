/*
 * Captures one test run's inputs (a snapshot of a data row's values, a sensitivity, a rule string
 * and a hash code of a node test presentation model) as a value object. Equals, == and != all
 * delegate to Match, and GetHashCode mixes the same four parts, so instances can serve as
 * dictionary or set keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView
{
    public class TestingMaterial
    {
        //the test item
        private IList<object> testValue;
        //the selected sensitivity
        private int selectedSensitivity;

        //the hash code of the node test presentation model
        private int hashCodeOfNodeTestPM;

        public string Rule { get; set; }


        public TestingMaterial(
            DataRow selectedTestItem, 
            int selectedSensitivity, 
            string rule, 
            int hashCodeOfNodeTestPM)
        {
            // Values are copied into a new list, so later edits to the DataRow do not change this
            // instance; a null cell arrives as DBNull, whose text is empty.
            this.testValue = new List<object>();

            foreach (var item in selectedTestItem.ItemArray)
            {
                this.testValue.Add(item);
            }
            this.selectedSensitivity = selectedSensitivity;

            this.Rule = rule;

            this.hashCodeOfNodeTestPM = hashCodeOfNodeTestPM;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            TestingMaterial other = obj as TestingMaterial;
            if ((object)other == null) return false;
            return TestingMaterial.Match(this, other);
        }
        
        public bool Equals(TestingMaterial tm)
        {
        	if ((object) tm == null) return false;
            return TestingMaterial.Match(this, tm);
        }

        public override int GetHashCode()
        {
            int result = 17;
            foreach (var item in this.testValue)
            {
                // Row values are hashed by their text to stay consistent with Match; with two
                // values the result runs 17*23+h1, then that *23+h2, and so on. Overflow wraps in
                // the default unchecked context, and a null Rule would throw here.
                result = result * 23 + item.ToString().GetHashCode();
            }
            result = result * 23 + this.selectedSensitivity.GetHashCode();
            result = result * 23 + this.Rule.GetHashCode();
            result = result * 23 + this.hashCodeOfNodeTestPM;

            return result;
        }

        /// <summary>
        /// The object casts below force reference comparison, so this operator is not re-entered
        /// through a null check.
        /// </summary>
        public static bool operator ==(TestingMaterial a, TestingMaterial b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b)) { return true; }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null)) { return false; }

            return TestingMaterial.Match(a, b);
        }

        public static bool operator !=(TestingMaterial a, TestingMaterial b)
        {
            return !(a == b);
        }
        
        private static bool Match(TestingMaterial a, TestingMaterial b)
        {
            if (a.testValue.Count != b.testValue.Count) { return false; }
            for (int i = 0; i < a.testValue.Count; i++)
            {
                // Values are compared by their string form, so an int 1 and the string "1" in the
                // same cell position count as equal.
                if (a.testValue[i].ToString() != b.testValue[i].ToString()) { return false; }
            }
            return a.hashCodeOfNodeTestPM == b.hashCodeOfNodeTestPM
                && a.selectedSensitivity == b.selectedSensitivity
                && a.Rule == b.Rule;
        }
    }

}
