/// <summary>
/// Twenty-one friend event kinds with explicit values covering 0 through 20, each used once; the
/// declaration order does not follow the numbers, so casts to and from int depend on the values,
/// not the order.
/// </summary>
public enum FriendEvent
{
	//请求添加好友
	FriendApply = 1,	
	//列表 	
	FriendApplyList = 2,	
	FriendListInfo = 7,		
	//搜索
	FriendSearch = 10,
	//推荐列表		
	FriendRecommendList = 8,
	//列表操作	
	FriendAgree = 0,	
	FriendDelete = 3,
	FriendRefuse = 9,	
	FriendGiveEnergy = 4,	
	FriendGetEnergy = 5,	
	FriendAllGiveGetEnergy = 6,	
	FriendViewClaim = 14,	
	FriendSetClaim = 15,
	FriendViewFriendClaim = 16,
	FriendViewChat = 12,	//查看好友聊天
	FriendSendChat = 11,	//给好友发送消息
	FriendSendItem = 17,	
	FriendView = 13,
	FriendSendMsg = 18,				
	FriendFight = 19,
	FriendFightResult = 20,		
}
