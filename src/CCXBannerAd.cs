/*
 * Declares enums for ad display interval, fade, GUI alignment, build type, background full-screen
 * ad switching and external request kinds. The file holds no logic; each enum is plain data.
 */
using UnityEngine;

public enum eADS_DISPLAY_INTERVAL_TYPE
{
	 TimeDelay
	,Counter	
};

public enum eFadeConditions
{
	 NoFade 				
	,FadeInOnly				
	,FadeOutOnly			
	,FadeInAndOut
};

public enum eGUIAlignment
{
	 Align_None			
	,Align_Center		
	,Align_Up			
	,Align_Down
	,Align_Left
	,Align_Right
};


public enum eEXTERNAL_Build_Type
{
	Free,
	Premium,
	Custom
};

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate
}


/// <summary>
/// Members are numbered from zero in declaration order, so inserting or reordering a request kind
/// shifts the integer value of every later one.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
 Initialize
,GetInAppData               	 
,InAppConsumable                
,InAppNonConsumable             	
,Show_Banner_Top_Ads             	
,Show_Banner_Bottom_Ads		
,Show_FullScreen_Ads            
,Hide_FullScreen_Ads          	 
,Hide_Banner_Ads 		
, Show_Video_Ads 
,Send_Score                     
,Send_Achievement               
,Send_Flurry                    
,Show_Score 
, Show_Achievement 	
, RateApplication 
, ShowPopup 
, LikeOnFacebook 
, ShareOnTwitter 
, MoreGames 
, ApplicationQuit 
, ShareScreen 
, StartLoadingScreen 
, StopLoadingScreen 
, GoogleAnalyticsScreen 
, GoogleAnalyticsEvent 
,ShareScore
,sendLiveTileNotify    

};
