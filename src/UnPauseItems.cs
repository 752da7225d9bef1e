/*
 * Drives one GUI panel made of SinglePlayerGUIItems. Each frame OnGUI slides every item toward its
 * destRect, optionally rotates it, scales it from a 768-wide reference space and draws it. It also
 * detects releases on resting buttons and forwards the item name to the SinglePlayerUIHandler
 * found in Start. HandleChild draws children recursively, relative to the parent's rect. A press
 * or Escape sends items to their remove rects and records eventTime, and the object is destroyed
 * once removeTime seconds have passed. Start also picks character textures from preferences
 * according to the panel's clone name.
 */
using System;
using UnityEngine;

[Serializable]
public class UnPauseItems : MonoBehaviour
{
	/// <summary>
	/// Decides what Escape does; it is set to NONE after the first handled Escape, so later presses
	/// do nothing.
	/// </summary>
	public eScreenType _ScreenType;
	public SinglePlayerGUIItems[] item;
	public SinglePlayerUIHandler eventHandler;
	float widthfactor;
	float heightfactor;
	bool panelMoving;
	public bool toRemove;
	/// <summary>
	/// rotationAngle grows for rotating non-Loop items and is applied to rotating children in
	/// HandleChild; rotationAngleLoop drives only items named Loop.
	/// </summary>
	float rotationAngle=5;
	/// <summary>
	/// GUI.matrix captured in Start and restored after each top-level item.
	/// </summary>
	Matrix4x4 matrixBackup;
	public int removeTime=1;
	int network;
	float rotationAngle2=5;
	int guiCallTime=0;
	public int eventTime;
	int mytouchCount;
	int loadTime;
	float rotationAngleLoop=5;

	bool isIOS;
	
	private void ShowFullAds()
	{
		Bonjour.mShowChatBoost();
		
	}

	
	
	public virtual void Start ()
	{
		loadTime=(int)Time.time;
						// Buttons react only when exactly one touch is down, and isIOS makes
						// isInsideButton read the touch instead of the mouse.
						mytouchCount=1;
						isIOS=true;
						network=PlayerPrefs.GetInt("Network");
		// The handler lookup depends on the scene index: local scenes 2 and 5 use the one on
		// 1AGameControl, and scenes 3 and 7 use the one on MultiPlayerUIHandler. Elsewhere
		// eventHandler keeps its inspector value.
		if(PlayerPrefs.GetInt("Network")==0)
		{
			if(Application.loadedLevel==2 || Application.loadedLevel==5)
			{
				GameObject eventControl=GameObject.Find("1AGameControl");
				eventHandler=(SinglePlayerUIHandler)eventControl.GetComponent("SinglePlayerUIHandler");				
			}

		}
		if(Application.loadedLevel==3 || Application.loadedLevel==7)
		{
			GameObject eventControl=GameObject.Find("MultiPlayerUIHandler");
			eventHandler=(SinglePlayerUIHandler)eventControl.GetComponent("SinglePlayerUIHandler");
		}

		matrixBackup=GUI.matrix;
		// The panel is identified by its clone name; the index passed selects which item receives
		// the character texture.
		if(this.gameObject.name=="PausePanel(Clone)")
		{
			SetMyImage(4);
		}
		else if(this.gameObject.name=="PausePanelReceiver(Clone)")
		{
			SetMyImage(2);
		}
		else if(this.gameObject.name=="M_AIChance(Clone)" || this.gameObject.name=="aiChance(Clone)")
		{
			if(network==0)
			{
			SetP2Image(0,PlayerPrefs.GetInt("aiChar"));
			}
			else
			{
				SetP2Image(0,PlayerPrefs.GetInt("Player"));
			}
		}
		else if(this.gameObject.name=="M_UserChance(Clone)" || this.gameObject.name=="UserChance(Clone)")
		{
			if(network==0)
			{
			SetUserImage(0,PlayerPrefs.GetInt("myChar"));
			}
			else
			{
				SetUserImage(0,PlayerPrefs.GetInt("Player"));
			}
		}
		else if(this.gameObject.name=="YouWon(Clone)")
		{
			SetMyImage(3);
			// On screens wider than 1024 pixels, item 3's target y becomes 324 reference units.
			if(Screen.width>1024)
			{
				item[3].destRect.y=324;
			}
		}
		else if(this.gameObject.name=="YouLost(Clone)")
		{
			SetAIImage(3);
			if(Screen.width>1024)
			{
				item[3].destRect.y=324;
			}
			
		}
		
		
	}
	
	
	
	
	
