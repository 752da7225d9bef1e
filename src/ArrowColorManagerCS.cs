/*
 * Returns the inspector-set arrow color stored at a given ball index.
 */
using UnityEngine;

public class ArrowColorManagerCS : MonoBehaviour {
	public Color[] _arrowColor;

	void Start(){

	}

	/// <summary>
	/// An index outside the array throws IndexOutOfRangeException; no fallback color.
	/// </summary>
	public Color GetArrowColorOnBallIndex(int ballIndex){
		return _arrowColor[ballIndex];
	}
}
