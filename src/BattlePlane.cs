/*
 * Drives the player's aircraft in the battle modes. Each frame it runs a scripted takeoff in
 * AutoMove until the takeoff animation hands over control. After that it runs either free flight
 * (planeNormalFlyControl) for the medal, fighting and landing modes, or path-guided flight
 * (NormalControl) for BattlePassRing. Update also checks bounds every 50th frame, fails the level
 * when the timer runs out, and switches to controlAfterSuccess once a win is confirmed. In ring
 * mode, Start parses a path text file into control points and samples a Catmull-Rom spline into
 * keyPoint. Two cursors then walk that array: cursor steers heading and heightCursor steers
 * altitude and ends the course. Init resets all of this state and is called from Awake, Start and
 * Reset.
 */
using System;
using System.Globalization;
using UnityEngine;

public class BattlePlane : AirPlane
{
    /// <summary>
    /// Lerp rates per second for the failed-takeoff animation in AutoMove: FailDownSpeed drives
    /// pitch toward failDownAnglex, and FailRotatedSpeed drives the roll wobble.
    /// </summary>
    private const float FailDownSpeed=10f;
    private const float FailRotatedSpeed=20f;


    /// <summary>
    /// Init sets this true. While it is true, PlaneControl runs AutoMove instead of player control,
    /// and AutoMove clears it once the nose returns to level after a successful takeoff.
    /// </summary>
    public bool isAutoMove;   //飞机进入跑道是否自动移动
    public bool isAutoTurn;   //战役失败飞机转弯拉机头
    /// <summary>
    /// While true, AutoMove eases pitch toward willFlyanglex, which Init sets to -10. A negative x
    /// angle raises the nose in Unity.
    /// </summary>
    public bool isWillFly;    //战役失败飞机转弯拉机头
    /// <summary>
    /// Read by AutoMove only after isExitRunway is set: true plays the nose-up then level-off
    /// sequence, false plays the dive-and-wobble sequence.
    /// </summary>
    public bool isFlySuccess; //战役起飞成功
    public bool isExitRunway; //飞机是否离开跑道
    public bool isControlled;//战役成功飞机是否可控制
    /// <summary>
    /// Euler angles that AutoMove animates and writes back to the transform. Init sets yaw to -8,
    /// so the takeoff starts slightly turned and isAutoTurn eases it back to 0.
    /// </summary>
    private float originAngley;
    private float originAnglex;
    private float originAnglez;

    //战役失败拉机头
    private float failDownAnglex;
    /// <summary>
    /// Ping-pong flags for the failure roll wobble. Init starts with the left flag set, and
    /// AutoMove swaps them each time roll reaches +failRotateAnglez or -failRotateAnglez.
    /// </summary>
    private bool isFailRotateLeft;
    private bool isFailRotateRight;
    /// <summary>
    /// Amplitude of the failure wobble. Init sets it to 30 degrees, so roll swings between +30 and
    /// -30.
    /// </summary>
    private float failRotateAnglez;
    /// <summary>
    /// Pitch target for the pre-liftoff nose raise. Init sets it to -10 degrees.
    /// </summary>
    private float willFlyanglex;

    //战役起飞动画
    private float startFlyanglex;
    /// <summary>
    /// False during the first takeoff phase (pitch toward startFlyanglex, -15). Once that target is
    /// reached it is set true, and AutoMove then eases pitch back to 0.
    /// </summary>
    private bool Fly_mark;


    /// <summary>
    /// Evenly spaced spline samples built by PlaceKeyPoint. Both cursor and heightCursor index into
    /// this array, so it must exist before NormalControl runs.
    /// </summary>
    public Vector3[] keyPoint;
    /// <summary>
    /// Holds twice the key count read from the path file. For example, a file value of 5 gives 10
    /// key points.
    /// </summary>
    private int keyCount; //关键点数量

    //自动飞行部分
    private  bool isAutoFly;

    /// <summary>
    /// Spline control points parsed from nodeText. Interp needs at least four of them, and the
    /// curve passes through all but the first and last.
    /// </summary>
    private Vector3[] nodes;
    public TextAsset nodeText;
    /// <summary>
    /// Index of the key point the plane is heading toward. At 0 the plane has not yet passed
    /// keyPoint[0] along z; at keyCount the path is finished.
    /// </summary>
    private int cursor;


    /// <summary>
    /// Like cursor, but it advances on reaching each key point itself rather than 75% of the way
    /// there. It drives HeightFollow, and reaching keyCount ends the ring course.
    /// </summary>
    private int heightCursor;
    public float maxDis;  //飞机与路径的最大距离
    private bool leftRightBack;  //单次左右偏移后自动左右偏移回归
    private bool isAutoCorrect; //当飞机与路径的最小距离大于某一数值时修正飞机飞行方向

    public bool isPassingRing;//正在通过圆环
    public bool isEndPass;   //刚通过最后一个圆环
    /// <summary>
    /// Copied from BattleSceneLoader.ringId in Start. It selects the resource "gameData/Path" +
    /// ringId.
    /// </summary>
    private int ringId;      //圆环航道的编号
    public bool hasEnd;     //判断圆环任务是否结束
    public bool isMasterLevel;//是否达到大师级别

    public float maxTranslateSpeed; //最大水平偏移速度
    public float angleyLerpSpeed; //插值系数
    public float translateRatio; //控制左右偏移的速度系数
    private Vector3 wantedDirection; //目标飞行方向
    public float directionLerpSpeed;//飞机方向向量控制系数  
    public float planeBackSpeed;//飞行器向航道回归的速度
    public float anglexLerpSpeedWhenBack;//自动回归时俯仰角改变速度
    public float maxAngleBetweenPlaneAndPath;//飞机航道最大转向角
    public float speedFactor;   //玩家点击的速度改变系数

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it refers to the most recently awakened
    /// plane.
    /// </summary>
    public static BattlePlane instance;
    /// <summary>
    /// Position in BattleSceneLoader.airportsId. Airports must be reached in that order, and the
    /// level is won when this equals the array length.
    /// </summary>
    public int hasGotAirportNum;                       //有几个机场被获取到了

    //阴影贴图
    private Texture shadowPicture;

    #region
    //is delay first
    private float delaySuccessTimeWhenFighting;
    /// <summary>
    /// Grows only in BattleFighting mode. Update sets hasDelay once it reaches
    /// delaySuccessTimeWhenFighting (2 seconds after Init); in other modes hasDelay is set at once.
    /// </summary>
    private float hasDelayTime;
    public bool hasDelay;
    #endregion

