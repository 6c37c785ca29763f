/*
 * Declares the game's shared enumerations as plain integer-backed types with no behaviour of their
 * own. Most start at zero and count up by position. Several pin a base such as 1000, 5000 or 10000
 * and let later members follow one by one, so a member's number depends on where it sits. Several
 * end in a Max member equal to the count of members before it. Two pairs repeat the same member
 * layout, so their values line up.
 */
using UnityEngine;
using System;

/// <summary>
/// Members take 0, 1 and 2 in declared order, so a field of this type that is never set reads as
/// Far.
/// </summary>
public enum AimPrecision
{
    Far,
    Mid,
    Near
}


public enum CONTROL_TYPE
{
    TEXTONLY,
    IMGONLY
}

public enum CameraMode
{
    Free,
    Player,
    Movie
}

public enum Camera_Type
{
    None,
    Perspective,
    Orthographic
}

/// <summary>
/// Undefined is pinned to 0, so a defaulted field reads as Undefined, and Float through Array take
/// 1 to 4.
/// </summary>
public enum ConfigDataType
{
    Undefined = 0,
    Float,
    String,
    Table,
    Array,
}

public enum ConfigType
{
    Undefined = 0,
    JS,
}

public enum DifficultType
{
    Normal,
    Hard,
}


public enum EACTIVE_REWARD_TYPE
{
    None,
    Item,
    Car,
    Character,
    Currency,
}

public enum EANIM_BOX_TYPE
{
    None,
    Flash,
    Fade
}

/// <summary>
/// Every member has an explicit value, so inserting or reordering lines does not renumber the
/// others.
/// </summary>
public enum EAchvDataType
{
    DT_None             = 0,
    DT_Victor           = 1,    //胜负
    DT_CoinPick         = 2,    //金币拾取数量
    DT_CoinPay          = 3,    //金币支出数量
    DT_UnlockCarCnt     = 4,    //解锁车辆数
    DT_ChestPick        = 5,    //宝箱拾取数量
    DT_N2OPick          = 6,    //N2O拾取数量
    DT_UseShadowCnt     = 7,    //使用隐身次数
    DT_UseMissileCnt    = 8,    //使用导弹次数
    DT_UnlockRoleCnt    = 9,    //解锁角色数
    DT_DiamondPay       = 10,   //钻石支出
}

/// <summary>
/// Same member names and order as ETaskState: both run from State_Unknow 0 to State_Accepted 4, so
/// an int cast between the two keeps the state.
/// </summary>
public enum EAchvState
{
    State_Unknow,
    State_Lock,
    State_Unlock,
    State_Finish,
    State_Accepted
}

public enum EAdditionReward
{
    AR_None             = 0,
    AR_GoldCoin         = 1,   //金币
    AR_Diamond          = 2,   //钻石
    AR_Chest            = 3,   //宝箱 *abandon
    AR_Prop             = 4,   //道具拾取次数上限
}

/// <summary>
/// None sits at 10000 and StartARoundCamera at 10001; a member added after it would take 10002.
/// </summary>
public enum EAnimCamera_Type
{
    None            =   10000,
    StartARoundCamera=  10001,
}
public enum EBUY_ITEM_TYPE
{
    BuChong		        = 0,    //道具不足，补充
    BuChongJinBi	    = 1,    //钱不够，补充金币
    JieSuo		        = 2,    //解锁角色
    LiJiTiYan           = 3, 	//解锁车辆，立即体验
    WoYaoGouMai         = 4, 	//购买车辆，我要购买
    WoYaoJieSuo         = 5, 	//我要解锁
    WoYaoShengJi        = 6, 	//我要升级
    BuChongZuanShi      = 7, 	//补充钻石
}

/// <summary>
/// Max is 5, the number of members before it including None, so it fits as an array length or loop
/// bound; adding an effect before Max raises it.
/// </summary>
public enum ECAR_EFFECT_TYPE
{
    None,
    SpeedUp,        //加速
    SceneSpeedUp,   //场景加速
    SmallJet,       //点火器
    GetMoney,       //金币获得增幅
    Max
}

