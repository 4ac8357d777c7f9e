/*
 * A table of eight outline colours for heroes, in which the first two entries are both white.
 */
using UnityEngine;

public class OutlineColors
{
	public static Color[] hero = new Color[]
	{
		Color.white,
		Color.white,
		Color.green,
		new Color(0.2f, 0.5f, 1f, 1f),
		new Color(0.7f, 0.3f, 0.9f, 1f),
		new Color(1f, 0.6f, 0.1f, 1f),
		Color.red,
		new Color(1f, 0.85f, 0.2f, 1f),
	};
}
