/*
 * Fills the player profile panel from saved GameData when Show is called: level, flight count and
 * time, success number, owned plane counts, a level progress bar, a title, and a badge with up to
 * three stars. Show also stores and saves the title and icon whenever the level table returns a
 * new one. Update passes a close or Escape press to PlaneShowGameManager.SetState. Hide clears the
 * controller flag, hides the feature view and destroys the panel.
 */
using UnityEngine;

public class UIPersonalInfo : MonoBehaviour {

	public GUITexture icon;
	public GUITexture levelProcess;
	public GUIText title;
	public GUIText flightNumber;
	public GUIText flightTime;
	public GUIText successNum;
	public GUIText ownPassengerPlaneNum;
	public GUIText ownBattlePlaneNum;
	public GUIText level;

	//等级进度条宽度
	public float fullWidth;
	
	public Button close;
	
	public UIPlanShowController uictrl;
	
	//添加奖章不同颜色
	public Color badge_silver;
	public Color badge_gold;
	public Color badeg_coper;
	
	//添加星星颜色
	public Color star_silver;
	public Color star_red;
	public Color star_gold;
	
	//存储图片
	Texture primary_badge;
	Texture high_badeg;
	
	//添加星星组件
	public GUITexture[] star;
		
	public static UIPersonalInfo instance;
	
	
	/// <summary>
	/// PlaneShowGameManager.instance must already be set, because it supplies both the close button
	/// camera and the UI controller.
	/// </summary>
	void Awake(){
		instance = this;
		close.BtCamera = PlaneShowGameManager.instance.mainCamera;
		uictrl = PlaneShowGameManager.instance.uicontroller;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void Update(){
		if( close.isClick || Input.GetKeyDown( KeyCode.Escape ) ){
			// While the tutorial runs, the click flag is left set, so a pending close goes through
			// on the first frame after the tutorial ends.
			if (!MonoInstance<TurtorialManager>.instance.isInTurtorial)
			{
				close.isClick = false;
				PlaneShowGameManager.instance.SetState( GameState.state );
			}
		}
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively( true );
		transform.position = Vector3.zero;
		
		//level数值
		level.text = GameData.player_level.ToString();
		flightNumber.text = GameData.readFlyNumber().ToString() + " times";
		
		//飞行时间
		float n = GameData.readFlyTime();
		// Splits the stored seconds into hours, minutes and seconds; for example, 3725 becomes 1h
		// 2min 5sec.
		int h = (int)n / 3600;
		int m = (int)n / 60 % 60;
		int s = (int)n % 60;
		
		flightTime.text = h.ToString() + "h " + m.ToString() + "min " + s.ToString() + "sec";
		//任务成功率
		successNum.text = GameData.readSucessNumber().ToString();
		
		//Display Number of Planes
		ownPassengerPlaneNum.text = GameData.readOwnPassengerPlaneNumber().ToString() + "/" + GameData.passengerPlaneNum;
		ownBattlePlaneNum.text = GameData.readOwnBattlePlaneNumber().ToString() + "/" + GameData.battlePlaneNum;
		//等级进程条处理
		float levelEXPRate = PlayerLevel.GetLevelUpRate( GameData.player_level );
		// The fill rate is scaled by fullWidth and the horizontal screen scale, so a rate of 0.5
		// gives half of fullWidth, adjusted to the screen.
		float levelFactWidth = levelEXPRate * fullWidth * UIadjustScreen.screenScale.x;
		levelProcess.pixelInset = new Rect( 0, 0, levelFactWidth, levelProcess.pixelInset.height );
		
		string title_temp = PlayerLevel.GetPlayerTitle(GameData.player_level);
		// An empty title from the level table keeps the title that is already stored.
		if(title_temp.CompareTo( string.Empty) != 0)
		{
			GameData.playerTitle = title_temp;
			GameData.setPlayerTitle( title_temp );
		}
		
		//标题分行显示
		string[] strArr = GameData.playerTitle.Split( new char[]{' '} );
		string showString = string.Empty;
		if( strArr.Length > 0 )
		{
			for( int i = 0; i < strArr.Length; i++ )
			{
				showString += strArr[ i ];
				if( i < strArr.Length - 1 )
				{
					showString += "\n";
				}
			}
		}
		title.text = showString;

		int player_icon_temp = PlayerLevel.GetPlayerIcon(GameData.player_level);
		// As with the title above, a zero icon from the level table keeps the stored icon.
		if(player_icon_temp != 0)
		{
			GameData.playerIcon = player_icon_temp;
			GameData.setPlayerIcon( player_icon_temp );
			GameData.saveData();
		}
		
		// Icons 1 to 18 fall into three tiers of six: a copper badge with silver stars, a silver
		// badge with gold stars, then a gold badge with red stars. Within each tier the first
		// three use the primary texture and the last three use the high one, and the number of
		// stars shown is the icon minus the start of its half-tier. For example, icon 8 gives a
		// silver badge and the primary texture, with two stars lit and the third hidden.
		if(GameData.playerIcon != 0)
		{
			if (GameData.playerIcon <=6)
			{
				icon.guiTexture.color = badeg_coper;
				// The star array must hold at least three entries, because indexes 0 to 2 are
				// switched on and off below.
				for(int i = 0; i < star.Length; i++)
				{
					star[i].color = star_silver;
				}
				if (GameData.playerIcon <=3)
				{
					primary_badge = Resources.Load("pictures/badge_silver_1.1") as Texture;
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					icon.guiTexture.texture = primary_badge;
					for(int i =0; i< GameData.playerIcon; i++)
					{
						star[i].gameObject.active = true;
					}
					for(int i = GameData.playerIcon; i< 3; i++)
					{
						star[i].gameObject.active = false;
					}
				}
				else
				{
					high_badeg = Resources.Load("pictures/badge_silver_2.1") as Texture;
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					icon.guiTexture.texture = high_badeg;
					for(int i = 0; i < (GameData.playerIcon-3) ;i++)
					{
						star[i].gameObject.active = true;
					}
					for(int i = (GameData.playerIcon-3); i< 3; i++)
					{
						star[i].gameObject.active = false;
					}
				}
				
			}
			else if( GameData.playerIcon <= 12)
			{
				icon.guiTexture.color = badge_silver;
				for(int i  = 0; i  < star.Length; i++)
				{
					star[i].color = star_gold;
				}
				if(GameData.playerIcon <= 9)
				{
					primary_badge = Resources.Load("pictures/badge_silver_1.1") as Texture;
					
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					icon.guiTexture.texture = primary_badge;
					for(int i = 0; i < (GameData.playerIcon - 6); i++)
					{
						star[i].gameObject.active = true;
					}
					for(int i = (GameData.playerIcon - 6); i < 3; i++)
					{
						star[i].gameObject.active = false;
					}
				}
				else
				{
					high_badeg =  Resources.Load("pictures/badge_silver_2.1") as Texture;
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					icon.guiTexture.texture = high_badeg;
					for(int i  = 0; i < (GameData.playerIcon - 9) ; i ++)
					{
						star[i].gameObject.active = true;
					}
					for(int i = (GameData.playerIcon - 9); i < 3; i++)
					{
						star[i].gameObject.active = false;
					}
				}
				
			}
			else if(GameData.playerIcon <= 18)
			{
				icon.guiTexture.color = badge_gold;
				for(int i = 0; i < star.Length; i++)
				{
					star[i].color = star_red;
				}
				if(GameData.playerIcon <= 15)
				{
					primary_badge = Resources.Load("pictures/badge_silver_1.1") as Texture;
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					icon.guiTexture.texture = primary_badge;
					for(int i = 0; i < (GameData.playerIcon - 12); i++)
					{
						star[i].gameObject.active = true;
					}
					for(int i = (GameData.playerIcon - 12); i < 3; i++)
					{
						star[i].gameObject.active = false;
					}
				}
				else 
				{
					high_badeg = Resources.Load("pictures/badge_silver_2.1") as Texture;
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					icon.guiTexture.texture = high_badeg;
					for(int i = 0; i < (GameData.playerIcon - 15); i++)
					{
						star[i].gameObject.active = true;
					}
					for(int i = (GameData.playerIcon - 15); i < 3; i++)
					{
						star[i].gameObject.active = false;
					}
				}
			}
		}
		else
		{
			// An icon of 0 hides all three stars and leaves the badge texture and colour as they
			// were.
			for(int i = 0; i < 3; i++)
			{
				star[i].gameObject.active = false;
			}
		}
		
		
		Platform.showFeatureView( FeatureViewPosType.MIDDLE );
	}
	public void Hide()
	{
		uictrl.isPersonalInfo = false;
		gameObject.SetActiveRecursively( false );
		Platform.hideFeatureView();
		UnityEngine.Object.Destroy( this.gameObject );
	}
}
