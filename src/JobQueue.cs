/*
 * Declares an empty class with no fields, properties or methods.
 */
namespace Tuples
{
	public class JobQueue
	{
	}
}
