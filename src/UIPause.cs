/*
 * Runs the in-game pause panel. Show activates it, pauses audio and sets the two control-mode
 * buttons to match the saved setting, and Update then polls the buttons each frame. Resume, menu
 * and retry hand off to GameManager, with ads and exit or retry events sent first, while the two
 * switch buttons change and save the control mode. Hide restores audio and destroys the panel.
 */
using System;
using UnityEngine;

public class UIPause : MonoBehaviour {

	public Button resumeBt;
	public Button menuBt;
	public Button joySwitchBt;
	public Button gravitySwitchBt;
	public Button retry;
	
	private Texture enableJoy;
	private Texture disableJoy;
	private Texture enableGravity;
	private Texture disableGravity;
	
	public static UIPause instance;
	
	/// <summary>
	/// GameManager.instance must already exist here, because every button is given its UI camera
	/// from it.
	/// </summary>
	void Awake()
	{
		instance = this;
		resumeBt.BtCamera = GameManager.instance.uiCamera;
		menuBt.BtCamera = GameManager.instance.uiCamera;
		joySwitchBt.BtCamera = GameManager.instance.uiCamera;
		gravitySwitchBt.BtCamera = GameManager.instance.uiCamera;
		retry.BtCamera = GameManager.instance.uiCamera;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Update()
	{
		// Because of the else-if chain, the first clicked button wins in a frame, and each branch
		// clears its isClick flag so its action runs once; Escape counts as resume.
		if( resumeBt.isClick || Input.GetKeyDown( KeyCode.Escape ) ){
			resumeBt.isClick = false;
			GameManager.instance.Resume();
		}
		else if ( menuBt.isClick ){
			menuBt.isClick = false;
			Adunion4Unity.Instance.ShowVideoAd( "32" );
			// Registers AddMoney as the callback for the video ad requested just above.
			AdVedioCallBack.Instance.SetCallback( AddMoney );
			//统计玩家退出事件及退出时所在位置
			if( TaskData.isPassengerTask )
			{
				// The logged level ID comes from whichever task list is active, indexed by that
				// list's current task index.
				Platform.flurryEvent_onExit( TaskData.passengerTask[ TaskData.currentPassengerTask ].levelID );
			}
			else
			{
				Platform.flurryEvent_onExit( TaskData.battleTask[ TaskData.currentBattleTask ].levelID );
			}
			GameManager.instance.Menu();
		}
		else if( retry.isClick ){
			Adunion4Unity.Instance.ShowFullScreenAd( "22" );
			retry.isClick = false;
			//统计玩家点击重试任务的次数
			if( TaskData.isPassengerTask )
			{
				Platform.flurryEvent_onRetry( TaskData.passengerTask[ TaskData.currentPassengerTask ].levelID );
			}
			else
			{
				Platform.flurryEvent_onRetry( TaskData.battleTask[ TaskData.currentBattleTask ].levelID );
			}
			
			GameManager.instance.Retry();
		}
		else if( joySwitchBt.isClick ){
			joySwitchBt.isClick = false;
			GameData.setGravity( false );
			enableJoy = Resources.Load( "pictures/paused_joystick1" ) as Texture;
			disableGravity = Resources.Load( "pictures/setting_accelerometer_clear" ) as Texture;
			// Setting the unused textures to null drops these references so
			// Resources.UnloadUnusedAssets can free them, while the highlighted joystick and
			// cleared accelerometer images stay in use.
			disableJoy = null;
			enableGravity = null;
			
			//释放内存
			Resources.UnloadUnusedAssets();
			GC.Collect();
			
			joySwitchBt.guiTexture.texture = enableJoy;
			gravitySwitchBt.guiTexture.texture = disableGravity;
			GameData.saveData();
		}
		else if ( gravitySwitchBt.isClick ){
			gravitySwitchBt.isClick = false;
			GameData.setGravity( true );
			GameData.saveData();
			enableGravity = Resources.Load( "pictures/paused_accelerometer1" ) as Texture;
			disableJoy = Resources.Load( "pictures/setting_joystick_clear" ) as Texture;
			disableGravity = null;
			enableJoy = null;
			
			//释放内存
			Resources.UnloadUnusedAssets();
			GC.Collect();
			
			joySwitchBt.guiTexture.texture = disableJoy;
			gravitySwitchBt.guiTexture.texture = enableGravity;
			
		}
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively( true );
		transform.position = Vector3.zero;
		if( MonoInstance<AudioController>.instance != null ){
			MonoInstance<AudioController>.instance.pause();
		}
		GC.Collect();
		//添加设置界面的图片显示
		if( GameData.isGravityContrl ){
			enableGravity = Resources.Load( "pictures/paused_accelerometer1" ) as Texture;
			disableJoy = Resources.Load( "pictures/setting_joystick_clear" ) as Texture;
			disableGravity = null;
			enableJoy = null;
		
			//释放内存
			Resources.UnloadUnusedAssets();
			GC.Collect();
		
			joySwitchBt.guiTexture.texture = disableJoy;
			gravitySwitchBt.guiTexture.texture = enableGravity;
		}
		else
		{
			enableJoy = Resources.Load( "pictures/paused_joystick1" ) as Texture;
			disableGravity = Resources.Load( "pictures/setting_accelerometer_clear" ) as Texture;
			disableJoy = null;
			enableGravity = null;
			
			//释放内存
			Resources.UnloadUnusedAssets();
			GC.Collect();
			
			joySwitchBt.guiTexture.texture = enableJoy;
			gravitySwitchBt.guiTexture.texture = disableGravity;
		}
		GameData.saveData();
		//调用Platform接口，在游戏暂停界面显示
		Platform.showFeatureView( FeatureViewPosType.MIDDLE );
		Adunion4Unity.Instance.ShowFullScreenAd( "25" );
	}
	public void Hide()
	{
		gameObject.SetActiveRecursively( false );
		if( MonoInstance<AudioController>.instance != null ){
			MonoInstance<AudioController>.instance.resume();
		}
		
		Platform.hideFeatureView();
		// Destroying the GameObject triggers OnDestroy, which clears the static instance, so this
		// panel cannot be shown again afterwards.
		UnityEngine.Object.Destroy( this.gameObject );
	}
	
	public void AddMoney(){
		// Adds a fixed 200 to the stored money and persists it through setMoney.
		GameData.money += 200;
		GameData.setMoney( GameData.money );
		Debug.Log( "+++ Add 200 Money" );
	}
	
}
