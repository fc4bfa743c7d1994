/*
 * Produces page-size choices for PageSizer from a total row count.
 */
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Collections;
using System.Web.UI;

namespace ZendeRio.Web.UI
{
    internal static class Utils
    {
		public static IEnumerable PageSizes(int minPageSize, int rowsCount)
		{
			if (minPageSize < rowsCount)
			{
				// Doubles while below the count, so 10 and 100 give 10, 20, 40, 80. A count not
				// above the minimum yields only itself.
				for (int pageSize = minPageSize; pageSize < rowsCount; pageSize += pageSize)
					yield return pageSize;
			}
			else
				yield return rowsCount;
		}
    }
}
