using UnityEngine;
				/// <summary>
				/// One tutorial guide. guideSteps lists step IDs in order, and each must match a
				/// guideStepID in the step table. keyStep is the step used to record progress, and
				/// nextGuideID chains to the next guide. The launch condition is a pair of a type
				/// and a value.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data004444.json")]
				public class Data004444
				{
					/// <summary>
					/// 引导ID
					/// </summary>
					[DataClassField("guideID",false)]
					public int guideID;
					/// <summary>
					/// 引导名称
					/// </summary>
					[DataClassField("guideName",false)]
					public string guideName;
					/// <summary>
					/// 引导开启的UI界面
					/// </summary>
					[DataClassField("guideLaunchUI",false)]
					public int guideLaunchUI;
					/// <summary>
					/// 引导开启的判定条件类型
					/// </summary>
					[DataClassField("guidelaunchConditionType",false)]
					public int guidelaunchConditionType;
					/// <summary>
					/// 引导开启的判定条件值
					/// </summary>
					[DataClassField("guidelaunchConditionValue",false)]
					public int guidelaunchConditionValue;
					/// <summary>
					/// 引导步骤编号
					/// </summary>
					[DataClassField("guideSteps",false)]
					public int[] guideSteps;
					/// <summary>
					/// 用于记录引导进度的关键步骤ID
					/// </summary>
					[DataClassField("keyStep",false)]
					public int keyStep;
					/// <summary>
					/// 本引导完成后要开启的引导ID
					/// </summary>
					[DataClassField("nextGuideID",false)]
					public int nextGuideID;
				}
