/*
 * Stands in for the Unity UI components that the scripts use: Text, Image and Button.
 */
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}