/// <summary>
/// Values rise from None 0 through D_Level 1 to A_Level 4, so numeric comparisons order the levels
/// from D up to A.
/// </summary>
public enum ECAR_LEVEL
{
    None,
    D_Level,
    C_Level,
    B_Level,
    A_Level
}

public enum ECarAttr
{
    CarMaxSpeed     = 1,
    CarTurbo        = 2,
    CarAcc          = 3,
}

public enum ECharacterState
{
    CS_None,
    CS_Lock,            //未解锁
    CS_Unlock,          //未被选中
}


public enum EConnectState
{
    Waiting,
    Fail,
    Succeed,
};


/// <summary>
/// None is 0, FeiTingIdle to FeiTingShangYao take 1 to 11, and Max is 12, one more than the last
/// animation.
/// </summary>
public enum ECraftAnim
{

    None = 0,

    FeiTingIdle,
    FeiTingZhaFei,
    FeiTingChuiQi,
    FeiTingZhen,
    FeiTingUp,
    FeiTingDown,
    FeiTingTurnLeft,
    FeiTingTurnRight,
    FeiTingXuanZhuan,
    FeiTingSpeedup,
    FeiTingShangYao,

    Max
};

public enum ECurrencyType
{
    CT_None         = 0,
    CT_GoldCoin	    = 1,        //金币
    CT_Diamond      = 2,        //钻石
}

public enum EDIT_TYPE
{
    Normal = 0, //同时支持数字和字母
    Login = 1,  //同时支持数字和字母
    NickyName = 2  //同时支持数字和字母
}

public enum EDisconnectReason
{
    None,
    Self,	//本地玩家主动发起断线
    Host,	//主机强制断线
    ChangeServer = 3,   //客户端据此重连到新的服务器
};

/// <summary>
/// Only None and LocalReflect are pinned, at 1000 and 1001; Revert_LocalReflect to Fog follow as
/// 1002 to 1006, so inserting a member shifts every later one.
/// </summary>
public enum EEnviromentType
{
    None			 = 1000,
    LocalReflect	 = 1001,
    Revert_LocalReflect,
    SkyBox			,
    BlendSkyBox		,
    Ambient			,
    Fog				,
};

/// <summary>
/// Counting starts at BlueFleet 1, so PurpleFleet is 4 and a defaulted field holds 0, which names
/// no fleet.
/// </summary>
public enum EFleetNumber
{
	BlueFleet = 1,
	GreenFleet,
	OrangeFleet,
	PurpleFleet
}

/// <summary>
/// None is 10000 and the five meals follow as 10001 to 10005.
/// </summary>
public enum EGOLD_MEAL
{
    None = 10000,
    GOLD_MEAL_A,
    GOLD_MEAL_B,
    GOLD_MEAL_C,
    GOLD_MEAL_D,
    GOLD_MEAL_E,
}

/// <summary>
/// Implicit numbering runs from NotPlaying 0 to AnyMode 15. NormalSpeed, Survival and Eliminate are
/// 9, 10 and 11 here but 1, 2 and 3 in EMATCH_TYPE, so converting between the two needs a mapping
/// by name, not an int cast.
/// </summary>
public enum EGameCtrlMode
{   
    NotPlaying,

    Speed,  //单机速度赛
    Item,	//单机道具赛

    //任务
    Task,   //单机任务赛

    LANSpeed,	//局域网速度赛
    LANItem,	//局域网道具赛
    OnlineTask,	//联机任务赛

    //单机~~~~~~~
    //局域网匹配0机器人
    SingleSpeed,//单机匿名赛・速度赛
    SingleItem,	//单机匿名赛・道具赛

    NormalSpeed,//大厅匿名赛・速度赛
    Survival,   //大厅匿名赛・钻石赛
    Eliminate,  //大厅匿名赛・淘汰赛

    Tutorial,   //单机教学赛

    Rank,       //奖牌排位赛
    Gold,       //金牌排位赛

    AnyMode,     //终极模式
}

