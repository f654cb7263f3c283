/*
 * A numeric up-down whose value can be read and written as an unsigned integer clamped to Minimum
 * and Maximum.
 */
using System;

using System.Windows.Forms;

namespace FendeVel.Controls
{
	/// <summary>
	/// Summary description for NumericUpDownEx.
	/// </summary>
	public class NumericUpDownEx : NumericUpDown
	{
		public bool ReadOnlyEx
		{
			set
			{
				base.ReadOnly = true;
				this.InterceptArrowKeys = false;
				this.Increment = 0;
			}
		}

		public uint SafeValue
		{
			get
			{
				if(this.Value < this.Minimum)
					return Convert.ToUInt32(this.Minimum);
				if(this.Value > this.Maximum)
					return Convert.ToUInt32(this.Maximum);
				uint uintvalue = 0;
				try
				{
					// Convert.ToUInt32 rounds halves to even, so 2.5 gives 2. A value that rounds
					// below zero throws, and 0 is returned.
					uintvalue = Convert.ToUInt32(this.Value);
				}
				catch(Exception)
				{
					// no must be reaallllllly big
				}
				return uintvalue;
			}
			set
			{
				decimal value_;
				try
				{
					value_ = Convert.ToDecimal(value);
				}
				catch(Exception)
				{
					value_ = 0;
				}
				// With Maximum 100, setting 250 stores 100.
				if(value_ < this.Minimum)
					this.Value = this.Minimum;
				else if(value_ > this.Maximum)
					this.Value = this.Maximum;
				else
					this.Value = value_;
			}
		}
	}
}
