// Stands in for Unity's engine (UnityEngine): the uGUI components (UnityEngine.UI) and UnityEvent
// (UnityEngine.Events), as plain state. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		string m_Text = "";
		public int fontSize = 14;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
		/// <summary>
		/// Reads the Image on this same object, whereas Unity's Button gives its target graphic as
		/// an Image, which may sit on another object.
		/// </summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class InputField : MonoBehaviour
	{
		public Text textComponent;
		string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; if (textComponent != null) textComponent.text = m_Text; }
		}
	}
}
