using UnityEngine;
				/// <summary>
				/// One UI screen entry. The unlock needs openLevel, needTaskID and needLevelID,
				/// each set on its own field. enterType and uiType are int codes. The existing note
				/// says uiNameID is not used on the server side, so the client display relies on it
				/// alone. linkPicture names the image used for the UI link.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data004848.json")]
				public class Data004848
				{
					/// <summary>
					/// UIID
					/// </summary>
					[DataClassField("uiID",false)]
					public int uiID;
					/// <summary>
					/// 界面名称
					/// </summary>
					[DataClassField("uiName",false)]
					public string uiName;
					/// <summary>
					/// 界面功能介绍
					/// </summary>
					[DataClassField("uiDescription",false)]
					public string uiDescription;
					/// <summary>
					/// 开启角色等级
					/// </summary>
					[DataClassField("openLevel",false)]
					public int openLevel;
					/// <summary>
					/// 开启角色任务ID
					/// </summary>
					[DataClassField("needTaskID",false)]
					public int needTaskID;
					/// <summary>
					/// 开启角色副本关卡ID
					/// </summary>
					[DataClassField("needLevelID",false)]
					public int needLevelID;
					/// <summary>
					/// 界面入口形式
					/// </summary>
					[DataClassField("enterType",false)]
					public int enterType;
					/// <summary>
					/// UI类型
					/// </summary>
					[DataClassField("uiType",false)]
					public int uiType;
					/// <summary>
					/// UI链接图片名称
					/// </summary>
					[DataClassField("linkPicture",false)]
					public string linkPicture;
					/// <summary>
					/// 界面名称ID(服务器端没用，以防万一)
					/// </summary>
					[DataClassField("uiNameID",false)]
					public int uiNameID;
				}
