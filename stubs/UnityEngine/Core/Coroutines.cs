// Stand-in for Unity's yield instructions (not Unity's code): what a coroutine may wait for; the loop resumes it.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal double m_ResumeAt;
		internal int m_Frame;
		internal bool m_Done;
		internal Coroutine m_Waiter;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitUntil : YieldInstruction
	{
		internal Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal System.Threading.Tasks.Task m_Task;
	}
}
