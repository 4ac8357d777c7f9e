// Stand-in for 2D Toolkit's tk2dTextMesh: keeps its text and gives it to Renderer.bounds.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour, ITextSource
{
	[SerializeField] string _text = "";

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	string ITextSource.Text
	{
		get { return _text; }
	}
}
