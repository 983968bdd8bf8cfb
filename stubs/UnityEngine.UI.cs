// Stand-in for Unity's UI package (namespace UnityEngine.UI): plain components that hold their values.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;

		/// <summary>The Image on the same object.</summary>
		public Image image { get { return GetComponent<Image> (); } }
	}

	public class Text : Component
	{
		public string text = "";
	}

	public class ScrollRect : Component { }
}
