/*
 * Holds a scene-wide reference to one TextMesh, which starts empty, and lets other scripts replace
 * its text.
 */
using UnityEngine;

public class OnScreenText : MonoBehaviour
{
	public static OnScreenText Instance;

	public TextMesh textMesh;

	void Awake()
	{
		Instance = this;

		textMesh.text = string.Empty;
	}

	public void SetText(string text)
	{
		textMesh.text = text;
	}
}
