/*
 * Builds a fixed two-item list from StringTable strings, with a fresh list and fresh items on
 * every call.
 */
using System.Collections.Generic;
using Resources;
using __nabfbd10daf8965c8860b3582;

namespace Tuples
{
	public class RowFactory
	{
		public List<__ne8c9079cc73d3d86dad1b2d2> BuildRows()
		{
			List<__ne8c9079cc73d3d86dad1b2d2> list = new List<__ne8c9079cc73d3d86dad1b2d2>();
			__ne8c9079cc73d3d86dad1b2d2 obj = new __ne8c9079cc73d3d86dad1b2d2();
			// The first item gets 0 and StringTable.GetString54(), the second gets 1 and
			// GetString55(), so list order matches the numbers 0 and 1.
			obj.__nabfbd10daf8965c8860b3582(0);
			obj.__nabfbd10daf8965c8860b3582(StringTable.GetString54());
			list.Add(obj);
			__ne8c9079cc73d3d86dad1b2d2 obj2 = new __ne8c9079cc73d3d86dad1b2d2();
			obj2.__nabfbd10daf8965c8860b3582(1);
			obj2.__nabfbd10daf8965c8860b3582(StringTable.GetString55());
			list.Add(obj2);
			return list;
		}
	}
}
