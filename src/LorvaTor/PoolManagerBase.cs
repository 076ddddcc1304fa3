/*
 * Declares no members beyond those LifeCycleAttacher gives it.
 */
namespace LorvaTor
{
	public class PoolManagerBase : LifeCycleAttacher
	{
	}
}