public enum EGameCtrlNotify
{
	RaceStart,
	PlayerFinish,
	RaceOver,
//以下是剧场需要的
	GameOver,
	FinishRace,
	RaceCountDown
}

/// <summary>
/// Max equals 5, the count of keys before it including None; EScreenKey also ends at 5 but swaps
/// Back and Accelerate, so the two enums cannot be cast into each other.
/// </summary>
public enum EGameKey
{
    //按键
    None,
    Left,
    Right,
    Accelerate,
    Back,

    //数量
    Max
}

public enum EGameMode
{
	None		,
	Standalone	,
	Online		,
}

public enum EGemState
{
    //宝石状态
    State_Unknow,
    State_Lock,
    State_Unlock
}

public enum EGlobalScreenEffect
{
    WindLine,
    ReverseIcon,
    SmallMapBg,

    Max
}

/// <summary>
/// Three numbered blocks: gem meals A to H take 10001 to 10008, gift meals A to D take 20001 to
/// 20004, and the two other actions are 30001 and 30002. Each block can grow without touching the
/// others.
/// </summary>
public enum EIAPAction
{
   //钻石礼包

    PurchaseGem_Meal_A = 10001,
    PurchaseGem_Meal_B,
    PurchaseGem_Meal_C,
    PurchaseGem_Meal_D,
    PurchaseGem_Meal_E,
    PurchaseGem_Meal_F,
    PurchaseGem_Meal_G,
    PurchaseGem_Meal_H,

    //道具礼包

    PurchaseGift_Meal_A = 20001,
    PurchaseGift_Meal_B,
    PurchaseGift_Meal_C,
    PurchaseGift_Meal_D,

    //其他
    PurchaseOther_UnlockAll = 30001,
    PurchaseOther_DoubleReward = 30002,
}

/// <summary>
/// Regular is 1000 with Regular_A to Regular_C at 1001 to 1003, and Dynamic is pinned separately at
/// 2000.
/// </summary>
public enum EIAPCODE_TYPE
{
    //固定计费点(公有限制次数)
    Regular = 1000,
    Regular_A = 1001,
    Regular_B,
    Regular_C,


    //动态计费点
    Dynamic = 2000,
}

public enum EInputKey
{
    //按键
    None,
    Left,
    Right,
    Up,
    Down,
    //数量
    Max
}

public enum ELENS_STATE
{
    Normal,
    SuiDao,
    Shadow,
}

public enum EMATCH_TYPE
{
    None,           //无
    NormalSpeed,    //速度赛
    Survival,       //钻石赛
    Eliminate,      //淘汰赛
    Against,  //对战

}

public enum ENEXT_MATCH_TYPE
{
    Career,         //生涯|
    Quick,          //速度赛
    Rank,           //排位赛
    Gold,           //黄金赛
}
public enum ENetPacketState
{
	Unready = 0, //协议未准备好
	Ready	= 1, //协议已准备好
}

public enum EPlatform
{
    Win,
    Web,
    Android
}

/// <summary>
/// Each member is a distinct bit, so members can be combined with bitwise OR and tested with AND;
/// for example, Common | Prop is 0x05. With no Flags attribute, ToString on such a combination
/// prints the number.
/// </summary>
public enum EPreLoadType
{
    Common = 0x01,
    Speed  = 0x02,
    Prop   = 0x04,
    Task   = 0x08
}

/// <summary>
/// All four members share the value 20000, so they compare equal to each other, and turning 20000
/// back into a name can yield any of them.
/// </summary>
public enum EPropertyPrice
{
    PricePropAcc    = 20000,
    PricePropAttack = 20000,
    PricePropShadow = 20000,
    PricePropShield = 20000,
}

public enum EPropertyType
{
    PropAcc    = 1,
    PropAttack = 2,
    PropShadow = 3,
    PropShield = 4,
    PropChest  = 5,
    PropAny    = 6
}

public enum EPurchaseItemType
{
    //购物车中物品的类型，方便指引显示不同的图片
    None    = 0,    //不显示图片
    Money   = 1,    //显示金币
    Item    = 2,    //显示道具
    Level   = 3,    //显示用于升级的车
}

