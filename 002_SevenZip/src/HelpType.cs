/// <summary>
/// Three help steps with zero-based values, so Step1 is 0.
/// </summary>
public enum HelpType
{
	Step1 = 0,
	Step2 = 1,
	Step3 = 2,
}
