using System;
using System.Windows.Forms;
using System.Collections;

namespace Taltezo.HmiLib.Views
{
	/// <summary>
	/// Compares DataGridViewRows on the value of one column.
	/// </summary>
	public class GridViewRowComparer: IComparer
	{
		private int col;
		private bool numeric;
		private int sortorder=1;
		/// <summary>
		/// DefaultComparer where column 0 is double-value (string value) column 
		/// </summary>
		public GridViewRowComparer()
		{
			col=0;
			numeric=true;
		}
		/// <summary>
		/// Constructor; using column index as reference to governing column.
		/// </summary>
		/// <param name="column">Index of the sort column.</param>
		public GridViewRowComparer(int column)
		{
			col=column;
			numeric=true;
		}


		/// <summary>
		/// Compare two DataGridViewRows based on value in reference column
		/// Supports sorting of double value columns as numeric, and then strings
		/// as _no_ and _yes_ are treated as double values
		/// </summary>
		public int Compare(object x,object y) 
		{
			// Any exception, such as a null cell value or a bad column index, makes the two rows
			// compare as equal.
			try 
			{
				if(x==null || y==null)
					return 0;
			
				DataGridViewRow o1 = (DataGridViewRow) x;
				DataGridViewRow o2 = (DataGridViewRow) y;
				string s1=o1.Cells[Column].Value.ToString();
				string s2=o2.Cells[Column].Value.ToString();

				if (numeric) 
				{
					try 
					{
						double v1, v2;
						bool p1=double.TryParse(FixString(s1), out v1);
						bool p2=double.TryParse(FixString(s2), out v2);
						if (p1 && p2)
						{
							// Equal values fall back to row index so the sort stays stable; two equal
							// rows never compare as 0.
							if (v1==v2)
								return (o1.Index < o2.Index ) ? -1: 1;

							// sortorder is 1 for ascending and -1 for descending, so it flips the sign
							// of the result.
							return sortorder*( (v1<v2) ? -1 :1);
						}
						// Numbers sort before text, so mixed columns order consistently.
						if (p1 || p2)
							return sortorder*( p1 ? -1 : 1);
						int r = string.Compare(s1,s2);
						return ( r==0 ) ? ((o1.Index < o2.Index ) ? -1: 1) : sortorder*r;
					}
					catch (Exception) 
					{
						// parsing failed, do text sort
						numeric=false;
						int r = string.Compare(s1,s2);
						return ( r==0 ) ? ((o1.Index < o2.Index ) ? -1: 1) : sortorder*r;
					}
				} 
				else 
				{
					int r = string.Compare(s1,s2);
					return ( r==0 ) ? ((o1.Index < o2.Index ) ? -1: 1) : sortorder*r;
				}
			}
			catch (Exception) 
			{
				// eg. if displaycolumns were empty
				return 0;
			}
		}
		/// <summary>
		/// Replaces "", "-", "--" strings with int.MaxValue
		/// Replaces "no" with 1
		/// Replaces "yes" with 0
		/// </summary>
		private string FixString(string str) 
		{
			// Empty and dash placeholders become int.MaxValue so they sort after every real number
			// when ascending.
			if (str.Equals("")) 
			{
				return int.MaxValue.ToString();
			}
			if (str.Equals("-")) 
			{
				return int.MaxValue.ToString();
			}
			if (str.Equals("--")) 
			{
				return int.MaxValue.ToString();
			}
			// "yes" maps to 0 and "no" to 1, so yes sorts before no; the match ignores case.
			if (string.Compare(str,"no",true)==0) 
			{
				return "1";
			}
			if (string.Compare(str,"yes",true)==0) 
			{
				return "0";
			}
			return str;
		}
		/// <summary>
		/// Set/get sortcolumn
		/// </summary>
		public int Column 
		{
			get 
			{
				return col;
			}
			set 
			{
				col=value;
				// A new sort column starts again with numeric parsing.
				numeric=true;
			}
		}
		/// <summary>
		/// Invert comparison, from asc to dsc
		/// </summary>
		public void InvertOrder() 
		{
			sortorder = -sortorder;
		}
		public SortOrder SortOrder 
		{
			get 
			{
				// Zero or a negative value reads as descending.
				if (sortorder <= 0)
					return SortOrder.Descending;
				else
					return SortOrder.Ascending;				
			}
			set
			{
				sortorder = (value==SortOrder.Ascending) ? 1 : -1 ;
			}
		}
	}
}
