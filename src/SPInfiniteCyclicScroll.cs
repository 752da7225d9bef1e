/*
 * Declares scroll axis options and the stages of a scroll gesture.
 */
using UnityEngine;

public enum eScrollType
{
ScorllNone
,ScorllVertical
,ScorllHorizontal
,ScorllAll
}

public enum eScrollState
{
			Scorll_Selected
			,Scorll_Moved	
			,Scorll_Thrown	
			,Scorll_HitBound
			,Scorll_Settled	
}