    /// <summary>
    /// Working values reused by the path-following methods. Most are recomputed before use each
    /// frame. planeOriginPos and smoothedHeightError carry state between frames.
    /// </summary>
    private Vector3 targetDir;
    /// <summary>
    /// Plane position when heightCursor last advanced. HeightFollow interpolates altitude from here
    /// to the next key point.
    /// </summary>
    private Vector3 planeOriginPos;
    private Vector3 targetToPlane;
    private Vector3 targetToPrevious;
    private bool hasSetOriginSpeed;
    private float timeFactor;
    private float ySpeed;
    /// <summary>
    /// Low-pass filtered height error. It persists across frames and is added to the plane's y each
    /// frame by HeightFollow.
    /// </summary>
    private float smoothedHeightError;
    private float heightError;
    private float wantedHeight;
    private Vector2 previousToPlane;
    private Vector2 previousToCurrent;
    /// <summary>
    /// Speed value that AddSpeed, ReduceSpeed and AutoMove change and then copy into fly_speed.
    /// Reset zeroes it.
    /// </summary>
    public float showSpeed;
    private Vector3 previousToTarget;
    private float planeToPreviousDistance;
    private float tempAngle;
    private float planeDis;
    private Vector3 targetDirect;
    /// <summary>
    /// Set by PlaneBack to record which side of the path the plane is on. hasGetLeft means the path
    /// lies to its right. ControlAngley then blocks yaw that would turn further away from the path.
    /// </summary>
    private bool hasGetLeft;
    private bool hasGetRight;
    private float tempAnglex;
    private float tempAnglez;
    private float currentAnglex;
    private float previousToSubPlaneDistance;
    private Vector3 subPlane;
    private Vector3 PlaneToSubDirection;
    private Vector3 pathRight;
    private float currentTranslateSpeed;
    private Vector3 direction;
    private Vector3 normalLeft;
    private Vector3 normalRight;
    private Vector3 pathDirection;


    /// <summary>
    /// Shadow prefab choice depends on GameData.currentBattlePlane. Ids 11 and 12 use their own
    /// prefabs and keep their material. All other ids share one prefab and get a texture loaded by
    /// name, using a 1-based lookup into BattlePlaneName; id 3 uses a fixed path.
    /// </summary>
    private void Awake()
    {
        instance = this;

        battleCamera = GameManager.instance.battleCamera;
        myTransform = transform;
        planeWheel = myTransform.FindChild("wheel");

        if(GameData.currentBattlePlane ==11)
        {
            shadow = Instantiate(Resources.Load("gameResource/B2_shadow")) as GameObject;
        }else if(GameData.currentBattlePlane == 12)
        {
            shadow = Instantiate(Resources.Load("gameResource/blackswift_shadow")) as GameObject;
        }else
        {
            shadow = Instantiate(Resources.Load("gameResource/battleshadow")) as GameObject;
        }
        

        //加载阴影
        if(GameData.currentBattlePlane ==3)
        {
            shadowPicture = Resources.Load("pictures/planeShadow/A400M_shadow") as Texture;
        }
        else if(GameData.currentBattlePlane !=11 && GameData.currentBattlePlane !=12)
        {
            shadowPicture =
               Resources.Load(
                   "pictures/planeShadow/" + AirportAndPlaneData.BattlePlaneName[GameData.currentBattlePlane - 1] +
                   "_shadow") as Texture;
        }


        if(GameData.currentBattlePlane !=11 && GameData.currentBattlePlane !=12)
        {
            // Setting sharedMaterial changes the material asset itself, so every renderer sharing
            // it shows this texture.
            shadow.renderer.sharedMaterial.mainTexture = shadowPicture;
        }

        // Running Init here places and activates the shadow before the first frame. Start later
        // runs base.Init and Init again.
        Init();
        
    }

    private void OnDestroy()
    {
        instance = null;
    }

