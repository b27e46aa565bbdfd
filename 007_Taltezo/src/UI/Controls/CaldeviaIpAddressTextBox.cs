/*
 * Keeps an IPv4 address in a fixed mask of four three-character fields divided by dots, where
 * blanks stand for empty digits. Key handling overwrites characters in place and never inserts or
 * deletes, so the dots stay in their positions. The Text property converts between the padded
 * display string held in base.Text and a compact dotted string with the blanks removed. When
 * EnsureValidIpAddress is set, text changes raise DataError if the compact text fails the pattern,
 * and validation puts back the last value that passed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;

namespace Taltezo.UI.Controls
{
	[ToolboxBitmap(typeof(CaldeviaIpAddressTextBox))]
	public class CaldeviaIpAddressTextBox : CaldeviaTextBox
	{
		/// <summary>
		/// Fifteen characters: three fields of three blanks, each followed by a dot, and a final
		/// field. The dots sit at indexes 3, 7 and 11.
		/// </summary>
		const string MaskString = "   .   .   .   ";
		const char MaskChar = ' ';
		const char SeparatorChar = '.';
		private const string IP_PATTERN = @"^\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b$";
		public event System.EventHandler DataError;
		
		public override bool PreProcessMessage(ref Message msg)
		{
			// Delete and Tab are caught here, before normal key processing. Returning true marks
			// the key as handled so the box does not process it again.
			if (msg.Msg == 0x100)
			{
				Keys key = (Keys)(int)msg.WParam;
				if (key == Keys.Delete)
				{
					//del key
					StringBuilder sb = new StringBuilder();
					sb.Append(base.Text);
					int pos = this.SelectionStart;
					// With a selection, digits in the selected range are blanked and the caret
					// stays at its start. Without one, the first character at or after the caret
					// that is not a dot is blanked and the caret moves past it.
					if (this.SelectionLength > 0)
					{
						for (int i = this.SelectionStart; i < this.SelectionStart + this.SelectionLength; i++)
						{
							if (char.IsDigit(sb[i]))
								sb[i] = MaskChar;
						}
					}
					else 
					{
						for (int i = this.SelectionStart; i < sb.Length; i++)
						{
							if (sb[i] != SeparatorChar)
							{
								sb[i] = MaskChar;
								pos = i + 1;
								break;
							}
						}
					}
					base.Text = sb.ToString();
					this.SelectionStart = pos;
					return true;
				}

				if (key == Keys.Tab)
				{
					// Tab moves to the next field and selects its three characters. Once the caret
					// is past the last dot it falls through, so Tab moves focus as usual.
					int pos = base.Text.IndexOf(SeparatorChar, this.SelectionStart);
					if (pos >= 0) //There's a separatorChar
					{
						this.SelectionStart = pos + 1;
						this.SelectionLength = 3;
						return true;
					}
				}
            }
			return base.PreProcessMessage(ref msg);
        }
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Marking the key handled stops the box from inserting the character. Every edit is
			// made on a copy of the padded string and written back afterwards.
			e.Handled = true; //We're handling this
			StringBuilder sb = new StringBuilder();
			sb.Append(base.Text);
			int pos = this.SelectionStart;
			// At the end of the mask only Backspace can act, because there is no character left to
			// overwrite.
			if (pos == sb.Length && (e.KeyChar != (char)Keys.Back))
				return;
			//Ignore separator if not require
			if (e.KeyChar == SeparatorChar && this.SelectionLength == 0)
			{
				if (sb[pos] == SeparatorChar)
					pos++;
				else
				{
					//set cursor to next separator
					for (int i = pos; i < sb.Length; i++)
					{
						if (sb[i] == SeparatorChar)
						{
							pos = i + 1;
							break;
						}
					}
				}
			}
			else if (e.KeyChar != (char)Keys.Back)
			{
				if (sb[pos] == SeparatorChar)
					pos++;
			}
			//Perform overwrite
			if (e.KeyChar >= '0' && e.KeyChar <= '9')
			{
				if (pos >= sb.Length)
					pos--;
				if (this.SelectionLength > 0)
				{
					sb[pos] = e.KeyChar;
					for (int i = pos + 1; i < Math.Min(sb.Length, pos + this.SelectionLength); i++)
					{
						if (sb[i] != SeparatorChar)
							sb[i] = MaskChar;
					}
					pos++;
				}
				else   //Overwrite one character
				{
					sb[pos] = e.KeyChar;
					pos++;
				}
			}
			else if (e.KeyChar == (char)Keys.Back)
			{
				if (this.SelectionLength > 0)
				{
					for (int i = pos; i < pos + this.SelectionLength; i++)
					{
						if (sb[i] != SeparatorChar)
							sb[i] = MaskChar;
					}
				}
				else
				{
					if (pos == 0)
						return;
					pos--;
					if (sb[pos] != SeparatorChar)
						sb[pos] = MaskChar;
				}
			}

			base.Text = sb.ToString();
			this.SelectionStart = pos;

			base.OnKeyPress(e);
		}

		protected override void OnEnter(System.EventArgs e)
		{
			base.OnEnter (e);
			this.SelectionStart = 0;
			this.SelectionLength = 3;
		}

		protected override void OnLeave(System.EventArgs e)
		{
			base.OnLeave (e);
			// Reading Text drops the blanks and writing it lays the digits out again, which packs
			// each field to the left. For example, "1 2.3  .4  .5  " becomes "12 .3  .4  .5  ".
			this.Text = this.Text;
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged (e);
			if ((this.EnsureValidIpAddress) && (this.ValidateIpAddress() == false))
			{
				OnDataError(EventArgs.Empty);
			}
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			if (this.EnsureValidIpAddress)
			{
                // An invalid value is replaced with the last value that passed the pattern, unless
                // another handler has already cancelled validation.
                if (!e.Cancel && !this.ValidateIpAddress())
                {
                    this.Text = lastLegalValue;
                }
                else
                {
                    lastLegalValue = Text;
                }
			}
		}

        private string lastLegalValue = "0.0.0.0";
        protected virtual void OnDataError(EventArgs e)
        {
            if (DataError != null)
                DataError(this, e);
        }

		private bool ValidateIpAddress()
		{
			// Checks the compact text, so the address must be four dot-separated numbers from 0 to
			// 255.
			return Regex.IsMatch(this.Text, IP_PATTERN);
		}

		public override string Text
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				string s = base.Text;
				foreach (char c in s)
				{
					if (c != MaskChar)
						sb.Append(c);
				}
				return sb.ToString();
			}
			set
			{
				//Create a Maskstring that does not get passed to the control;
				StringBuilder maskedValue = new StringBuilder(MaskString);
				int pos = 0;
				if (!String.IsNullOrEmpty(value))
				{
					foreach (char c in value)
					{
						if (c == SeparatorChar)
						{
							//Goto next separator
							while (maskedValue[pos] != SeparatorChar)
								pos++;
							pos++;
						}
						else
						{
							maskedValue[pos] = c;
							pos++;
						}
					}
				}
				base.Text = maskedValue.ToString();
				// Any value that passes the pattern is remembered here, even when
				// EnsureValidIpAddress is off.
				if (this.ValidateIpAddress() == true)
					lastLegalValue = Text;
			}
		}

		[Description("Turns on and off validation of IP address")]
		[DefaultValue(false)]
		public bool EnsureValidIpAddress { get; set; }
	}
}
