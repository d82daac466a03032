/// <summary>
/// Command codes exchanged with the server, so each value must match the server's and renumbering
/// one breaks that request. Each feature owns a block of a thousand: 1000 player, 2000 heroes, 3000
/// bag and shop, 4000 stages, and so on up to 21000 world boss. Sub-features take a hundred inside
/// a block, such as 4100 tavern and treasures, 4200 the well, 18100 friend chat, 18200 friend
/// energy and 18300 friend duels. Blocks are not declared in numeric order (11000, then 13000, then
/// 12000; 19000 comes last). Inside a block codes are not always ascending: 2013 precedes 2012 and
/// 2011, 3013 sits between 3004 and 3005, and 4006 sits between 4001 and 4004. Before adding a
/// code, scan the whole block for a free number; 2008, 2010, 15024, 15025 and 15028 are unused
/// here. The compiler accepts two constants with the same value, so a duplicate would go unnoticed
/// and make two commands indistinguishable by code.
/// </summary>
public static class CMDs {
	//登录协议
	public const int LOGIN = 100;
	//心跳包
	public const int HEART_BEAT = 101;
	//重登录
	public const int RELOGIN = 201;

	//角色
	//角色创建
	public const int PLAYER_CREATION = 1000;
	//角色详细
	public const int PLAYER_DETAIL = 1001;
	//角色改名
	public const int PLAYER_CHANGE_NAME = 1002;
	//角色修改头像
	public const int PLAYER_CHANGE_ICON = 1003;
	//查询对手
	public const int QUERY_COMPETITRO = 1004;
	//请求玩家属性
	public const int QUERY_PLAYER_ATTRIBUTE = 1005;
	//请求玩家代币
	public const int GET_PLAYER_TOKEN = 1006;
	//请求完成的引导数
	public const int GET_FINISH_GUIDE = 1007;
	//上报完成的引导数
	public const int REQUEST_FINISH_GUIDE = 1008;

	//卡组
	//英雄列表
	public const int GET_HEROLIST = 2000;
	//技能升级
	public const int UPDATE_SKILL = 2001;
	//英雄进阶
	public const int UPDATE_HERO_QUALITY = 2002;
	//英雄升星
	public const int UPDATE_HERO_STAR = 2003;
	//召唤英雄
	public const int CALL_HERO = 2004;
	//分解英雄
	public const int RESOLVE_HERO = 2005;
	//穿戴装备
	public const int WEAR_EQUIPMENT = 2006;
	//装备圣器
	public const int EQUIPMENT_SAGECRAFT = 2007;
	//保存防守布阵
	public const int SAVE_DEFEND_TEAM = 2009;
	//查看图鉴
	public const int VIEW_HANDBOOK = 2013;
	//购买头像
	public const int HERO_BUY_AVATAR = 2012;
	//更换头像
	public const int HERO_CHANGE_AVATAR = 2011;

	//背包、商店
	//背包数据
	public const int GET_BAGDATA = 3000;
	//使用道具
	public const int USE_BAG_ITEM = 3001;
	//打造装备
	public const int EQUIP_COMPOSE = 3002;
	//购买商城道具
	public const int BUY_SHOP_ITEM = 3003;
	//卖出背包道具
	public const int SELL_BAG_ITEM = 3004;
	//批量出售背包道具
	public const int SELL_MULTIPLE_ITEM = 3013;
	//更新背包道具
	public const int UPDATE_BAG_ITEM = 3005;
	//使用英雄宝箱
	public const int USE_HERO_ITEM = 3006;
	//进入祭坛
	public const int OPEN_ALTAR = 3007;
	//使用祭坛
	public const int USE_ALTAR = 3008;
	//进入商店
	public const int OPEN_SHOP = 3009;
	//重置商店
	public const int RESET_SHOP = 3010;
	//合成装备
	public const int COMPOSE_ITEM = 3011;
	//购买道具
	public const int BUY_ITEM = 3012;
	//批量购买道具
	public const int BUY_MULTI_ITEMS = 3014;
	//刷新隐藏商品数据
	public const int HIDDEN_REWARD = 3015;

	//关卡		
	//初始化
	public const int GET_STAGE_DATA = 4000;
	//关卡进度改变
	public const int UPDATE_CHAPTER_DATA = 4001;
	//关卡进度改变
	public const int UPDATE_STAGE_LEVEL_DATA = 4006;
	//获得地图奖励
	public const int GET_STAGE_REWARDS = 4004;
	//战斗开始
	public const int BATTLE_START = 4002;
	//战斗结束
	public const int BATTLE_END = 4003;
	//重置战局
	public const int RESET_STAGE_LEVEL = 4007;
	//扫荡关卡
	public const int SWEPT_STAGE_LEVEL = 4005;
	//扫荡章节
	public const int SWEPT_ALLSTAGE_LEVEL = 4009;
	//战难评估反馈
	public const int BATTLE_VALIDATE = 4008;

