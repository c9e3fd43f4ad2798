// Stands in for Unity Standard Assets' CrossPlatformInput (CrossPlatformInputManager): named virtual axes
// that the touch pads register and feed and the player controller reads. SetAxis is the stand-in's own:
// the host feeds an axis with it.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

		/// <summary>
		/// A later axis of the same name takes the place of the earlier one.
		/// </summary>
		public static void RegisterVirtualAxis(VirtualAxis axis)
		{
			axes[axis.name] = axis;
		}

		/// <summary>
		/// The axis's value, 0 when no axis of that name is registered.
		/// </summary>
		public static float GetAxis(string name)
		{
			VirtualAxis axis;
			return axes.TryGetValue(name, out axis) ? axis.value : 0f;
		}

		/// <summary>
		/// Sets the named axis, registering it first when no pad has.
		/// </summary>
		public static void SetAxis(string name, float value)
		{
			if (!axes.ContainsKey(name))
				RegisterVirtualAxis(new VirtualAxis(name));
			axes[name].Update(value);
		}

		public class VirtualAxis
		{
			internal string name;
			internal float value;

			public VirtualAxis(string name)
			{
				this.name = name;
			}

			public void Update(float value)
			{
				this.value = value;
			}

			/// <summary>
			/// Unregisters this axis (not a later one that took its name).
			/// </summary>
			public void Remove()
			{
				VirtualAxis registered;
				if (axes.TryGetValue(name, out registered) && registered == this)
					axes.Remove(name);
			}
		}
	}
}
