/*
 * A charger listener that never reports charging. Registration and every notify or finish call do
 * nothing, and the two event handlers are stored but never invoked.
 */
using System;

namespace Shared
{
	public class DummyChargerListener : IChargerListener
	{
		public EventHandler OnReleased { get; set; }
		public EventHandler OnEntered { get; set; }
		public bool IsCharging () {
			return false;
		}
		public void Register () {}
		public void ReleasedFinished () {}
		public void EnterFinished () {}
		public void invokeOnReleased () {}
		public void invokeOnEntered () {}
	}
}
