/*
 * Model for a range graph. A RangesCollection holds Ranges groups, and each group holds labelled,
 * coloured Range items whose integer lower/upper values lie within the group's Minimum..Maximum.
 * Each group listens to its children. With overlap off, a Value change recomputes every child's
 * Minimum/Maximum so it stays between its neighbours, and any child change recomputes MaxValue,
 * the highest upper value. The collection listens to its groups for MaxValue and EnableOverlap,
 * keeps MaxDisplayValue as the largest MaxValue capped at Maximum, and pushes its own
 * EnableOverlap down to every group.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel
{

	/// <summary>
	/// Minimum and Maximum are the bounds the owning Ranges allows for this item, and they are not
	/// checked against Value here.
	/// </summary>
	public class Range : IRange
	{
		private ValuePair range;
		private int maximum;
		private int minimum;
		private IRanges owner;

		public Range(string label, int lower, int upper, System.Windows.Media.Color color)
		{
			Label = label;
			range = new ValuePair(lower, upper);
			Color = color;
		}

		public string Label
		{
			get;
			private set;
		}

		public System.Windows.Media.Color Color
		{
			get;
			private set;
		}

		public ValuePair Value
		{
			get
			{
				return range;
			}
			set
			{
				// ValuePair has no equality, so the bounds are compared field by field. Assigning
				// a new pair with the same numbers raises no event.
				if (range.LowerValue != value.LowerValue || range.UpperValue != value.UpperValue)
				{
					range = value;
					FirePropertyChanged("Value");
				}
			}
		}

		public int Maximum
		{
			get
			{
				return maximum;
			}
			set
			{
				if (maximum == value)
					return;
				maximum = value;
				FirePropertyChanged("Maximum");
			}
		}

		public int Minimum
		{
			get
			{
				return minimum;
			}
			set
			{
				if (minimum == value)
					return;
				minimum = value;
				FirePropertyChanged("Minimum");
			}
		}

		public IRanges Owner
		{
			get
			{
				return owner;
			}
			internal set
			{
				owner = value;
			}
		}

		/// <summary>
		/// Places the range at the first free value of its owner. Owner must be a Ranges, otherwise
		/// the cast yields null and the call throws, so call Init after the range has been attached
		/// through Children.
		/// </summary>
		public void Init()
		{
			this.Value = (owner as Ranges).FindLowestAvailableRange();
		}


		public event PropertyChangedEventHandler PropertyChanged;

		protected void FirePropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	public class Ranges : IRanges
	{
		private bool enableOverlap;
		private bool isChanged;
		/// <summary>
		/// This stays null until Children is set, and CountMaxValue and FindLowestAvailableRange
		/// read it without a null check.
		/// </summary>
		private IList<IRange> children;
		private int maxValue;


		/// <summary>
		/// Note the argument order, which is maximum first and then minimum.
		/// </summary>
		public Ranges(int max, int min)
		{
			Maximum = max;
			Minimum = min;
		}

		public Ranges(string label, int max, int min)
			: this(max, min)
		{
			Label = label;
		}

		public string Label
		{
			get;
			set;
		}

		/// <summary>
		/// Switching this recomputes child bounds. When on, every child may span the whole
		/// Minimum..Maximum, and when off, each child is bounded by its neighbours.
		/// </summary>
		public bool EnableOverlap
		{
			get
			{
				return enableOverlap;
			}
			set
			{
				if (enableOverlap != value)
				{
					enableOverlap = value;
					FirePropertyChanged("EnableOverlap");
					AdjustRangeConstraints();
				}
			}
		}

		public bool IsChanged
		{
			get { return isChanged; }
			set
			{
				if (isChanged != value)
				{
					isChanged = value;
					FirePropertyChanged("IsChanged");
				}
			}
		}

		public IList<IRange> Children
		{
			get
			{
				return children;
			}
			// Handlers and ownership are detached from the old list before the new one is taken,
			// so old ranges stop driving this group. The value must not be null. Items added to
			// the list later are not hooked, because wiring happens only here.
			set
			{
				if (children != null && children.Count > 0)
				{
					UpdateHandler(children, true);
					UpdateReference(children, true);
				}
				children = value;
				UpdateHandler(children, false);
				UpdateReference(children, false);
				AdjustRangeConstraints();
				MaxValue = CountMaxValue();
			}
		}

		public int Maximum
		{
			get;
			private set;
		}

		public int Minimum
		{
			get;
			private set;
		}

		public int MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				if (maxValue != value)
				{
					maxValue = value;
					FirePropertyChanged("MaxValue");
				}
			}
		}

		internal void UpdateHandler(IList<IRange> list, bool clear)
		{
			for (int i = 0; i < list.Count; i++)
			{
				IRange range = list[i];
				if (clear)
				{
					range.PropertyChanged -= RangePropertyChanged;
				}
				else
				{
					range.PropertyChanged += RangePropertyChanged;
				}
			}
		}
		/// <summary>
		/// Only Value changes re-bound the neighbours, and only with overlap off. Any child change
		/// recomputes MaxValue, including the Minimum/Maximum changes that the adjustment itself
		/// raises.
		/// </summary>
		private void RangePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Value" && !enableOverlap)
			{
				AdjustRangeConstraints();
			}
			MaxValue = CountMaxValue();
		}
		/// <summary>
		/// Taking ownership first removes the range from another group's Children, so a range sits
		/// in one group at a time. Every item must be a Range, otherwise the cast yields null and
		/// this throws.
		/// </summary>
		internal void UpdateReference(IList<IRange> list, bool clear)
		{
			for (int i = 0; i < list.Count; i++)
			{
				Range range = (list[i] as Range);
				if (clear)
				{
					if (range.Owner == this)
						range.Owner = null;
				}
				else
				{
					if (range.Owner != null && range.Owner != this)
						range.Owner.Children.Remove(range);
					range.Owner = this;
				}
			}
		}

		private void AdjustRangeConstraints()
		{
			if (this.Children == null || this.Children.Count <= 0)
				return;
			if (!enableOverlap)
			{
				UpdateValueConstraints();
			}
			else
			{
				ResetValueConstraints();
			}
		}
		/// <summary>
		/// Children are walked in order of lower value, and each child's bounds run from just past
		/// the previous child's upper value to just before the next child's lower value. With
		/// Minimum 0, Maximum 100 and children 10-20, 30-50 and 60-70, the bounds are 0..29, 21..59
		/// and 51..100.
		/// </summary>
		private void UpdateValueConstraints()
		{
			int lowerLimit = Minimum;
			IList<IRange> children = this.children.OrderBy((range => range.Value.LowerValue)).ToList();
			for (var i = 0; i < children.Count(); i++)
			{
				var item = children[i];
				// A child lying outside the group's bounds is pinned to its own values, yet
				// lowerLimit still advances past its upper value.
				item.Minimum = IsValid(item) ? lowerLimit : item.Value.LowerValue;
				item.Maximum = IsValid(item) ? (i == children.Count() - 1) ? Maximum : children[i + 1].Value.LowerValue - 1 : item.Value.UpperValue;
				lowerLimit = item.Value.UpperValue + 1;
			}
		}
		private void ResetValueConstraints()
		{
			for (int i = 0; i < this.children.Count; i++)
			{
				var item = this.children[i];
				item.Minimum = this.Minimum;
				item.Maximum = this.Maximum;
			}
		}
		private bool IsValid(IRange range)
		{
			return range.Value.LowerValue >= Minimum && range.Value.UpperValue <= Maximum;
		}

		/// <summary>
		/// Returns the highest upper value among the children, or Minimum when there are none.
		/// </summary>
		private int CountMaxValue()
		{
			if (children.Count > 0)
			{
				return children.Max(r => r.Value.UpperValue);
			}
			return Minimum;
		}

		/// <summary>
		/// Returns the first value after a contiguous run of ranges starting at Minimum. With
		/// Minimum 0 and children 0-9, 10-20 and 40-50, the limit goes 10, then 21, then 40 is
		/// above 21, so the result is (21,21). With overlap on, the result is simply
		/// (Minimum,Minimum).
		/// </summary>
		internal ValuePair FindLowestAvailableRange()
		{
			if (enableOverlap)
			{
				return new ValuePair(Minimum, Minimum);
			}
			int limit = Minimum;
			foreach (IRange range in this.children.OrderBy(range => range.Value.LowerValue).ToList())
			{
				if (range.Value.LowerValue > limit)
				{
					break;
				}
				limit = range.Value.UpperValue + 1;
				// Setting EnableOverlap also runs ResetValueConstraints, so every child's bounds
				// widen to the full group range and listeners such as RangesCollection are
				// notified.
				if (limit > Maximum)
				{
					// All values has been set, enable overlap to resolve this issue
					EnableOverlap = true;
					return new ValuePair(Minimum, Minimum);
				}
			}
			return new ValuePair(limit, limit);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void FirePropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

	}
	/// <summary>
	/// Groups of ranges that share one Minimum..Maximum. Any IRanges added to Children is given
	/// this collection's EnableOverlap and is watched.
	/// </summary>
	public class RangesCollection : IRangesCollection
	{
		private ObservableCollection<IRanges> children;
		private bool enableOverlap;
		/// <summary>
		/// A value of -1 means no group is selected, and the value is not checked against the size
		/// of Children.
		/// </summary>
		private int selectedIndex = -1;
		private static int step = 10;

		public RangesCollection(int max, int min)
		{
			this.children = new ObservableCollection<IRanges>();
			Maximum = max;
			Minimum = min;
			this.children.CollectionChanged += new NotifyCollectionChangedEventHandler(OnChildrenChanged);
		}

		/// <summary>
		/// Keeps subscriptions in step with the collection. Added or replacing groups take this
		/// EnableOverlap and are watched, while removed or replaced groups are unwatched. Move
		/// falls to default because it needs no change.
		/// </summary>
		private void OnChildrenChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (var newItem in e.NewItems)
					{
						IRanges range = newItem as IRanges;
						if (range != null)
						{
							range.EnableOverlap = this.EnableOverlap;
							range.PropertyChanged += OnRangesPropertyChanged;
						}
					}
					break;
				case NotifyCollectionChangedAction.Reset: // not used
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (var oldItem in e.OldItems)
					{
						IRanges range = oldItem as IRanges;
						if (range != null)
						{
							range.PropertyChanged -= OnRangesPropertyChanged;
						}
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					foreach (var newItem in e.NewItems)
					{
						IRanges range = newItem as IRanges;
						if (range != null)
						{
							range.EnableOverlap = this.EnableOverlap;   
							range.PropertyChanged += OnRangesPropertyChanged;
						}
					}
					foreach (var oldItem in e.OldItems)
					{
						IRanges range = oldItem as IRanges;
						if (range != null)
						{
							range.PropertyChanged -= OnRangesPropertyChanged;
						}
					}
					break;
				default: // not used
					break;
			}
		}

		/// <summary>
		/// MaxDisplayValue has a private setter with no notification, so its event is raised here
		/// only when the value actually changed. For example, Maximum 100 with group MaxValues 40
		/// and 120 gives 100.
		/// </summary>
		private void OnRangesPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "MaxValue")
			{
				var v = MaxDisplayValue;
				this.MaxDisplayValue = Math.Min(Maximum, this.CountMaxValue());  
				if (v != MaxDisplayValue)
				{
					FirePropertyChanged("MaxDisplayValue");
				}
			}
			if (e.PropertyName == "EnableOverlap")
			{
				IRanges ranges = sender as IRanges;
				// A group that switched overlap on by itself, as FindLowestAvailableRange can do,
				// switches the whole collection, whose setter then pushes the value to every
				// group. The != check stops the change from echoing back.
				if (ranges != null && ranges.EnableOverlap != this.EnableOverlap)
				{
					this.EnableOverlap = ranges.EnableOverlap;
				}
			}
		}
		/// <summary>
		/// Returns the largest MaxValue of any group, or Minimum when empty, and the result is not
		/// capped here.
		/// </summary>
		private int CountMaxValue()
		{
			if (children.Count > 0)
			{
				return children.Max(r => r.MaxValue);
			}
			return Minimum;
		}
		public IList<IRanges> Children
		{
			get
			{
				return children;
			}
		}

		public bool EnableOverlap
		{
			get
			{
				return enableOverlap;
			}
			set
			{
				if (enableOverlap != value)
				{
					enableOverlap = value;
					foreach (IRanges range in this.children)
					{
						range.EnableOverlap = this.enableOverlap;    
					}
					FirePropertyChanged("EnableOverlap");
				}
			}
		}

		public int Maximum
		{
			get;
			private set;
		}

		public int Minimum
		{
			get;
			private set;
		}

		public int MaxDisplayValue
		{
			get;
			private set;
		}

		public int SelectedIndex
		{
			get { return this.selectedIndex; }
			set
			{
				if (this.selectedIndex == value)
					return;
				this.selectedIndex = value;
				FirePropertyChanged("SelectedIndex");
			}
		}

		/// <summary>
		/// The new group uses the collection's bounds and overlap setting and is subscribed by the
		/// CollectionChanged handler. It has no Children list yet, so give it one before any range
		/// calls Init.
		/// </summary>
		public IRanges AddNew()
		{
			var item = new Ranges(this.Maximum, this.Minimum);
			item.EnableOverlap = this.enableOverlap;
			this.children.Add(item);
			return item;
		}


		public event PropertyChangedEventHandler PropertyChanged;

		protected void FirePropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

	}

	/// <summary>
	/// Mutable pair of public fields, and nothing keeps LowerValue at or below UpperValue. Changing
	/// a field in place raises no Value notification on Range, because only assigning a new pair
	/// does.
	/// </summary>
	public class ValuePair
    {
        public int UpperValue;
        public int LowerValue;

        public ValuePair(int lower, int upper)
        {
            LowerValue = lower;
            UpperValue = upper;
        }
    }
}
