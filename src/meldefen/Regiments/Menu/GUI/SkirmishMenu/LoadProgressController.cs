using UnityEngine;

namespace meldefen.Regiments.Menu.GUI.SkirmishMenu
{
	/// <summary>
	/// The loading screen: a title, a message and a bar filled by the loading steps done.
	/// </summary>
	public class LoadProgressController : MonoBehaviour
	{
		static LoadProgressController _active;

		public static LoadProgressController active => SystemLocator.Get(ref _active);

		/// <summary>
		/// How many steps a load has; DisplayProgress(stepCount) is a full bar.
		/// </summary>
		public int stepCount = 6;

		public bool isShown;
		public string title;
		public string message;
		[Range(0, 1)] public float fill;

		public void Show(string title, string message)
		{
			this.title = title;
			this.message = message;
			fill = 0f;
			isShown = true;
		}

		public void DisplayProgress(int step)
		{
			fill = Mathf.Clamp01((float)step / stepCount);
		}

		public void Hide()
		{
			isShown = false;
		}

		void OnGUI()
		{
			if (!isShown) return;

			float w = Screen.width, h = Screen.height;
			var bar = new Rect(w * 0.1f, h * 0.8f, w * 0.8f, 20f);
			UnityEngine.GUI.Label(new Rect(bar.x, h * 0.4f, bar.width, 40f), title);
			UnityEngine.GUI.Label(new Rect(bar.x, h * 0.4f + 40f, bar.width, 40f), message);
			UnityEngine.GUI.Box(new Rect(bar.x, bar.y, bar.width * fill, bar.height), Mathf.RoundToInt(fill * 100f) + "%");
		}
	}
}
