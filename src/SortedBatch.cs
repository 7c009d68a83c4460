/*
 * Its constructor calls the inherited Initialize, which has an empty body.
 */
namespace Tuples
{
	public class SortedBatch : CommandBase
	{
		public SortedBatch()
		{
			Initialize();
		}
	}
}
