using System.Windows.Forms;
using ZENLELIO.MTB.Api;

namespace MTBTest
{
	/// <summary>
	/// Summary description for MTBTool.
	/// </summary>
	public class MTBTool
	{
    public MTBTool()
    {
    }

		/// <summary>
		/// Both ends are inclusive: mid 10 and tol 2 accept 8 through 12. mid±tol must fit in an
		/// int.
		/// </summary>
		public static bool IsInRange(int val, int mid, int tol)
		{
			if (mid-tol <= val && val <= mid+tol)
				return true;
			else 
				return false;
		}
		/// <summary>
		/// Always the exact opposite of IsInRange for the same arguments.
		/// </summary>
		public static bool IsOutRange(int val, int mid, int tol)
		{
			if (mid-tol <= val && val <= mid+tol)
				return false;
			else 
				return true;
		}
    /// <summary>
    /// Limit a value to a range.
    /// </summary>
    /// <param name="val">Value to be checked.</param>
    /// <param name="lowerLimit">Lower allowed value for val.</param>
    /// <param name="upperLimit">Upper allowed value for val.</param>
    /// <returns>Limited value val</returns>
    /// <remarks>
    /// The purpose is to ensure to forward always valid values to the Motorization framework.
    /// </remarks>
    public static int LimitToRange(int val, int lowerLimit, int upperLimit)
    {
      // With limits 0 and 100, -5 becomes 0, 150 becomes 100 and 42 stays 42.
      if (val < lowerLimit)
        return lowerLimit;
      else if (val >= upperLimit)
        return upperLimit;
      else
        return val;
    }
	}
}