	public virtual void OnGUI ()
	{
		// GUI.depth is set only in scene 0.
		if(Application.loadedLevel==0)
		GUI.depth=0;
		for(int i=0;i<item.Length;i++)
		{
			if(item[i].normalImage!=null)
			{
				// Speed is animationSpeed reference units per second; SinglePlayerGUIItems
				// defaults it to 10.
				item[i].rect.x=Mathf.MoveTowards(item[i].rect.x,item[i].destRect.x,item[i].animationSpeed*Time.deltaTime);
				item[i].rect.y=Mathf.MoveTowards(item[i].rect.y,item[i].destRect.y,item[i].animationSpeed*Time.deltaTime);
				// Circle items are squared to their larger side; e.g. 40x60 becomes 60x60.
				if(item[i].isCircle)
				{
					if(item[i].rect.width>item[i].rect.height)
						item[i].rect.height=item[i].rect.width;
					else
						item[i].rect.width=item[i].rect.height;
				}
				// isMoving is cleared only here, once position and size both equal destRect.
				if(item[i].rect==item[i].destRect)
				{
					item[i].isMoving=false;				
				}
				Rect buttonRect=ResulutionHelper(item[i].rect);
				if(item[i].animationType==1)//1 is rotate.
				{
					if(Input.touchCount>0)
					rotationAngle2=rotationAngle/2.0f;
					else
					rotationAngle2=rotationAngle;
					if(item[i].itemName!="Loop")
					rotationAngle+=5*Time.deltaTime;
					if(item[i].itemName=="Loop")
					{
						// RotateAroundPivot changes GUI.matrix until it is restored once this
						// item and its children are drawn.
						GUIUtility.RotateAroundPivot(item[i].rotationDirection*rotationAngleLoop,new Vector2(buttonRect.x+buttonRect.width/2,buttonRect.y+buttonRect.height/2));
						rotationAngleLoop+=150*Time.deltaTime;
					}

				}
				// Only type-0 leaf items that have stopped moving accept input, and none do once
				// the panel is being removed.
				if(item[i].type==0 && !item[i].isMoving && !toRemove)
				{
					if(item[i]._arrGUIChildItems.Length==0)
					{
						if(isInsideButton(buttonRect) &&  Input.touchCount==mytouchCount)
						{
							item[i].imageToDraw=item[i].onPressImage;
							// Acts on release while one touch is over the button. SwitchCamera is
							// forwarded at once and keeps the panel; any other item first requires
							// one second since Start.
							if(Input.GetMouseButtonUp(0))
							{
								if(item[i].itemName!="SwitchCamera")
								{
									if(Input.touchCount==mytouchCount)
									{
										if(Time.time-loadTime>=1)
										{
													// Retry and Home call ShowFullAds instead of
													// retargeting items. After that, every accepted
													// press forwards the name and starts removal.
													if(item[i].itemName!="Retry" && item[i].itemName!="Home")
													ChangeDestRect();
													else
													ShowFullAds();
													
													if(eventHandler)
													eventHandler.UIHandler(item[i].itemName);
											
											
												RemoveScreen();
											
										
										}
									}
								}
								else
								{
									if(eventHandler)
									eventHandler.UIHandler(item[i].itemName);
								}
								
							}
						}
						else
						{
							item[i].imageToDraw=item[i].normalImage;
						}
					}
				}
				if(item[i].type==2)
				{
					// A type-2 item is removed when its x equals minus its target width, which
					// MoveMaessage sets after the item has rested for half a second.
					if(item[i].rect.x==-item[i].destRect.width)
					{
						Destroy(this.gameObject);
					}
				}
		// Once RemoveScreen or a child press has set eventTime, the object is destroyed after
		// removeTime whole seconds (default 1).
		if(eventTime!=0)
				{
					if(Time.time-eventTime>=removeTime)
					{
						Destroy(this.gameObject);
					}
				}
			
				GUI.DrawTexture(buttonRect,item[i].imageToDraw);
				if(item[i]._arrGUIChildItems.Length>0)
				HandleChild(item[i]);
				// Restores the matrix after this item and its children so its rotation does not
				// affect the next item.
				GUI.matrix=matrixBackup;

			}
		}
	}
	
