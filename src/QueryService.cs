/*
 * Exposes three lookups that pass their string arguments straight to fo or fq and return the
 * result unchanged, with no caching or checks.
 */
using System.Collections.Generic;
using __nabfbd10daf8965c8860b3582;

namespace Tuples
{
	public partial class QueryService
	{
		public __n9b892f3c3fd7ccff6fcfed48 QueryOne(string nombreTabla, string tipoDB)
		{
			return fo(nombreTabla, tipoDB);
		}

		public List<__n9b892f3c3fd7ccff6fcfed48> QueryAll(string tipoDB)
		{
			return fo(tipoDB);
		}

		public List<__n4b3270da8a6c052e793d1fb3> QueryRows(string tipoDB)
		{
			return fq(tipoDB);
		}
	}
}
