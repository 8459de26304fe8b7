// Plain stand-in for Unity's UI: the values src/ sets, for the host to show.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour { }

	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1;
		float current;
		public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
	}
}
