/*
 * Text box that paints a one-pixel border in a chosen colour over the frame Windows draws, and
 * controls where the caret lands when focus arrives from the keyboard.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace GalviVia.Library
{
	public class BorderTextBox : TextBox
	{

		private const int WM_NCPAINT = 0x85;

		private const uint RDW_INVALIDATE = 0x0001;
		private const uint RDW_IUPDATENOW = 0x0100;
		private const uint RDW_FRAME = 0x0400;

		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
		private static extern IntPtr GetWindowDC(IntPtr hWnd);
		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
		private static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprc, IntPtr hrgn, uint flags);

		private Color borderColor = Color.Black;
		public Color BorderColor
		{
			get { return this.borderColor; }
			set
			{
				this.borderColor = value;
				// Reading Handle creates the window if needed. The flags invalidate the frame and
				// repaint it at once, so the new colour shows without waiting for the next paint.
				RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, (RDW_INVALIDATE | RDW_FRAME | RDW_IUPDATENOW));
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The base frame paints first so the coloured rectangle lands on top of it. It is
			// drawn only for the Fixed3D style with a colour that is not Transparent.
			base.WndProc(ref m);
			if (m.Msg == WM_NCPAINT && this.BorderColor != Color.Transparent && this.BorderStyle == BorderStyle.Fixed3D)
			{
				// GetWindowDC covers the whole window including the non-client frame, and it must
				// be paired with ReleaseDC below.
				IntPtr hdc = GetWindowDC(this.Handle);
				using (Graphics g = Graphics.FromHdcInternal(hdc))
				using (Pen p = new Pen(this.BorderColor))
				{
					// Width − 1 and Height − 1 are used because DrawRectangle spans one pixel more
					// than its size, keeping the right and bottom edges inside the window.
					g.DrawRectangle(p, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
				}
				ReleaseDC(this.Handle, hdc);
			}
		}

		/// <summary>
		/// Set after the first focus and cleared whenever Text is assigned, so the caret handling
		/// applies once per new text.
		/// </summary>
		private bool selectionSet = false;
		protected override void OnGotFocus(System.EventArgs e)
		{
			bool selectAll = false;
			if (!this.selectionSet)
			{
				this.selectionSet = true;
				// Applies only when nothing is selected and no mouse button is down, so a click
				// keeps the position the user clicked.
				if (this.SelectionLength == 0 && Control.MouseButtons == MouseButtons.None)
				{
					selectAll = true;
				}
			}

			base.OnGotFocus(e);

			if (selectAll)
			{
				// Despite the flag's name, this places the caret at the end of the text with
				// nothing selected.
				this.SelectionStart = this.Text.Length;
				this.DeselectAll();
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				this.selectionSet = false;
			}
		}


	}
}