    // Use this for initialization
	private void Start () 
    {
        // base.Init runs first, so values Init writes to the same inherited fields win.
        base.Init();
        Init();

        if(PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
        {
            ringId = BattleSceneLoader.ringId;
            // The path must be parsed and key points placed before the first Update, because
            // NormalControl indexes keyPoint without checking for null.
            nodeText = Instantiate(Resources.Load("gameData/Path" + ringId)) as TextAsset;
            PlaceKeyPoint();
        }

        // Captured after Init has set the yaw to -8, so Reset restores this starting pose.
        originPos = transform.position;
        originAngle = transform.eulerAngles;

	
	}


    /// <summary>
    /// 读取标记点路径
    /// </summary>
    private void GetNodes()
    {
        // Expected text: first line is the node count N; the next N lines each hold "(x,y,z)";
        // line N+1 holds the key count. Text outside the parentheses on a node line is ignored.
        string text = nodeText.text;
        string line = text.Split('\n')[0];

        int nodeCount = int.Parse(line);
        nodes = new Vector3[nodeCount];
        for (int i = 0; i < nodeCount; i++)
        {
            line = text.Split('\n')[i + 1];

            //去掉括弧
            line = line.Split('(')[1];
            line = line.Split(')')[0];

            // Parsed in the invariant culture, so a device whose culture uses a comma as its
            // decimal separator reads the same values.
            nodes[i] = new Vector3(float.Parse(line.Split(',')[0], CultureInfo.InvariantCulture), float.Parse(line.Split(',')[1], CultureInfo.InvariantCulture),
                float.Parse(line.Split(',')[2], CultureInfo.InvariantCulture));
        }

        line = text.Split('\n')[nodeCount + 1];

        keyCount = int.Parse(line);
        // Doubling gives two samples for each key count unit.
        keyCount = keyCount*2;
    }


    /// <summary>
    /// 放置标记点
    /// </summary>
    private void PlaceKeyPoint()
    {
        GetNodes();
        keyPoint = new Vector3[keyCount];
        // t runs from 0 to 1 inclusive in equal steps. With 10 key points it takes the values 0,
        // 1/9, ..., 1, so the first and last samples are the spline's end points.
        for (int i = 0; i < keyCount; i++)
        {
            keyPoint[i] = Interp(nodes, (float) i/(keyCount - 1));
        }

    }

	
	

    /// <summary>
    /// Time-out failure: hides the shadow and plane, silences audio, records NoTime and hands the
    /// result to GameManager.Complete.
    /// </summary>
    private void controlWhenNoTime()
    {
        if (shadow != null)
        {
            shadow.gameObject.SetActiveRecursively(false);
        }

        if (MonoInstance<AudioController>.instance != null)
        {
            MonoInstance<AudioController>.instance.stopAll();
        }
        gameObject.SetActiveRecursively(false);
        isSuccess = false;
        GameManager.instance.failReason = GameManager.FailReason.NoTime;
        GameManager.instance.Complete(.5f);
}

    // Update is called once per frame
	void Update () 
    {

        // The bounds check runs only on every 50th frame.
        if (Time.frameCount%50 == 0)
        {
            bounderJudge();
        }

        wheelControl();

	    if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal ||
	        PlayingMethod.method == PlayingMethod.Method.BattleFighting ||
	        PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
        {
            // Timed modes fail as soon as the countdown reaches zero. The return skips movement
            // and shadow updates for that frame.
            if (UITimeLeft.timeLeft <= 0)
            {
                controlWhenNoTime();
                return;
            }
        }

	    // A win stops normal control once hasDelay is set. In BattleFighting the plane keeps
	    // flying until hasDelayTime reaches the delay. The check comes before accumulation, so
	    // hasDelay turns true on the frame after the threshold is crossed.
	    if (isSuccess && !GameManager.instance.isOriginComplete && PlayingMethod.method != PlayingMethod.Method.BattleFlyingLand)
        {
            if (!hasDelay && PlayingMethod.method != PlayingMethod.Method.BattleFighting)
            {
                hasDelay = true;
            }

            if (!hasDelay && hasDelayTime >= delaySuccessTimeWhenFighting)
            {
                hasDelay = true;
            }

            if (!hasDelay && PlayingMethod.method == PlayingMethod.Method.BattleFighting)
            {
                hasDelayTime += Time.deltaTime;
            }

            if (hasDelay)
            {
                controlAfterSuccess();
                return;
            }
        }

        PlaneControl();
        SetShadow();
        
	}




    /// <summary>
    /// Chooses between the scripted takeoff and player control, and starts each looping sound once
    /// by using the AudioController flags as guards.
    /// </summary>
    private void PlaneControl()
    {
        if (isAutoMove)
        {
            if (MonoInstance<AudioController>.instance != null)
            {
                if (!MonoInstance<AudioController>.instance.isPlayBattleScene &&
                    !MonoInstance<AudioController>.instance.isPlayFlyUp)
                {
                    MonoInstance<AudioController>.instance.play(AudioType.BattleScene);
                    MonoInstance<AudioController>.instance.isPlayBattleScene = true;
                }

                //进入跑道时开始启动飞机引擎声音
                if (isExitRunway)
                {
					// The engine sound starts only after leaving the runway, and only if it is
					// neither flagged nor already playing.
					if(!MonoInstance<AudioController>.instance.isPlayEngine&& !MonoInstance<AudioController>.instance.audioSources[(int)AudioType.BattleEngine].isPlaying)
					{
						MonoInstance<AudioController>.instance.play(AudioType.BattleEngine);
						MonoInstance<AudioController>.instance.isPlayEngine = true;
					}
                }
            }
            AutoMove();
            // Ring flags stay cleared during takeoff, so NormalControl's ring logic starts from a
            // clean state.
            if (isEndPass || isPassingRing)
            {
                isPassingRing = false;
                isEndPass = false;
            }
        }
        else
        {

            if (MonoInstance<AudioController>.instance != null)
            {
                if (!MonoInstance<AudioController>.instance.isPlayEngine)
                {
                    MonoInstance<AudioController>.instance.play(AudioType.BattleEngine);
                    MonoInstance<AudioController>.instance.isPlayEngine = true;
                }
            }

            //Normal fly control

            if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
            {
                NormalControl();
            }
            else if (PlayingMethod.method == PlayingMethod.Method.BattleCollectMedal ||
                     PlayingMethod.method == PlayingMethod.Method.BattleFighting ||
                     PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
            {
                planeNormalFlyControl();

                //当关卡为飞机返回基地停靠时，当飞机在跑道上速度小于0.01时过关
                if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand && isOnRunway && fly_speed < 0.01f)
                {
                    int airportCount = BattleSceneLoader.airportsId.Length;
                    if (hasGotAirportNum < airportCount && getAirport[BattleSceneLoader.airportsId[hasGotAirportNum] - 1])
                    {
                        hasGotAirportNum++;
                        // Intermediate airports play only a landing sound. The last one ends the
                        // game as a success.
                        if (hasGotAirportNum < airportCount)
                        {
                            if (MonoInstance<AudioController>.instance != null)
                            {
                                MonoInstance<AudioController>.instance.stopAll();
                                MonoInstance<AudioController>.instance.play(AudioType.SuccessLand);
                            }
                        }
                        else
                        {
                            GameManager.gameOver = true;
                            isSuccess = true;
                            GameManager.instance.Complete(1);
                        }
                    }
                }


            }



        }
    }


    /// <summary>
    /// Sets roll from the stick or tilt ratio, mapped through curveCtrlX and scaled by maxAnglez
    /// (75 after Init). A right turn targets the negative angle. On the runway next_anglez keeps
    /// its previous value. Nothing happens while fly_speed is exactly 0.
    /// </summary>
    public void normalTurn(bool right)
    {
        if (fly_speed != 0)
        {
            isTurn = true;
            float tempRatio = 0.0f;
            if (GameData.isGravityContrl)
            {
                tempRatio = GravityCtrlButton.ratiox;
            }
            else
            {
                tempRatio = JoyStickCtrlBt.ratiox;
            }
            wantedAnglez = GameManager.instance.curveCtrlX.Evaluate(tempRatio)*maxAnglez;

            if (!isOnRunway)
            {
                if (right)
                {
                    next_anglez = Mathf.LerpAngle(transform.eulerAngles.z, -wantedAnglez, Time.deltaTime*rotate_speed);
                }
                else
                {
                    next_anglez = Mathf.LerpAngle(transform.eulerAngles.z, wantedAnglez, Time.deltaTime*rotate_speed);
                }
            }
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, next_anglez);
        }
    }



    /// <summary>
    /// Returns at once if the level is already won, so a crash after success does not count.
    /// Otherwise it stops the timer, switches the camera to view 1 with a shake, plays the crash
    /// sound, records PlaneDestroy and deactivates the plane. The effects spawn afterwards at the
    /// last transform position.
    /// </summary>
    public override void OnPlaneDestroy()
    {
        if (GameManager.gameOver && isSuccess) return;
        GameManager.instance.StopCountTime();
        if (shadow != null)
        {
            shadow.gameObject.SetActiveRecursively(false);
        }

        battleCamera.switchVision = 1;
        GameManager.instance.uiCtrl.uiplayBattle.SetVision(battleCamera.switchVision);
        battleCamera.StartShakeWhenPlaneDestroy();

        if (MonoInstance<AudioController>.instance != null)
        {
            MonoInstance<AudioController>.instance.stopAll();
            MonoInstance<AudioController>.instance.play(AudioType.PlaneDestroy);


        }

        GameManager.instance.failReason = GameManager.FailReason.PlaneDestroy;
        gameObject.SetActiveRecursively(false);
        GameManager.instance.Complete(3);

        if (FXManager.instance != null)
        {
            FXManager.instance.play(FXManager.ParticleType.Explode, transform.position);
            FXManager.instance.play(FXManager.ParticleType.Smoke, transform.position);
        }
    }

