public enum EOrientation
{
	HORIZONTAL, VERTICAL
}

public enum EffType
{
	CardEff,		//卡牌特效
	FrameEff,		//卡框特效
	ColorEff,		//背景光芒特效
	/// <summary>
	/// The star effects are consecutive (3, 4, 5): Star1Eff plus one gives Star2Eff.
	/// </summary>
	Star1Eff,		//1星
	Star2Eff,		//2星
	Star3Eff,		//3星
	TimeCrackEff,	//时间裂痕
}
