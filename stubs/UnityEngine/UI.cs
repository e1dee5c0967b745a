// A plain stand-in for the Unity engine's UI, not Unity itself: the state of sliders, toggles
// and buttons, with a button's click handed to the handler that the scene wires to it.
using System;

namespace UnityEngine.UI
{
	public class Slider : Component
	{
		float current;
		float max = 1f;

		/// <summary>Kept between 0 and maxValue.</summary>
		public float value { get { return current; } set { current = Math.Clamp(value, 0f, max); } }

		public float maxValue { get { return max; } set { max = value; this.value = current; } }
	}

	public class Toggle : Component
	{
		public bool isOn;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Action onClick;

		/// <summary>A button that is not interactable takes no click.</summary>
		public void Click()
		{
			if (interactable && onClick != null)
				onClick();
		}
	}
}
