// Stand-in for Unity's UI (UnityEngine.UI): the parts of its widgets that the scripts set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
	}
}
