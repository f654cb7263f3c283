/*
 * Draws a divider as either an etched 3D edge or a plain line in the fore colour, with a default
 * size of 150 by 10. Changing LineType, LineOrientation or ForeColor rebuilds the cached pen
 * through CreatePen. OnPaint reads the type and orientation to choose the drawing call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.Controls
{
	public enum LineType
	{
		Etched,
		Single
	}

	public enum LineOrientation
	{
		Horizontal,
		Vertical
	}

	/// <summary>
	/// Summary description for LineUserControl.
	/// </summary>
	public class LineUserControl : UserControl
	{
		private Pen pen;
		private LineType lineType;
		private LineOrientation lineOrientation;
		private System.ComponentModel.IContainer components;

		
		public LineUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			SetStyle(
				ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.OptimizedDoubleBuffer | 
				ControlStyles.SupportsTransparentBackColor | 
				ControlStyles.ResizeRedraw | 
				ControlStyles.FixedHeight, 
				true);


			lineType = LineType.Etched;
			lineOrientation = LineOrientation.Horizontal;
		}
		
		[DefaultValue(LineType.Etched)]
		public LineType LineType
		{
			get { return lineType; }
			set 
			{
				if (lineType != value)
				{
					lineType = value;
					CreatePen();
					Invalidate();
				}
			}
		}
		
		[DefaultValue(LineOrientation.Horizontal)]
		public LineOrientation LineOrientation
		{
			get { return lineOrientation; }
			set
			{
				if (lineOrientation != value)
				{
					lineOrientation = value;
					CreatePen();
					Invalidate();
				}
			}
		}


		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				CreatePen();
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			if (proposedSize == Size.Empty)
			{
				// An empty proposal gets the same 150 by 10 size that InitializeComponent assigns.
				// Any other proposal is returned unchanged.
				return new Size(150, 10);
			}

			return proposedSize;
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			switch (lineType)
			{
				case LineType.Etched:

					if (lineOrientation == LineOrientation.Horizontal)
					{
						// An etched line is the top edge of the client rectangle when horizontal
						// and its left edge when vertical.
						ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle,
							Border3DStyle.Etched, Border3DSide.Top);
					}
					else
					{
						ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle,
							Border3DStyle.Etched, Border3DSide.Left);
					}
			
					break;

				case LineType.Single:
					// Draws along the top pixel row from x 0 to Width - 1, for example 0 to 149 at
					// the default width, using the pen built by CreatePen.
					e.Graphics.DrawLine(pen, 0, 0, Width - 1, 0);
					break;
			}
		}


		private void CreatePen()
		{
			// The old pen is released before it is replaced. The field stays null for Etched,
			// which paints without a pen.
			if (pen != null)
			{
				pen.Dispose();
				pen = null;
			}

			if (lineType == LineType.Single)
			{
				pen = new Pen(ForeColor);
			}
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LineUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "LineUserControl";
			this.Size = new System.Drawing.Size(150, 10);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
