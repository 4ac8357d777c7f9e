// Stand-in for the SmoothMoves bone-animation plug-in: a component with nothing to draw.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
	}
}