public enum ERANDOM_ITEM_TYPE
{
    Acc,            //加速道具
    Money,          //金币
    Hinder,         //障碍物道具
    Chest,          //宝箱
}

/// <summary>
/// Explicit values run from 10000 to 10006; Acc through Shield are the values of PropAcc through
/// PropShield in EPropertyType plus 10000.
/// </summary>
public enum ERewardItemType
{
    None            = 10000,
    Acc             = 10001,
    Missile         = 10002,
    Shadow          = 10003,
    Shield          = 10004,
    Gold            = 10005,
    Gem             = 10006
}

/// <summary>
/// SkyBox is 10001, and Ambient, Fog and Weather follow as 10002 to 10004.
/// </summary>
public enum ESCENE_EFFECT
{
    SkyBox  = 10001,
    Ambient ,
    Fog     ,
    Weather ,
}
public enum ESCENE_EFFECT_CONTROL_TYPE
{
    All,
    Weather     ,
    SecenEffect ,
};

public enum ESCENE_EFFECT_TYPE
{
	Static   =1,  //静态
	Activity =2,  //动态
};

/// <summary>
/// Share_Career is 1000 and the rest follow as 1001 to 1003.
/// </summary>
public enum ESHARE_POS
{
    Share_Career = 1000,   //生涯赛
    Share_Gold,           //金牌赛
    Share_Quick ,         //速度赛
    Share_Rank            //排位赛
}

/// <summary>
/// Values run from CLICK_EASY 0 to PLAYER_RANK_MATCH 6, then continue past the divider from
/// NO_CONFIRM 7 to NO_CONFIRM_CARBAG 10.
/// </summary>
public enum ESWITCH_ACTION
{	
	CLICK_EASY = 0,
	SHOW_ANIM,
	REMIND_SMS,
	ORDER_IN_BEGINNER,
	ORDER_IN_ITEM_GIFT,
	ORDER_IN_NEW_CAR,
	PLAYER_RANK_MATCH,
	//-------------------------------
	NO_CONFIRM,
	NO_CONFIRM_BEGINNER,
	NO_CONFIRM_ITEMBAG,
	NO_CONFIRM_CARBAG,
}

public enum EScreenEffectLife
{
    Alway,
    LimitTime,
}

public enum EScreenKey
{
    //按键
    None,
    Left,
    Right,
    Back,
    Accelerate,

    //数量
    Max
}

public enum ESkillType
{
    ST_None = 0,
    ST_GoldAdd,         //金币获得增幅
    ST_AccelerAdd,      //加速增幅
    ST_MisTimeAdd,      //导弹持续时间增幅
    ST_ShadowTimeAdd,   //影子持续时间增幅
    ST_CrashAdd,        //撞毁提升
    ST_N2OTimeAdd,      //星星持续时间增幅
    ST_FreeProp,        //免费道具
    ST_MaxSpeedAdd,     //最大速度提升
}

public enum ESndBgMusic
{
    None,
    MainMenu,
    Music1,
    Music2,
    Music3,
    Boss,

    Max
}

public enum ESndCharacterSound
{
    None,
    Gin,
    Lize,
    Sin,
    Bing,
    Wolf,
    Bugdy,

    Max
}

/// <summary>
/// Members are numbered by position, from None 0 to Begin_Go 29, with Max at 30; inserting a sound
/// into any group renumbers every sound after it, Max included.
/// </summary>
public enum ESndGameSound
{
    None,
    Drift,          //漂移
    ResetTag,       //重置标志
    Finish,         //完赛
    NotFinish,      //未完赛
    BeginCountDown_Ding,//倒计时-叮
    BeginCountDown_Over,//倒计时-结束
    FinishCountDown_Ding,//倒计时-叮
    FinishCountDown_Over,//倒计时-结束
    TaskBeginTips,  //任务开始提示
    TaskSucceed,    //任务完成

    //车声
    EngineD,        //D引擎
    EngineC,        //C引擎
    EngineB,        //B引擎
    EngineA,        //A引擎
    SpeedUp,        //加速
    SceneSpeedUp,   //场景加速
    SmallJet,       //点火器
    Collided,       //碰撞

