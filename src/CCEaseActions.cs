/*
 * Declares an ease direction enum and an ease curve family enum.
 */
using UnityEngine;


public enum EaseType
{
	EaseIn,
	EaseOut,
	EaseInOut
};

public enum EaseActionType
{
	EaseNone,
	EaseNormal,
	EaseCubic,
	EaseExponential,
	EaseElastic
};
