// Stand-in for the ExecutionOrder plug-in (not its code): the attribute that sets a script's execution order in the editor; the host does not read it.
using System;

namespace ExecutionOrder
{
	// The namespace exists because LifeCycleAttacher imports it; the attribute sits in the global namespace so that scripts without the import find it too.
	internal static class Namespace
	{
	}
}

[AttributeUsage(AttributeTargets.Class)]
public class ExecutionOrderAttribute : Attribute
{
	public ExecutionOrderAttribute(int i_Order)
	{
	}
}