    //拾取声
    PickProp,       //拾取
    Prop_BaoZha,
    Prop_BeiMiaoZhun,
    Prop_DunPai,
    Prop_FeiDanFaShe,
    Prop_Shadow,

    DestroyHinder,  //摧毁障碍

    //开始倒数 Win & Anroid
    Begin_Three,
    Begin_Two,
    Begin_One,
    Begin_Go,

    Max                
}

/// <summary>
/// Max is 11, one more than Purchase.
/// </summary>
public enum ESndUiSound
{
    None,
    ButtonClick,
    MainButtonClick,
    ReturnClick,
    Select,
    BeginMatch,         //开始比赛

    //反馈音
    Disable,            //不可选状态
    OK,                 //是
    Cancel,             //否
    GetReward,          //领取奖励

    //金币购买界面滑过yes时的音效
    Purchase,

    Max
}

/// <summary>
/// Only DT_None is pinned; the rest count on, so DT_Match_Victor is 1, DT_Special_FTT is 6 and
/// DT_Currency_Get is 9.
/// </summary>
public enum ETaskDataType
{
    DT_None     = 0,
    DT_Match_Victor,    //联赛胜利|
    DT_Match_Join,      //联赛参赛|
    DT_Item_Buy,        //购买道具|
    DT_Item_Use,        //使用道具|
    DT_Upgrade_Car,     //升级车辆|
    DT_Special_FTT,     //战一之战
    DT_Currency_Buy,    //购买货币
    DT_Currency_Use,    //使用货币
    DT_Currency_Get,    //获得货币
}

public enum ETaskState
{
    State_Unknow,
    State_Lock,
    State_Unlock,
    State_Finish,
    State_Accepted
}

public enum EToastType
{
    Top = 1,
    Mid,
    Bot
};

/// <summary>
/// Every step is numbered explicitly from 1 to 27 except 4, so adding one to StepFirstRaceTalk3
/// gives a value that names no step.
/// </summary>
public enum ETutorialStep
{
    //任务
    StepFirstRaceTalk1    = 1,    //握方向盘技巧讲解1
    StepFirstRaceTalk2    = 2,    //握方向盘技巧讲解2
    StepFirstRaceTalk3    = 3,    //握方向盘技巧讲解3

    StepFirstRaceDirection= 5,    //完成转弯任务
    StepFirstRaceAcc      = 6,    //加速道具指
    StepFirstRaceAttack   = 7,    //导弹道具教学
    StepFirstRaceShadow   = 8,    //隐身道具教学
    StepFirstRaceShield   = 9,    //防护道具教学

    StepFirstRaceExitTalk = 10,   //退出提示
    StepFirstRaceExitClick= 11,   //退出

    StepHomeTalkCarShop   = 12,   //首页提示去买车
    StepHomeClickCarShop  = 13,   //首页提示点击买车
    StepCarShopTalk       = 14,   //买车界面提示文字
    StepCarShopBuy        = 15,   //购买
    StepCarShopSelectTalk = 16,   //选择提示文字
    StepCarShopSelectCar  = 17,   //选择界面文字

    StepHomeTalkStroy     = 18,   //赛事提示开始剧情赛
    StepHomeClickStroy    = 19,   //赛事提示点击剧情赛
    StepStroyTalk         = 20,   //提示赛事开始比赛
    StepStroyBattle       = 21,   //赛事开始比赛

    StepCareerTalk        = 22,   //赛事结束提示继续赛事
    StepCareerGoOn        = 23,   //继续赛事

    StepRaceReadyTalk1    = 24,   //准备赛道指引文字1
    StepRaceReadyTalk2    = 25,   //准备赛道指引文字2
    StepRaceReadyBegin    = 26,   //准备赛道进行游戏
    StepTutorialEnd       = 27    //教学赛结束
}

public enum EUITexAlign_H
{
    Left,
    Right,
    Center
}

public enum EUITexAlign_V
{
    Top,
    Bottom,
    Center
}

