// Stand-in for the DOTween animation plug-in (namespace DG.Tweening): a move ends at once at its
// end position.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static void DOMove (this Transform target, Vector3 endValue, float duration) { target.position = endValue; }
	}
}
