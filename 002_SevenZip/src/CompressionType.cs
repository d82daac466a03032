/// <summary>
/// Implicit values 0, 1 and 2, so GZip is the default compression.
/// </summary>
public enum CompressionType
{
	GZip,		// 实际上还是使用DeflateStream实现
	BZip2,		// 使用BZip2库实现
	Zip			// 使用Zip库实现
}
