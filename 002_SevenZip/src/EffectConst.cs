//特效质量
public enum EffectQuality
{
	/// <summary>
	/// Higher quality has the larger value: High is 3 and Low is 1.
	/// </summary>
	High = 3,
	Middle = 2,
	Low = 1,
}

//特效类型
public enum EffectType
{
	TrailEffect = 0,
	ParticleEffect = 1,
	MeshEffect = 2,
	ComposeEffect = 3,
}

public enum SetRenderType
{
	MeshRender = 0,
	ParticlSystem = 1,
}
