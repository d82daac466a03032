/// <summary>
/// Supported languages, implicitly numbered 0 to 3 with Chinese as 0.
/// </summary>
public enum LanguageType
{
	Chinese,	
	English,	
	Thai,
	Vietnamese
}
