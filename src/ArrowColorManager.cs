/*
 * Looks up an arrow colour by ball index in _arrowColor.
 */
using UnityEngine;

public class ArrowColorManager : MonoBehaviour {


    public Color[] _arrowColor;

	// Use this for initialization
	void Start () {
	
	}

    public Color GetArrowColorOnBallIndex(int ballIndex){
        return _arrowColor[ballIndex];
    }
}