	//神秘酒馆
	//进入酒馆
	public const int LUCK_TAVERN_ENTER = 4100;
	//购买次数
	public const int LUCK_TAVERN_BUY_TIME = 4101;
	//抽卡
	public const int LUCK_TAVERN_REWARD = 4102;
	//进入聚宝盆
	public const int TREASURES_ENTER = 4103;
	//购买次数
	public const int TREASURES_BUY_TIME = 4104;
	//抽卡
	public const int TREASURES_REWARD = 4105;

	//精灵之井
	//进入精灵之井
	public const int ELFTREASURES_ENTER = 4200;
	//购买次数
	public const int ELFTREASURES_RESET = 4201;
	//抽卡
	public const int ELFTREASURES_BUY = 4202;
	//查看可掉落道具
	public const int ELFTREASURES_MAYDORP = 4203;

	//暗光神领主
	//进入
	public const int CRUSADE_CHECK = 11000;
	//重置挑战
	public const int CRUSADE_RESET = 11001;
	//挑战对手
	public const int CRUSADE_ENEMY = 11002;
	//开始
	public const int CRUSADE_START = 11003;
	//胜利
	public const int CRUSADE_END = 11004;
	//开宝箱
	public const int CRUSADE_CHEST = 11005;
	//暗光遗迹复活
	public const int CRUSADE_RESURGE = 11006;
	//扫荡楼层
	public const int CRUSADE_SWEPT = 11007;

	//无尽之路
	//检查
	public const int INFINITEROAD_CHECK = 13000;
	//选择
	public const int INFINITEROAD_CHOOSE = 13001;
	//开始
	public const int INFINITEROAD_START = 13002;
	//结束
	public const int INFINITEROAD_END = 13003;
	//领取最终海量奖励
	public const int INFINITEROAD_FINALREWARD = 13004;
	//扫荡一次
	public const int INFINITEROAD_SWEPTONCE = 13005;
	//扫荡至最大层
	public const int INFINITEROAD_SWEPTALL = 13006;
	//重置当前层数
	public const int INFINITEROAD_RESET = 13007;

	//排行榜
	//战力排行榜
	public const int RANK_COMBAT = 12000;
	//竞技场排行榜
	public const int RANK_COMPETE = 12001;
	//等级排行榜
	public const int RANK_PLAYER_LEVEL = 12002;
    //公会排行榜
    public const int RANK_UNION = 12003;
    //无尽之路排行榜
    public const int RANK_ENDLESS = 12004;
    //圣域争霸排行榜
    public const int RANK_RELIC = 12005;

	//任务
	//请求主线任务
	public const int MAIN_TASK = 5000;
	//请求每日任务
	public const int DAILY_TASK = 5001;
	//获得主线任务奖励
	public const int MAIN_TASK_REWARD = 5002;
	//获得每日任务奖励
	public const int DAILY_TASK_REWARD = 5003;

	//商城
	//打开购买金币窗口
	public const int OPEN_BUY_COIN = 6001;
	//购买金币
	public const int BUY_COIN = 6002;
	//打开购买体力窗口
	public const int OPEN_BUY_ENERGY = 6003;
	//购买体力
	public const int BUY_ENERGY = 6004;
	//查看購買挑戰次數資訊
	public const int VIEW_BUY_CHALLENGE = 6005;
	//购买挑战次数
	public const int BUY_CHALLENGE = 6006;

	//聊天
	//刷新聊天
	public const int CHAT_REFRESH = 14000;
	//发送聊天
	public const int CHAT_SEND = 14001;
	//获取头上跑马灯
	public const int GET_MARQUEE = 14002;

	//充值
	//更新充值配置
	public const int GET_RECHARGE_ITEMS = 7000;
	//获得订单号
	public const int GET_ORDER = 7001;
	//提交订单号
	public const int COMMIT_ORDER = 7002;
	//重新请求订单号
	public const int UPDATE_ORDER = 7003;
	//运营那边直冲时 请求元宝
	public const int DIRECTLY_RECHARGE = 7004;
	//提交苹果订单验证
	public const int APPSTORE_COMMIT = 7100;

