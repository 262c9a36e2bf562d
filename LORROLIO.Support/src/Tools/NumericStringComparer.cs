/*
 * An IComparer for sorting that orders two strings which both begin with digits by the numeric
 * value of their leading digit runs. All other strings fall back to ordinary culture-sensitive
 * comparison. DBNull is treated as an empty string, and any other non-string argument throws
 * ArgumentException.
 */
using System;
using System.Collections;
using System.Text;

namespace LORROLIO.Support.Tools
{
	/// <summary>
	/// Implements the System.IComparer interface to sort strings starting with numeric
	/// characters in a more natural way, than the strcmp compares does.
	/// </summary>
	public class NumericStringComparer : System.Collections.IComparer
	{
		public NumericStringComparer()
		{
		}

		// Implements the compare method for sorting operations
		int IComparer.Compare(object x, object y) 
		{
			// Allow DBNull.Value
			if (x==DBNull.Value) x="";
			if (y==DBNull.Value) y="";

			// Example: "9A" and "10B" give leading values 9 and 10, so "9A" sorts first, where a
			// plain comparison would put "10B" first; "007" and "7" tie at 7 and fall back to
			// CompareTo.
			if(x is string && y is string) 
			{
				// If both strings start with numeric characters, then 
				if (((string)x).Length>0 && ((string)y).Length>0 &&
					"0123456789".IndexOf(((string)x)[0])>=0 &&
					"0123456789".IndexOf(((string)y)[0])>=0)
				{
					int i=0;
					StringBuilder intx=new StringBuilder();
					while (i<((string)x).Length &&
						"0123456789".IndexOf(((string)x)[i])>=0)
					{
						intx.Append(((string)x)[i]);
						i++;
					}

					i=0;
					StringBuilder inty=new StringBuilder();
					while (i<((string)y).Length &&
						"0123456789".IndexOf(((string)y)[i])>=0)
					{
						inty.Append(((string)y)[i]);
						i++;
					}
					
					// long.Parse throws OverflowException when a leading digit run is too large
					// for a long.
					long intxv=long.Parse(intx.ToString());
					long intyv=long.Parse(inty.ToString());

					if (intxv>intyv) return 1;
					if (intxv<intyv) return -1;

					return ((string)x).CompareTo((string)y);
				} 
				else
					return ((string)x).CompareTo((string)y);
			}
			throw new ArgumentException("Can only compare string values");
		}
	}
}
