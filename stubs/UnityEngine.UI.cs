// Stand-in for Unity's UI (UnityEngine.UI): the texts, images and buttons that Go Kitty's scripts use; the host taps a button through onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			List<Action> _listeners = new List<Action>();

			public void AddListener(Action _call)
			{
				_listeners.Add(_call);
			}

			public void Invoke()
			{
				// Adding listeners mid-Invoke throws here; Unity's UnityEvent allows it.
				foreach (Action _call in _listeners)
				{
					_call();
				}
			}
		}
	}
}