	//邮箱
	//邮件列表
	public const int OPEN_MAIL = 8000;
	//阅读邮件
	public const int READ_MAIL = 8001;
	//领取奖励
	public const int GET_MAIL_REWARD = 8002;

	//其它
	//CDKEY
	public const int CDKEY = 9000;

	//签到
	//签到主界面
	public const int OPEN_SIGN = 9001;
	//签到
	public const int SIGN = 9002;
	//补签
	public const int RETROACTIVE = 9003;

	//竞技场
	//请求玩家竞技场详细数据
	public const int PLAYER_COMPETE_INFO = 10000;
	//创建防守队伍
	public const int CREATE_DEFEND_TEAM = 10001;
	//请求竞技场排名
	public const int COMPETE_RANK = 10002;
	//请求可挑战玩家列表
	public const int CHALLENGE_PLATERLIST = 10003;
	//请求防守记录
	public const int DEFEND_LOG = 10004;
	//发起挑战
	public const int REQUEST_CHALLENGE = 10005;
	//通知挑战结算
	public const int CHALLENGE_RESULT = 10006;
	//发起复仇
	public const int REQUEST_REVENGE = 10007;
	//查看复仇结算
	public const int REVENGE_RESULT = 10008;

	//公会
	//公会信息
	public const int SOCIALITY_INFO = 15000;
	//公会列表
	public const int SOCIALITY_LIST = 15001;
	//创建公会
	public const int SOCIALITY_CREATE = 15002;
	//申请列表
	public const int SOCIALITY_APPLY_LIST = 15003;
	//申请公会
	public const int SOCIALITY_APPLY = 15004;
	//撤销申请
	public const int SOCIALITY_APPLY_CANCEL = 15005;
	//同意申请
	public const int SOCIALITY_APPLY_AGREE = 15006;
	//拒绝申请
	public const int SOCIALITY_APPLY_REJECT = 15007;
	//离开公会
	public const int SOCIALITY_QUIT = 15008;
	//贡献
	public const int SOCIALITY_DONATE = 15009;
	//成员列表
	public const int SOCIALITY_MEMBER_LIST = 15010;
	//成员任命
	public const int SOCIALITY_MEMBER_APPPOINT = 15011;
	//成员开除
	public const int SOCIALITY_MEMBER_DISMISS = 15012;
	//批准条件
	public const int SOCIALITY_MODIFY_CONDITION = 15013;
	//修改布告
	public const int SOCIALITY_MODIFY_NOTICE = 15014;
	//查看日志
	public const int SOCIALITY_DAILY_LOG = 15015;
	//公会商店
	public const int SOCIALITY_SHOP = 15016;
	//商店购买
	public const int SOCIALITY_SHOP_BUY = 15017;
	//商店刷新
	public const int SOCIALITY_SHOP_RESET = 15018;

	//升级公会
	public const int SOCIALITY_UPLEVEL = 15019;
	//科技信息
	public const int SOCIALITY_TECHNOLOGY = 15020;
	//研究科技
	public const int SOCIALITY_TECHNOLOGY_RESEARCH = 15021;
	//习得科技
	public const int SOCIALITY_TECHNOLOGY_LEARN = 15022;
	//推荐公会
	public const int SOCIALITY_FIND = 15023;
	//公会抽奖
	public const int SOCIALITY_LOTTERY = 15026;
	//公会资产
	public const int SOCIALITY_ASSETS = 15027;
	//公会改名
	public const int SOCIALITY_RENAME = 15029;
	//快速查看公会信息
	public const int SOCIALITY_VIEW = 15030;
	//查看其他公会科技等级
	public const int SOCIALITY_OTHER_TECHNOLOGY = 15031;

    //圣域争霸
    //请求当前防守对象
    public const int VIEW_RELIC_DEFEND = 16000;
    //请求防守对象是否被其他玩家选择
    public const int JOIN_RELIC_DEFEND = 16001;
	//查看防守对象队伍
	public const int VIEW_RELIC_TEAM = 16002;
	//发起扫荡
	public const int VIEW_RELIC_BATTLE_INFO = 16003;
	//终止扫荡
	public const int RELIC_BACK_CASTLE = 16004;
	//恢复扫荡队伍
	public const int RELIC_RECOVERY_HERO = 16005;
	//扫荡结束
	public const int RELIC_BATTLE_END = 16006;
	//退出战场获得免死令牌
	public const int RELIC_GET_IMMORTAL_SHIELD = 16007;
	//复活战场内防守队伍
	public const int RELIC_REBIRTH_TEAM = 16008;
	//获得扫荡日志
	public const int RELIC_BATTLE_LOG = 16009;
	//塔攻击信息
	public const int RELIC_ATTACK_TOWER = 16010;
	//塔攻击结果
	public const int RELIC_ATTACK_TOWER_RESULT = 16011;
	//妖仙信息
	public const int RELIC_ATTACK_MONSTER = 16012;
	//妖仙结果
	public const int RELIC_ATTACK_MONSTER_RESULT = 16013;
	//肉山信息
	public const int RELIC_ATTACK_ROUSHAN = 16014;
	//肉山结果
	public const int RELIC_ATTACK_ROUSHAN_RESULT = 16015;
	//排行榜
	public const int RELIC_KILL_RANK = 16016;
	//封印
	public const int RELIC_RUNE_LOCK = 16017;

