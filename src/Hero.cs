/*
 * Records the requested animation name; PlayByIndex 2 stores action2.
 */
using UnityEngine;

public class Hero : MonoBehaviour
{
	public string CurrentAnim;

	public void PlayByIndex(int index)
	{
		CurrentAnim = "action" + index;
	}

	public void PlayByName(string name)
	{
		CurrentAnim = name;
	}
}
