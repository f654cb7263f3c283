namespace FendeVel.Controls.Wizard
{
	/// <summary>
	/// Pairs an encoding number with its display text, for lists of the encodings a file can be read in.
	/// -1 marks that no encoding has been chosen.
	/// </summary>
	public class EncodingInfo
	{
		private int encodingVal;
		private string encodingDesc;

		public EncodingInfo()
		{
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