	//充值活动
	//活动信息
	public const int RECHARGE_ACTIVITIES_INFO = 17000;
	//领取活动奖励(参数:活动ID)
	public const int RECHARGE_ACTIVITIES_GIFT = 17001;
	//借用抽卡(参数:活动ID)
	public const int RECHARGE_LOTTERY = 17002;
	//每周商品
	public const int WEEK_GOODS = 17003;

	//好友
	//好友列表
	public const int FRIEND_LIST = 18000;
	//推荐好友列表
	public const int FRIEND_RECOMMOND_LIST = 18001;
	//搜索好友
	public const int FRIEND_SEARCH = 18002;
	//申请好友
	public const int FRIEND_APPLY = 18003;
	//好友申请列表
	public const int FRIEND_APPLY_LIST = 18004;
	//同意申请
	public const int FRIEND_AGREE = 18005;
	//拒绝好友
	public const int FRIEND_REFUSE = 18006;
	//删除好友
	public const int FRIEND_DELETE = 18007;
	//查看好友
	public const int FRIEND_VIEW = 18008;
	//查看聊天记录
	public const int FRIEND_VIEWCHAT = 18100;
	//发送聊天
	public const int FRIEND_SEND_CHAT = 18101;
	//发送私聊
	public const int FRIEND_SEND_MSG = 18102;
	//赠送好友体力
	public const int FRIEND_GIVE_ENERGY = 18200;
	//获取好友体力
	public const int FRIEND_GET_ENERGY = 18201;
	//一键赠送领取好友体力
	public const int FRIEND_ALL_GIVEGET_ENERGY = 18202;
	//查看需求界面
	public const int FRIEND_VIEW_CLAIM = 18203;
	//设置需求
	public const int FRIEND_SET_CLAIM = 18204;
	//查看好友需求
	public const int FRIEND_VIEW_FRIEND_CLAIM = 18205;
	//满足好友需求
	public const int FRIEND_SATIFY_CLAIM = 18206;
	//切磋
	public const int FRIEND_ASK_FIGHT = 18300;
	//切磋结算
	public const int FRIEND_FIGHT_RESULT = 18301;

	//积分战
	public const int SCOREBATTLE_CHECK = 20000;
	/// <summary>
	/// Score-battle codes run from 20000 to 20007. ALLIED is 20006 yet is declared before START and
	/// END (20004, 20005), so match on the values, not on the declaration order.
	/// </summary>
	public const int SCOREBATTLE_DEFENCE = 20001;
	public const int SCOREBATTLE_SIGNUP = 20002;
	public const int SCOREBATTLE_GARRISON = 20003;
	public const int SCOREBATTLE_ALLIED = 20006;
	public const int SCOREBATTLE_START = 20004;
	public const int SCOREBATTLE_END = 20005;
	public const int SCOREBATTLE_RANKLIST = 20007;

	//世界boss
	public const int BOSSBATTLE_CHECK = 21000;              //检查本次boss信息
	/// <summary>
	/// World-boss codes run from 21000 to 21006. CLEARCD is 21005 but is declared before START
	/// 21003, and RESULT 21006 is a separate code after END 21004.
	/// </summary>
	public const int BOSSBATTLE_REFRESH = 21001;            //刷新出一个本次的boss类型
	public const int BOSSBATTLE_OPEN = 21002;               //打开boss战界面
	public const int BOSSBATTLE_CLEARCD = 21005;            //清除cd
	public const int BOSSBATTLE_START = 21003;              //请求开始战斗
	public const int BOSSBATTLE_END = 21004;                //通知战斗结束
	public const int BOSSBATTLE_RESULT = 21006;             //结果反应

	//推广
	// 朋友圈评论
	public const int SNS_COMMENT = 19000;
	// 分享朋友圈
	public const int SNS_SHARE = 19001;
	// 邀请码领奖
	public const int INVITE_REWARD = 19002;
}