public enum EUITexDrawType
{
    Normal,
    Stretch,
    ScaleToFit,
    ScaleToFitHeight
}

public enum EUM_BtnClickType
{
	LeftClick = 0,
	RightClick = 1,
	LeftDoubleClick = 2
};


/// <summary>
/// Same values as EUnityMouseBtn, matching the 0, 1 and 2 button indices that Unity's
/// Input.GetMouseButton takes.
/// </summary>
public enum EUM_MouseButton
{
	Left	= 0, 
	Right	= 1, 
	Middle	= 2
};

public enum EUnityMouseBtn
{
    Left	= 0, 
    Right	= 1, 
    Middle	= 2
};

/// <summary>
/// Max is 5, the count of shader kinds before it.
/// </summary>
public enum EUnityTexShader
{
    Normal,                     //正常的Shader
    AlphaBlend,                 //AlphaBlend（去掉顶点色中的Alpha）
    AlphaBlend_VertexAlpha,     //AlphaBlend+VertexAlpha色（保留顶点色中的Alpha） 
    AlphaBlend_VertexColor,     //AlphaBlend+vertexColor
    Additive,                   //精灵叠加
    Max
}

/// <summary>
/// Rain is the only member, pinned at 1001; a defaulted field holds 0, which names no member, and
/// the same holds for EffectCameraEffectType below.
/// </summary>
public enum EWEATHER_TYPE
{
	Rain = 1001,
};

public enum EWHEEL_POS
{
    FRONT	= 0,
    REAR	= 1,
    LEFT	= 2,
    RIGHT	= 3
};

	
/// <summary>
/// Implicit values run from EAT_None 0 to EAT_PlayerPet 8.
/// </summary>
public enum EffecctActorType
{
	 EAT_None = 0,
	 EAT_SceneEffect,
	 EAT_ScreenBillBoard,
	 EAT_ScreenEffect,
	 EAT_RunTimeObject,
	 EAT_PlayerCraft,
	 EAT_PlayerCharacter,
	EAT_SceneObject , 
        EAT_PlayerPet ,
};

public enum EffectCameraEffectType
{
	ECET_SpeedUp = 1    //加速摄像机效果
}


//============= C2G少数据包 ===============

public enum C2G
{
    /// <summary>
    /// Every code is an offset from BEGIN 5000, so moving BEGIN shifts them all. Offsets 9, 10 and
    /// 13 have no member, and END is 5016, one past the highest code, 5015.
    /// </summary>
    BEGIN					 = 5000,
    SERVER_INFO                     = BEGIN + 1,	//获取最优服务器IP
    UPLOAD_SCORE					 = BEGIN + 2,	//玩家奖牌升级
    TOP_LIST                     = BEGIN + 3,	//获取排行榜信息
    GET_LOTTERY_CHEST_INFO	 = BEGIN + 4,	//获取手气不错丰厚宝箱信息
    OPEN_LOTTERY_CHEST		 = BEGIN + 5,	//请求领取手气不错丰厚宝箱奖励
    COLLECT_USER_DATA			 = BEGIN + 6,	//玩家信息采集
    GET_RANK_INFO                 = BEGIN + 7,	//获得排名统计数值
    GET_CLIENT_SWITCH			 = BEGIN + 8,	//客户端开关
    UPLOAD_CHEST				 = BEGIN + 11,	//客户端开宝箱数据
    UPLOAD_IAP_ACTION			 = BEGIN + 12,	//客户端发送IAP
    C2G_GET_RAID_INFO			 = BEGIN + 14,	//猎枭号战斗信息
    C2G_GET_RANK_WINNER_LIST	 = BEGIN + 15,//获取大奖领奖名单（仅用于rank模式）
    END                           = BEGIN + 16
}

public enum CGMKeys
{
    None = 0,
    /// <summary>
    /// PlayerDataFormat is pinned at 23688, and PlayerSaver to RankKey follow as 23689 to 23692.
    /// </summary>
    PlayerDataFormat = 23688,
    PlayerSaver,
    PlayerKeyFormat,
    PlayerKey,
    RankKey,
}

//================= END ====================
