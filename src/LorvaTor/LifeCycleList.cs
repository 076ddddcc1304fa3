using System;
using System.Collections.Generic;

namespace LorvaTor
{
	/// <summary>
	/// One LifeCycleManager list: its members in execution order (lower first, equal orders in the
	/// order they joined).
	/// </summary>
	public class LifeCycleList<T> where T : class
	{
		private class Entry
		{
			public T	Item;
			public int	Order;
			public bool	IsRemoved;
		}

		private readonly List<Entry> m_Entries = new List<Entry>();

		/// <summary>
		/// i_Forwarder is the manager type that forwards this kind of event into LifeCycleManager; an
		/// instance of it is left out, so it never gets its own event back.
		/// </summary>
		public void AddIfNotNull(T i_Item, Type i_Forwarder, int i_Order)
		{
			if (i_Item == null || (i_Forwarder != null && i_Forwarder.IsInstanceOfType(i_Item)))
			{
				return;
			}

			int index = m_Entries.FindIndex(entry => entry.Order > i_Order);
			m_Entries.Insert(index < 0 ? m_Entries.Count : index, new Entry { Item = i_Item, Order = i_Order });
		}

		public void RemoveIfNotNull(T i_Item)
		{
			int index = m_Entries.FindIndex(entry => entry.Item == i_Item);
			if (index >= 0)
			{
				m_Entries[index].IsRemoved = true;
				m_Entries.RemoveAt(index);
			}
		}

		/// <summary>
		/// Sends to the members present when the event starts; one that leaves during it is skipped,
		/// one that joins during it waits for the next event.
		/// </summary>
		public void Send(Action<T> i_Event)
		{
			foreach (Entry entry in m_Entries.ToArray())
			{
				if (!entry.IsRemoved)
				{
					i_Event(entry.Item);
				}
			}
		}
	}
}