	public virtual void RemoveScreen ()
	{
		toRemove=true;
		eventTime=(int)Time.time;
	}

	public virtual void Update ()
	{
		// Starts a coroutine for each type-2 item every frame. Each one moves x at 400 units per
		// second or, once arrived, waits and retargets off-screen to the left.
		for(int i=0;i<item.Length;i++)
			if(item[i].normalImage!=null && item[i].type==2)
				StartCoroutine_Auto(MoveMaessage(item[i]));
		// Escape does nothing when _ScreenType is NONE; otherwise it starts removal and acts on
		// the screen type.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
						if(_ScreenType!=eScreenType.NONE)
						{
							RemoveScreen();
		switch(_ScreenType)
		{
		case eScreenType.NONE:
		break;
		
		case eScreenType.GAMEPLAY:
			ChangeDestRect();
			eventHandler.OnPause();
		break;
		case eScreenType.PAUSE:
			ChangeDestRect();
			eventHandler.OnResume();
		break;
		case eScreenType.CONFIRM:
			Application.LoadLevel(0);
		break;
		case eScreenType.GAMEOVER:
			Application.LoadLevel(0);
		break;
		
		}
			_ScreenType=eScreenType.NONE;
						}
				
		}
	
	}
	
	public virtual System.Collections.IEnumerator MoveMaessage (SinglePlayerGUIItems myItem)
	{
	
	// Only x is animated here; OnGUI moves y.
	if(myItem.rect.x!=myItem.destRect.x)
		{
			myItem.rect.x=Mathf.MoveTowards(myItem.rect.x,myItem.destRect.x,400*Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		else
		{
			yield return new WaitForSeconds(0.5f); 
			myItem.destRect.x=-myItem.destRect.width;
		}
		
	}
		public virtual Rect  ResulutionHelper (Rect rect)
	{
		// Width always scales against 768. Height scales against 512 when the screen width is a
		// multiple of 480, otherwise against 576; e.g. 960x640 gives 1.25 and 1.25, and 1024x768
		// gives 1.333 and 1.333.
		widthfactor=Screen.width/768.0f;
		if(Screen.width%480!=0)
		heightfactor=Screen.height/576.0f;
		else
		heightfactor=Screen.height/512.0f;
		
		Rect rectToBeDraw=new Rect(rect.x*widthfactor,rect.y*heightfactor,rect.width*widthfactor,rect.height*heightfactor);
		return rectToBeDraw;
	}
	
	public virtual bool isInsideButton (Rect  rect)
	{
		Vector2 pos=new Vector2();
		// With isIOS set, pos is the touch only when exactly one touch is down; otherwise it stays
		// at the origin.
		if(isIOS==true && Input.touchCount==1)
		{
			pos=new Vector2(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y);
		}
		else if(isIOS==false)
		{
			pos=new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		}
		
		Rect rectf;
		// Input positions start at the bottom-left and GUI rects at the top-left, so y is flipped:
		// y=100 with height 50 on a 768-high screen is tested at y=618.
		rectf=new Rect(rect.x,Screen.height-(rect.y+rect.height),rect.width,rect.height);
		if(rectf.Contains(pos))
		{
			return true;
		}
		return false;
	}
	
	public virtual void ChangeDestRect ()
	{
		// Only top-level items and their direct children are retargeted; deeper descendants keep
		// their destRect.
		for(int i=0;i<item.Length;i++)
		{
			item[i].destRect=item[i].removeRect;
			if(item[i]._arrGUIChildItems.Length>0)
			{
				for(int j=0;j<item[i]._arrGUIChildItems.Length;j++)
				{
					item[i]._arrGUIChildItems[j].destRect=item[i]._arrGUIChildItems[j].removeRect;
				}
			}
		}
		
	}
	
	public virtual void HandleChild (SinglePlayerGUIItems parentItem)
	{
		for(int i=0;i<parentItem._arrGUIChildItems.Length;i++)
		{
			// Each frame a child's rect is rebuilt from the parent's current rect plus the child's
			// destRect offset, so children follow the parent's slide.
			parentItem._arrGUIChildItems[i].rect=GetRelativeRect(parentItem.rect,parentItem._arrGUIChildItems[i].destRect);
			if(parentItem._arrGUIChildItems[i].isCircle)
				{
					if(parentItem._arrGUIChildItems[i].rect.width>parentItem._arrGUIChildItems[i].rect.height)
						parentItem._arrGUIChildItems[i].rect.height=parentItem._arrGUIChildItems[i].rect.width;
					else
						parentItem._arrGUIChildItems[i].rect.width=parentItem._arrGUIChildItems[i].rect.height; 
				}
			if(parentItem._arrGUIChildItems[i].rect==parentItem._arrGUIChildItems[i].destRect)
			{
				parentItem._arrGUIChildItems[i].isMoving=false;				
			}
			Rect buttonRect=ResulutionHelper(parentItem._arrGUIChildItems[i].rect);
			if(parentItem._arrGUIChildItems[i].animationType==1)//1 is rotate.
			{
				GUIUtility.RotateAroundPivot(parentItem._arrGUIChildItems[i].rotationDirection*rotationAngle,new Vector2(buttonRect.x+buttonRect.width/2,buttonRect.y+buttonRect.height/2));
				// Rotation runs at half speed while the mouse is held and moving on both axes.
				if(Input.GetMouseButton(0) && Input.GetAxis("Mouse X")!=0 && Input.GetAxis("Mouse Y")!=0)
					rotationAngle+=parentItem._arrGUIChildItems[i].animationSpeed*Time.deltaTime/2;
				else
				rotationAngle+=parentItem._arrGUIChildItems[i].animationSpeed*Time.deltaTime;
			
			}
			
			
			if(parentItem._arrGUIChildItems[i].type==0 && !parentItem._arrGUIChildItems[i].isMoving && !toRemove)
			{
				if(isInsideButton(buttonRect))
				{
					parentItem._arrGUIChildItems[i].imageToDraw=parentItem._arrGUIChildItems[i].onPressImage;
					// When the pressed child has no children of its own, the parent also shows its
					// pressed image.
					if(parentItem._arrGUIChildItems[i]._arrGUIChildItems.Length==0)
					parentItem.imageToDraw=parentItem.onPressImage;
					// Child presses act on release with no touch-count or load-time check and
					// start removal directly.
					if(Input.GetMouseButtonUp(0))
					{
						if(parentItem._arrGUIChildItems[i].itemName!="Retry" && parentItem._arrGUIChildItems[i].itemName!="Home")
						ChangeDestRect();
						eventHandler.UIHandler(parentItem._arrGUIChildItems[i].itemName);
						
						eventTime=(int)Time.time;
						toRemove=true;
					}
				}
				else
				{
					parentItem._arrGUIChildItems[i].imageToDraw=parentItem._arrGUIChildItems[i].normalImage;
					if(parentItem._arrGUIChildItems[i]._arrGUIChildItems.Length==0)
					parentItem.imageToDraw=parentItem.normalImage;
				}
			}
			GUI.DrawTexture(buttonRect,parentItem._arrGUIChildItems[i].imageToDraw);
			if(parentItem._arrGUIChildItems[i]._arrGUIChildItems.Length>0)
			HandleChild(parentItem._arrGUIChildItems[i]);
		}
		
		
	}
	
	public virtual Rect  GetRelativeRect (Rect  rect, Rect childRect)
	{
		Rect _rect=new Rect();
		_rect.x=rect.x+childRect.x;
		// The x offset is added and the absolute y offset subtracted, so destRect (10,-20) on a
		// parent at (100,200) lands at (110,180); the child keeps its own size.
		_rect.y=rect.y-Mathf.Abs(childRect.y);
		_rect.width=childRect.width;
		_rect.height=childRect.height;
		return _rect;
	}
	
	public virtual void SetMyImage (int myIndex)
	{
		if(network==0)
		{
			// The preference index selects from charImage (myChar locally, Player when networked);
			// all three images get the same texture, so pressing shows no change.
			item[myIndex].normalImage=item[myIndex].charImage[PlayerPrefs.GetInt("myChar")];
			item[myIndex].onPressImage=item[myIndex].charImage[PlayerPrefs.GetInt("myChar")];
			item[myIndex].imageToDraw=item[myIndex].charImage[PlayerPrefs.GetInt("myChar")];
		}
		else
		{
			item[myIndex].normalImage=item[myIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[myIndex].onPressImage=item[myIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[myIndex].imageToDraw=item[myIndex].charImage[PlayerPrefs.GetInt("Player")];
		}
	}

	public virtual void SetAIImage (int  aiIndex)
	{
		if(network==0)
		{
			item[aiIndex].normalImage=item[aiIndex].charImage[PlayerPrefs.GetInt("aiChar")];
			item[aiIndex].onPressImage=item[aiIndex].charImage[PlayerPrefs.GetInt("aiChar")];
			item[aiIndex].imageToDraw=item[aiIndex].charImage[PlayerPrefs.GetInt("aiChar")];
		}
		else
		{
			item[aiIndex].normalImage=item[aiIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[aiIndex].onPressImage=item[aiIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[aiIndex].imageToDraw=item[aiIndex].charImage[PlayerPrefs.GetInt("Player")];
		}
	}

	public virtual void SetUserImage (int  m_aiIndex, int  player)
	{
		int playerIndex=player;
		// Only the item's first child receives the texture, indexed directly by player.
		item[m_aiIndex]._arrGUIChildItems[0].normalImage=item[m_aiIndex]._arrGUIChildItems[0].charImage[playerIndex];
		item[m_aiIndex]._arrGUIChildItems[0].onPressImage=item[m_aiIndex]._arrGUIChildItems[0].charImage[playerIndex];
		item[m_aiIndex]._arrGUIChildItems[0].imageToDraw=item[m_aiIndex]._arrGUIChildItems[0].charImage[playerIndex];
	}

	public virtual void SetP2Image (int  m_index, int  player)
	{
		// When networked, the other player's texture is used: Player 2 gets index 1 and any other
		// value index 2. Locally the given index is used directly.
		int playerIndex=0;
		if(network!=0)
		{
			if(player==2)
				playerIndex=1;
			else
				playerIndex=2;
		}
		else
		{
			playerIndex=player;
		}
		item[m_index]._arrGUIChildItems[0].normalImage=item[m_index]._arrGUIChildItems[0].charImage[playerIndex];
		item[m_index]._arrGUIChildItems[0].onPressImage=item[m_index]._arrGUIChildItems[0].charImage[playerIndex];
		item[m_index]._arrGUIChildItems[0].imageToDraw=item[m_index]._arrGUIChildItems[0].charImage[playerIndex];
	}

}
