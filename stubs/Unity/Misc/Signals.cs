// Stand-in for the Misc.Core.Signals signal/slot library.
using System.Collections.Generic;

namespace Misc.Core.Signals
{
	public delegate void Slot(params object[] args);

	public delegate void Slot<T>(T arg);

	public class Signal
	{
		List<Slot> _Slots = new List<Slot>();

		public void Connect(Slot slot)
		{
			if (!_Slots.Contains(slot)) _Slots.Add(slot);
		}

		public void Disconnect(Slot slot)
		{
			_Slots.Remove(slot);
		}

		public void Dispatch(params object[] args)
		{
			foreach (Slot slot in _Slots.ToArray())
			{
				if (_Slots.Contains(slot)) slot(args);
			}
		}
	}

	public class Signal<T>
	{
		List<Slot<T>> _Slots = new List<Slot<T>>();

		public void Connect(Slot<T> slot)
		{
			if (!_Slots.Contains(slot)) _Slots.Add(slot);
		}

		public void Disconnect(Slot<T> slot)
		{
			_Slots.Remove(slot);
		}

		public void Dispatch(T arg)
		{
			foreach (Slot<T> slot in _Slots.ToArray())
			{
				if (_Slots.Contains(slot)) slot(arg);
			}
		}
	}
}