    /// <summary>
    /// 在战役飞行过程中的飞机运动
    /// </summary>
    public void planeNormalFlyControl()
    {
        // Free-flight step for the medal, fighting and landing modes. Pitch follows
        // direct_control.y (1 up, -1 down, 0 return to level), then the plane moves along its
        // forward vector at fly_speed.
        if (transform.position.y <= seaHeight)
        {
            OnPlaneDestroy();
        }

        leftAndRightControl();

        if (direct_control.y == 1)
        {
            TurnUp();

        }
        else if (direct_control.y == -1)
        {
            TurnDown();
        }
        else if (direct_control.y == 0)
        {
            if (transform.eulerAngles.x != 0)
            {
                TurnBackFromUpDown();
            }
        }

        plane_height = transform.position.y - seaHeight;
        if (isWill_landing) SetGravityOnWillLanding();
        if (isOnRunway && !isAdd_speed) SetDragOnLanding();

        deltaMove = transform.forward*(fly_speed)*Time.deltaTime;
        if (isOnRunway)
        {
            // eulerAngles.x reports nose-up pitch near 360; for example, -10 reads as 350. On the
            // runway vertical motion is kept only when speed exceeds minUpSpeed (60 after Init)
            // and the reading is at least 5. Otherwise the plane stays on the ground.
            if (fly_speed <= minUpSpeed || transform.eulerAngles.x < 5)
            {
                deltaMove = new Vector3(deltaMove.x, 0, deltaMove.z);
            }

        }

        if (PlayingMethod.method == PlayingMethod.Method.BattleFlyingLand)
        {
            flyDistance = flyDistance + fly_speed*Time.deltaTime;
        }

        transform.position += deltaMove;

    }

