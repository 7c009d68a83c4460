/*
 * Supplies a base class whose Initialize method has an empty body.
 */
namespace Tuples
{
	public class CommandBase
	{
		public void Initialize()
		{
		}
	}
}
