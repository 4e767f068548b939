// Stand-in for the Unity engine's UI: an image is its colour; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}