    /// <summary>
    /// Ring-mode step. First it handles left/right input (roll, yaw and sideways shift) or returns
    /// roll to level on release. Then it moves horizontally, sets altitude by HeightFollow,
    /// advances both cursors, and steers back to the path when the plane strays more than maxDis
    /// from it.
    /// </summary>
    protected override void NormalControl()
    {
        if (myTransform.position.y <= seaHeight)
        {
            OnPlaneDestroy();
        }

        if (isFloatEquel(-1, direct_control.x))
        {
            if (!isTurn || !isLeft)
            {
                isTurn = true;
                isLeft = true;
            }
            // Any manual turn cancels the automatic return, so the player's input overrides path
            // correction.
            if (isRight || isAutoFly || leftRightBack)
            {
                isRight = false;
                isAutoFly = false;
                leftRightBack = false;
            }

            TurnLeft();
            ControlAngley();
            UpdatePosition();
        }
        else if (isFloatEquel(1, direct_control.x))
        {
            if (!isTurn || !isRight)
            {
                isTurn = true;
                isRight = true;
            }
            if (isLeft || isAutoFly || leftRightBack)
            {
                isLeft = false;
                isAutoFly = false;
                leftRightBack = false;
            }

            TurnRight();
            ControlAngley();
            UpdatePosition();
        }
        else if (isFloatEquel(0, direct_control.x))
        {
            if (isLeft || isRight)
            {
                isLeft = false;
                isRight = false;
            }

            if (!isAutoFly && isTurn)
            {
                TurnBackFromLeftRight();
                UpdateAngley();

                // Roll reaching 0 or 360 means the manual turn has settled. leftRightBack then
                // switches on isAutoFly at the end of this method.
                if (isFloatEquel(0, transform.eulerAngles.z) || isFloatEquel(360, transform.eulerAngles.z))
                {
                    leftRightBack = true;
                }

                float tempAngle = myTransform.eulerAngles.z;
                // Angles above 270 are mapped to their distance below 360, so 359.995 becomes
                // 0.005 and snaps to exactly 0.
                if (tempAngle > 270)
                {
                    tempAngle = 360 - tempAngle;
                }
                if (Mathf.Abs(tempAngle) < 0.01f)
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0.0f);
                    isTurn = false;
                }
            }
        }

        plane_height = myTransform.position.y - seaHeight;

        PlaneMoveForward();
        HeightFollow();

     

        // The first key point is treated as passed when the plane's z exceeds it, so this assumes
        // the course starts heading along +z.
        if (cursor < keyCount)
        {
            if (cursor == 0)
            {
                if (myTransform.position.z > keyPoint[cursor].z)
                {
                    cursor++;
                    wantedDirection = keyPoint[cursor] - keyPoint[cursor - 1];
                    wantedDirection.Normalize();
                }
            }
            else
            {
                // The target is 75% of the way along the current segment. The dot product turns
                // non-positive once the plane is past the plane through that point that faces back
                // toward keyPoint[cursor-1].
                targetToPlane = myTransform.position - Vector3.Lerp(keyPoint[cursor-1], keyPoint[cursor], 0.75f);
                targetToPrevious = keyPoint[cursor - 1] - Vector3.Lerp(keyPoint[cursor - 1], keyPoint[cursor], 0.75f);
                // A loop rather than an if, so a fast plane can skip several key points in one
                // frame. wantedDirection follows the newest segment.
                while (Vector3.Dot(targetToPlane, targetToPrevious) <= 0)
                {
                    cursor++;
                    if (cursor < keyCount)
                    {
                        targetToPlane = myTransform.position - Vector3.Lerp(keyPoint[cursor-1], keyPoint[cursor], 0.75f);
                        targetToPrevious = keyPoint[cursor - 1] - Vector3.Lerp(keyPoint[cursor - 1], keyPoint[cursor], 0.75f);
                        wantedDirection = keyPoint[cursor] - keyPoint[cursor - 1];
                        wantedDirection.Normalize();
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        
        if (heightCursor < keyCount)
        {
            if (!isPassingRing)
            {
                isPassingRing = true;
            }
            if (isEndPass)
            {
                isEndPass = false;
            }

        }

        // Runs once per course, guarded by hasEnd. It averages the ring hit rates and lowers
        // hasPassedTime by one when the last ring's rate is at least 0.9. It then fails if the
        // result exceeds the task's maxTime, or wins and marks master level if it is within
        // masterTime.
        if (heightCursor >= keyCount)
        {
            if (!isEndPass)
            {
                isEndPass = true;
            }
            if (isPassingRing)
            {
                isPassingRing = false;
            }
            if (!hasEnd)
            {
                battleCamera.switchVision = 3;
                GameManager.instance.uiCtrl.uiplayBattle.SetVision(battleCamera.switchVision);
                GameManager.instance.StopCountTime();

                //判断是否过关
                float rate = 0;
                for (int i = 0; i < RingController.ringCount; i++)
                {
                    rate += RingController.rate[i];
                }

                RingController.hit_rate = rate/RingController.ringCount;
                if (RingController.rate[RingController.ringCount - 1] >= 0.9f)
                {
                    UITimeCount.hasPassedTime--;
                }
                if (UITimeCount.hasPassedTime > TaskData.battleTask[TaskData.currentBattleTask].maxTime)
                {
                    isSuccess = false;
                    GameManager.instance.failReason = GameManager.FailReason.TimeNotEnough;
                }
                else
                {
                    isSuccess = true;
                    if (UITimeCount.hasPassedTime <= TaskData.battleTask[TaskData.currentBattleTask].masterTime)
                    {
                        isMasterLevel = true;
                    }
                    if (MonoInstance<AudioController>.instance != null)
                    {
                        MonoInstance<AudioController>.instance.play(AudioType.PassRing);
                    }

                }
                hasEnd = true;
                GameManager.instance.Complete(2);

            }
        }
        if (heightCursor < keyCount)
        {
            if (heightCursor == 0)
            {
                if (myTransform.position.z > keyPoint[heightCursor].z)
                {
                    heightCursor++;
                    planeOriginPos = myTransform.position;
                    timeFactor = 0;
                }
            }
            else
            {
                // A lerp factor of 1.0 makes the target the key point itself, so altitude segments
                // switch exactly at each key point.
                Vector3 targetToPlaneBase = myTransform.position - Vector3.Lerp(keyPoint[heightCursor - 1], keyPoint[heightCursor], 1.0f);
                Vector3 targetToPreviousBase = keyPoint[heightCursor - 1] - Vector3.Lerp(keyPoint[heightCursor - 1], keyPoint[heightCursor], 1.0f);
                while (Vector3.Dot(targetToPlaneBase, targetToPreviousBase) <= 0)
                {
                    heightCursor++;
                    // Every advance restarts the altitude interpolation from the plane's current
                    // position, so the height profile has no jump.
                    planeOriginPos = myTransform.position;
                    timeFactor = 0;
                    if (heightCursor < keyCount)
                    {
                        targetToPlaneBase = myTransform.position - Vector3.Lerp(keyPoint[heightCursor-1], keyPoint[heightCursor], 1.0f);
                        targetToPreviousBase = keyPoint[heightCursor - 1] - Vector3.Lerp(keyPoint[heightCursor - 1], keyPoint[heightCursor], 1.0f);
                    }else
                    {
                        break;
                    }
                }
            }

        }

        //距离航道较远
        if (PlaneToPathDis()>maxDis && cursor < keyCount)
        {
            targetDir = keyPoint[cursor] - myTransform.position;
            if (isAutoFly)
            {
                if (!isAutoCorrect)
                {
                    isAutoCorrect = true;
                }
            }
            else
            {
                PlaneBack(keyPoint[cursor]);
            }

        }
        else if (cursor < keyCount)
        {
            PlaneHeadSetting(keyPoint[cursor]);

            if (hasGetLeft || hasGetRight)
            {
                hasGetLeft = false;
                hasGetRight = false;
            }
        }
        else if (cursor >= keyCount || cursor == 0)
        {
            if (isAutoFly)
            {
                TurnBackFromLeftRight();
            }
            TurnBackFromUpDown();
        }

        //修正路径
        if (isAutoCorrect && cursor < keyCount)
        {

            PlanePathFinding(keyPoint[cursor]);
            if (Vector3.Angle(targetDir, myTransform.forward) <= 5)
            {
                isAutoCorrect = false;
            }
        }

        //左右移动结束后自动左右飞回
        if (leftRightBack && !isAutoFly)
        {
            isAutoFly = true;
        }
    }

    /// <summary>
    /// Resets the plane for a fresh attempt. It puts the plane back on the runway in takeoff mode
    /// with yaw -8, sets flight limits (max speed from PlaneData for the current plane and level,
    /// min 50, roll limit 75, path distance 50), and clears the ring and landing progress.
    /// </summary>
    public override void Init()
    {
        //影子初始化
        if ( shadow != null )
        {
            shadow.gameObject.SetActiveRecursively( true );
            shadow.transform.position = transform.position;
            shadow.transform.eulerAngles = transform.eulerAngles;
        }
        isSuccess = false;
        shadowVisionDis = 1000;

        flyDistance = 0;
        hasSetOriginSpeed = false;
        maxHeight = 2000;
        
        posx = transform.position.x;
        posy = transform.position.y;
        posz = transform.position.z;
        origin_height = transform.position.y;
        plane_height = transform.position.y - seaHeight;

        hasEnd = false;
        isMasterLevel = false;

        //自动起飞部分的初始化
        isAutoTurn = false;
        isWillFly = false;
        isFlySuccess = false;
        isExitRunway = false;

        willFlyanglex = -10;
        startFlyanglex = -15;

        isControlled = false;
        Fly_mark = false;

        isOnRunway = true;
        isAutoMove = true;
        originAngley = -8;
        originAnglex = 0;
        originAnglez = 0;
        failDownAnglex = 30; failRotateAnglez = 30; isFailRotateLeft = true;
        transform.eulerAngles = new Vector3(0, originAngley, 0);

        minUpSpeed = 60;
        maxFlySpeed = PlaneData.GetBattleMaxSpeed(GameData.currentBattlePlane, GameData.readBattlePlaneLevelId(GameData.currentBattlePlane));
        minFlyspeed = 50;
        stopSpeed = 1;
        addspeed = 1;
        maxAnglez = 75;     //战役中更改为75度
        maxupAngle = 30;


        //航道部分初始化
        isPassingRing = false;
        isEndPass = false;

        rotate_speed = 3;
        rotate_back_speed = 2;
        turn_speed = 40;
        seaHeight = 0;
        maxDis = 50;
        cursor = 0;
        heightCursor = 0;
        hasGotAirportNum = 0;
        isTurn = false;
        up_speed = 10;
        wantedUpAngleLerpSpeed = 35;
        maxTranslateSpeed = 1;
        angleyLerpSpeed = 100;
        translateRatio = 0.1f;
        directionLerpSpeed = 1.0f;
        planeBackSpeed = 20;
        anglexLerpSpeedWhenBack = 5;
        maxAngleBetweenPlaneAndPath = 40;
        showSpeed = 0;
        drag = 100;

        hasDelay = false;
        hasDelayTime = 0;
        delaySuccessTimeWhenFighting = 2;
    }


    /// <summary>
    /// 飞机的高度控制
    /// </summary>
    private void HeightFollow()
    {
        // Projects the plane's xz offset from planeOriginPos onto the vector to the next key
        // point, then divides by its squared length. This gives 0 at the origin and 1 at the key
        // point. Example: origin y 100, key y 200, z distance 100; at z 50 the gain is 0.5 and the
        // wanted height is 150. Mathf.Lerp clamps the gain to [0,1].
        if (heightCursor > 0 && heightCursor < keyCount)
        {
            previousToPlane = new Vector2(myTransform.position.x, myTransform.position.z) - new Vector2(planeOriginPos.x, planeOriginPos.z);
            previousToCurrent = new Vector2(keyPoint[heightCursor].x, keyPoint[heightCursor].z) - new Vector2(planeOriginPos.x, planeOriginPos.z);
            float dotdis = Vector2.Dot(previousToPlane, previousToCurrent);
            float dis = Vector2.Distance(new Vector2(planeOriginPos.x, planeOriginPos.z), new Vector2(keyPoint[heightCursor].x, keyPoint[heightCursor].z)) * Vector2.Distance(new Vector2(planeOriginPos.x, planeOriginPos.z), new Vector2(keyPoint[heightCursor].x, keyPoint[heightCursor].z));
            float gain = dotdis / dis;
            posy = myTransform.position.y;
            float curHeight = posy;
            wantedHeight = Mathf.Lerp(planeOriginPos.y, keyPoint[heightCursor].y, gain);
            heightError = wantedHeight - curHeight;
            // Only a small fraction of the error (deltaTime times 0.1) enters the smoothed value
            // each frame. While time is paused it is zeroed, so the plane does not drift.
            smoothedHeightError = Mathf.Lerp(smoothedHeightError, heightError, GameManager.deltaTime * 0.1f);
            if (isFloatEquel(0, Time.timeScale))
            {
                smoothedHeightError = 0;
            }
            posy += smoothedHeightError;
            myTransform.position = new Vector3(myTransform.position.x, posy, myTransform.position.z);
        }
    }

    /// <summary>
    /// 加速
    /// </summary>
    public void AddSpeed()
    {

        // Accelerates at 50 per second and clamps to [minFlyspeed, maxFlySpeed]. Any result below
        // minFlyspeed becomes minFlyspeed, so from rest one call jumps straight to 50.
        isAdd_speed = true;
        addspeed = 50.0f;
        float tempSpeed = showSpeed;
        tempSpeed += addspeed*GameManager.deltaTime;
        if (tempSpeed <= maxFlySpeed && tempSpeed >= minFlyspeed)
        {
            showSpeed = tempSpeed;
        }
        else if (tempSpeed > maxFlySpeed)
        {
            showSpeed = maxFlySpeed;
        }
        else if (tempSpeed < minFlyspeed)
        {
            showSpeed = minFlyspeed;
        }

        fly_speed = showSpeed;
    }

    /// <summary>
    /// 减速
    /// </summary>
    public void ReduceSpeed()
    {

        // Decelerates at 15 per second. In the air speed cannot drop below minFlyspeed. On the
        // runway it may fall below that, and fly_speed is floored at 0 so the plane can stop.
        isAdd_speed = false;
        addspeed = -15;
        float tempSpeed = showSpeed;
        tempSpeed += addspeed*GameManager.deltaTime;
        if (tempSpeed <= maxFlySpeed && tempSpeed >= minFlyspeed)
        {
            showSpeed = tempSpeed;
        }
        else if (tempSpeed > maxFlySpeed)
        {
            showSpeed = maxFlySpeed;
        }
        else if (tempSpeed < minFlyspeed && !isOnRunway)
        {
            showSpeed = minFlyspeed;
        }
        else if (isOnRunway)
        {
            showSpeed = tempSpeed;
        }
        fly_speed = showSpeed;


        if (fly_speed < 0)
        {
            fly_speed = 0;
        }
    }

    /// <summary>
    /// Perpendicular distance from the plane to the line through the current segment's key points:
    /// distance to the previous point times the sine of the angle. 0.0174 converts degrees to
    /// radians; for example, 100 units at 30 degrees gives about 50. Returns 0 when cursor is
    /// outside 1 to keyCount-1.
    /// </summary>
    private float PlaneToPathDis()
    {
        if (cursor < keyCount && cursor > 0)
        {
            previousToTarget = keyPoint[cursor] - keyPoint[cursor - 1];
            Vector3 previousToPlane = myTransform.position - keyPoint[cursor - 1];
            planeToPreviousDistance = Vector3.Distance(keyPoint[cursor - 1], transform.position);
            tempAngle = Vector3.Angle(previousToTarget, previousToPlane);
            planeDis = planeToPreviousDistance * Mathf.Sin(tempAngle * 0.0174f);

            return planeDis;

        }
        else
        {
            return 0;
        }
    }





    //战役起飞动画
    private void AutoMove()
    {
        // Scripted takeoff. The phase flags isAutoTurn, isWillFly, isFlySuccess and isExitRunway
        // are public and set from outside. Each active phase animates the angles, and the plane
        // always moves along its full forward vector, including vertically.
        if (myTransform.position.y <= seaHeight)
        {
            OnPlaneDestroy();
        }

        // From Init's value of 1, the rate goes to 11 and then 21 and then stays there, so
        // acceleration ramps up over two frames.
        if (addspeed < 20)
        {
            addspeed += 10;
        }
        if (showSpeed < maxFlySpeed)
        {
            showSpeed += addspeed*GameManager.deltaTime;
            fly_speed = showSpeed;
        }


        //最开始的转向调整，让飞机头朝向
        if (isAutoTurn)
        {
            originAngley = Mathf.Lerp(originAngley, 0, 10 * GameManager.deltaTime);
            myTransform.eulerAngles = new Vector3(0, originAngley, 0);

            // Ends the turn once yaw is treated as 0, leaving the later phases to set pitch.
            if (isFloatEquel(originAngley, 0))
            {
                isAutoTurn = false;
            }
        }
        //上升前的微抬机头，让飞机先往外走
        if (isWillFly)
        {
            originAnglex = Mathf.Lerp(originAnglex, willFlyanglex, 20 * GameManager.deltaTime);
            myTransform.eulerAngles = new Vector3(originAnglex, originAngley, 0);
        }
        //起飞后起飞动画的拉机头
        if (isFlySuccess && isExitRunway)
        {
            if (!Fly_mark)
            {
                originAnglex = Mathf.Lerp(originAnglex, startFlyanglex, 5 * GameManager.deltaTime);
                myTransform.eulerAngles = new Vector3(originAnglex, 0, 0);

                if (isFloatEquel(originAnglex, startFlyanglex))
                {
                    Fly_mark = true;
                }
            }
            else
            {
                originAnglex = Mathf.Lerp(originAnglex, 0, 5 * GameManager.deltaTime);
                myTransform.eulerAngles = new Vector3(originAnglex, 0, 0);
                // Player control begins once pitch is within 0.1 degrees of level.
                if (Mathf.Abs(originAnglex) <= 0.1f)
                {
                    isControlled = true;
                    isAutoMove = false;
                }
            }
        }
        if (!isFlySuccess && isExitRunway)
        {
            originAnglex = Mathf.Lerp(originAnglex, failDownAnglex, FailDownSpeed * GameManager.deltaTime);

            if (isFailRotateLeft)
            {
                originAnglez = Mathf.Lerp(originAnglez, failRotateAnglez, FailRotatedSpeed * GameManager.deltaTime);
                if (isFloatEquel(originAnglez, failRotateAnglez))
                {
                    isFailRotateLeft = false;
                    isFailRotateRight = true;
                }
            }
            else if (isFailRotateRight)
            {
                originAnglez = Mathf.Lerp(originAnglez, -failRotateAnglez, FailRotatedSpeed * GameManager.deltaTime);
                if (isFloatEquel(originAnglez, -failRotateAnglez))
                {
                    isFailRotateLeft = true;
                    isFailRotateRight = false;
                }

            }

            myTransform.eulerAngles = new Vector3(originAnglex, 0, originAnglez);

        }
        myTransform.position = myTransform.position + myTransform.forward*fly_speed*GameManager.deltaTime;
    }


    /// <summary>
    /// Moves only in x and z; altitude is left to HeightFollow. Between key points the step
    /// direction blends toward the segment direction. Once cursor reaches keyCount neither branch
    /// runs, and deltaMove keeps its last value.
    /// </summary>
    private void PlaneMoveForward()
    {
        if (cursor <= 0)
        {
            deltaMove = fly_speed * GameManager.deltaTime * myTransform.forward;
        }
        else if (cursor < keyCount)
        {
            Vector3 curDirection = myTransform.forward;
            curDirection = Vector3.Lerp(curDirection, wantedDirection, GameManager.deltaTime * directionLerpSpeed);
            deltaMove = fly_speed*GameManager.deltaTime*curDirection;
        }

        myTransform.position = myTransform.position + new Vector3(deltaMove.x, 0, deltaMove.z);
        
    }


    /// <summary>
    /// 当飞机与预定主航道相距过远时重新矫正飞机方向
    /// </summary>
    /// <param name="targetPos"></param>
    protected void PlanePathFinding(Vector3 targetPos)
    {
        // Turns toward the target at a rate of deltaTime, then restores pitch, so only yaw and
        // roll change.
        targetDirect = targetPos - myTransform.position;
        float tempx = myTransform.eulerAngles.x;
        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(targetDirect),
            GameManager.deltaTime);
        myTransform.eulerAngles = new Vector3(tempx, myTransform.eulerAngles.y, myTransform.eulerAngles.z);
    }

    /// <summary>
    /// 调整飞机头朝向
    /// </summary>
    /// <param name="targetPos"></param>
    protected void PlaneHeadSetting(Vector3 targetPos)
    {
        // Turns toward the target, then restores yaw and roll, so only pitch follows the key
        // point.
        targetDirect = targetPos - myTransform.position;
        float tempy = myTransform.eulerAngles.y;
        float tempz = myTransform.eulerAngles.z;
        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(targetDirect), GameManager.deltaTime);
        myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, tempy, tempz);
    }

    /// <summary>
    /// 当飞机与预定跑道相距过远时强制控制飞机头朝向
    /// </summary>
    /// <param name="targetPos"></param>
    private void PlaneBack(Vector3 targetPos)
    {
        // Turns fully toward the target, eases pitch toward level at anglexLerpSpeedWhenBack (5
        // after Init) and keeps the roll. It then finds the nearest point on the segment line,
        // using the cosine projection, and records which side of the path the plane is on.
        targetDirect = targetPos - myTransform.position;
        tempAnglex = myTransform.eulerAngles.x;
        tempAnglez = myTransform.eulerAngles.z;
        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(targetDirect),
            1 * GameManager.deltaTime);

        currentAnglex = myTransform.eulerAngles.x;
        currentAnglex = Mathf.LerpAngle(currentAnglex, 0, GameManager.deltaTime * anglexLerpSpeedWhenBack);
        myTransform.eulerAngles = new Vector3(currentAnglex, myTransform.eulerAngles.y, tempAnglez);

        if (cursor < keyCount && cursor > 0)
        {
            previousToTarget = keyPoint[cursor] - keyPoint[cursor - 1];
            Vector3 previousToPlane = myTransform.position - keyPoint[cursor - 1];
            planeToPreviousDistance = Vector3.Distance(keyPoint[cursor - 1], myTransform.position);
            tempAngle = Vector3.Angle(previousToTarget, previousToPlane);
            previousToSubPlaneDistance = planeToPreviousDistance * Mathf.Cos(tempAngle * 0.0174f);
            subPlane = keyPoint[cursor - 1] + previousToSubPlaneDistance*(previousToTarget.normalized);
            PlaneToSubDirection = subPlane - myTransform.position;
            previousToTarget.Normalize();
            // The path direction rotated 90 degrees in the xz plane, pointing to the path's right,
            // keeping its y.
            pathRight = new Vector3(previousToTarget.z, previousToTarget.y, -previousToTarget.x);
            if (Vector3.Dot(PlaneToSubDirection, pathRight) < 0)
            {
                if (!hasGetRight)
                {
                    hasGetRight = true;
                }
                if (hasGetLeft)
                {
                    hasGetLeft = false;
                }
            }
            else
            {
                if (hasGetRight)
                {
                    hasGetRight = false;
                }
                if (!hasGetLeft)
                {
                    hasGetLeft = true;
                }
            }
        }
    }
     

    /// <summary>
    /// Uniform Catmull-Rom interpolation over pts, with n-3 sections; the curve passes through
    /// pts[1] to pts[n-2]. The section index is clamped, so t = 1 gives u = 1 in the last section.
    /// Example with 6 points: t = 0.5 selects section 1 with u = 0.5, halfway between pts[2] and
    /// pts[3]; t = 1 returns pts[4].
    /// </summary>
    private Vector3 Interp(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t*numSections), numSections - 1);
        float u = t*numSections - currPt;

        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];
        return 0.5f*(
            (-a + 3*b - 3*c + d)*(u*u*u)
            + (2*a - 5*b + 4*c - d)*(u*u)
            + (-a + c)*u
            + 2*b);
    }


    #region//方向与速度控制函数

    /// <summary>
    /// Rolls toward the positive angle from the input curve. TurnRight mirrors it with the negative
    /// angle. On the runway the stored next_anglez is reapplied unchanged.
    /// </summary>
    protected override void TurnLeft()
    {
        if (GameData.isGravityContrl)
        {
            tempRatio = GravityCtrlButton.ratiox;
        }
        else
        {
            tempRatio = JoyStickCtrlBt.ratiox;
        }
        wantedAnglez = GameManager.instance.curveCtrlX.Evaluate(tempRatio) * maxAnglez;
        if (!isOnRunway)
        {
            next_anglez = Mathf.LerpAngle(myTransform.eulerAngles.z, wantedAnglez, rotate_speed * GameManager.deltaTime);
        }

        myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y, next_anglez);
    }

    protected override void TurnRight()
    {
        if (GameData.isGravityContrl)
        {
            tempRatio = GravityCtrlButton.ratiox;
        }
        else
        {
            tempRatio = JoyStickCtrlBt.ratiox;
        }
        wantedAnglez = GameManager.instance.curveCtrlX.Evaluate(tempRatio) * maxAnglez;
        next_anglex = myTransform.eulerAngles.x;
        if (!isOnRunway)
        {
            next_anglez = Mathf.LerpAngle(transform.eulerAngles.z, -wantedAnglez, rotate_speed * GameManager.deltaTime);
        }

        myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y, next_anglez);


    }


    /// <summary>
    /// Sideways slide while steering, perpendicular to the segment. Speed is maxTranslateSpeed ×
    /// translateRatio × fly_speed × curve; with Init's 1 and 0.1, fly_speed 100 and a full curve
    /// value of 1, that is 10 units per second.
    /// </summary>
    private void UpdatePosition()
    {
        if (cursor > 0 && cursor < keyCount)
        {
            if (GameData.isGravityContrl)
            {
                tempRatio = GravityCtrlButton.ratiox;
            }
            else
            {
                tempRatio = JoyStickCtrlBt.ratiox;
            }


            currentTranslateSpeed = maxTranslateSpeed * translateRatio * fly_speed * GameManager.instance.curveCtrlX.Evaluate(tempRatio);
            direction = keyPoint[cursor] - Vector3.Lerp(keyPoint[cursor],
                keyPoint[cursor - 1], 0.75f);

            normalLeft = new Vector3(-direction.z, direction.y, direction.x).normalized;
            normalRight = new Vector3(direction.z, direction.y, -direction.x).normalized;
            if (isFloatEquel(-1, direct_control.x))
            {
                myTransform.position += currentTranslateSpeed * GameManager.deltaTime * normalLeft;
            }
            else if (isFloatEquel(1, direct_control.x))
            {
                myTransform.position += currentTranslateSpeed * GameManager.deltaTime * normalRight;
            }



        }
    }
    /// <summary>
    /// In ring mode, blends heading toward the segment direction and then restores pitch and roll,
    /// so only yaw changes. angleyLerpSpeed is 100 after Init, so any deltaTime above 0.01 makes
    /// the factor exceed 1; Quaternion.Lerp clamps it, and the blended heading is applied in full.
    /// </summary>
    protected override void UpdateAngley()
    {
        if (PlayingMethod.method == PlayingMethod.Method.BattlePassRing)
        {
            if (cursor > 0 && cursor < keyCount)
            {
                direction = myTransform.forward;
                direction = Vector3.Lerp(direction, wantedDirection, GameManager.deltaTime*directionLerpSpeed);
                float tempx = myTransform.eulerAngles.x;
                float tempz = myTransform.eulerAngles.z;


                Quaternion rot = myTransform.rotation;
                rot = Quaternion.Lerp(rot, Quaternion.LookRotation(direction), angleyLerpSpeed*GameManager.deltaTime);
                myTransform.rotation = rot;
                myTransform.eulerAngles = new Vector3(tempx, myTransform.eulerAngles.y, tempz);
            }
        }
        else
        {
            base.UpdateAngley();
        }
    }

    /// <summary>
    /// Yaw change per frame is the input curve value × turn_speed (40 after Init) × deltaTime,
    /// negated for left input. It is zeroed when turning toward the side flagged by PlaneBack, or
    /// when the nose is already more than maxAngleBetweenPlaneAndPath (40) from the segment, which
    /// blocks further yaw input in either direction.
    /// </summary>
    private void ControlAngley()
    {
        float sy = 0;
        if(GameData.isGravityContrl)
        {
            sy = GameManager.instance.curveCtrlX.Evaluate(GravityCtrlButton.ratiox) * turn_speed *GameManager.deltaTime;
        }else
        {
            sy = GameManager.instance.curveCtrlX.Evaluate(JoyStickCtrlBt.ratiox) * turn_speed*GameManager.deltaTime;
        }
        


        if (isFloatEquel(-1, direct_control.x))
        {
            sy = -sy;
        }

        if (isFloatEquel(-1, direct_control.x) && hasGetLeft)
        {
            sy = 0;
        }
        if (isFloatEquel(1, direct_control.x) && hasGetRight)
        {
            sy = 0;
        }
        if (cursor > 0 && cursor < keyCount)
        {
            pathDirection = keyPoint[cursor] - keyPoint[cursor - 1];
            if (Vector3.Angle(myTransform.forward, pathDirection) > maxAngleBetweenPlaneAndPath)
            {
                sy = 0;
            }
        }
        float tempy = myTransform.eulerAngles.y;
        tempy += sy;

        myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, tempy, myTransform.eulerAngles.z);
    }

    #endregion


    /// <summary>
    /// 重置飞机状态
    /// </summary>
    public void Reset()
    {
        gameObject.SetActiveRecursively(true);
        transform.position = originPos;
        transform.eulerAngles = originAngle;
        base.Init();
        Init();
        fly_speed = 0;
        showSpeed = 0;
        hasSetOriginSpeed = false;
        
    }

}
