/*
 * A value paired with a minimum and maximum. The one-argument constructor leaves both bounds at
 * default(T), and nothing checks Value against them.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class RangeValue<T>
    {
        public T Minimum { get; set; }
        public T Maximum { get; set; }
        public T Value { get; set; }
        public RangeValue(T value, T minimum, T maximum):this(value)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
        public RangeValue(T value)
        {
            Value = value;
        }
        /// <summary>
        /// Overwrites all three members from source in place.
        /// </summary>
        public void Update(RangeValue<T> source)
        {
            this.Minimum = source.Minimum;
            this.Maximum = source.Maximum;
            this.Value = source.Value;
        }
    }
}
