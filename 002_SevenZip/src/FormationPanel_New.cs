/*
 * Splits the formation screen into a root window and a shared base class. FormationPanelRoot loads
 * one type-specific panel prefab, and the panel prefabs carry FormationPanelBase.
 * initFormationPanel builds a Resources path from the formation type, adds the prefab once as a
 * child, gives it OnSure and OnExit as delegates and opens it; these forward to the root's
 * sureEvent and exitEvent. FormationPanelBase holds the shared too-few-heroes prompt.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationPanelBase : UIWindow
{
    public EventWithOneArg<List<int>> sureDelegate;
    public EventWithNoArgs exitDelegate;

    protected override void OnOpen(params object[] args)
	{
	}

	#region HANDLE METHOD
	//检测选择的英雄个数是否满足要求
	protected void JudgeChoosedCount(int choosedCount, int pMaxCount)
	{
		// Below pMaxCount, the player confirms through a yes/no prompt whose yes (result 1) calls
		// reallyFight. Otherwise reallyFight runs at once.
		if (choosedCount < pMaxCount) {
			DlgYesNoUIData pWindowData = new DlgYesNoUIData(SureFightDlgHandle,
				string.Empty, 
				string.Format(Localization.Get("Tip_NoMaxFightCount"), pMaxCount.ToString()), 
				DlgYesNoType.YesNo, 
				string.Empty, 
				string.Empty);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, pWindowData);
		} else {
			reallyFight();
		}
	}

	//处理检测个数是否满足的回调
    protected void SureFightDlgHandle(int pResult)
	{
		if (pResult == 1) {
			reallyFight();
		}
	}

	//真的关闭
	protected virtual void reallyFight()
	{
	}
	#endregion

}

//阵法界面，由于该界面太复杂，将对阵法上阵荣耀的逻辑全部拆分出来
public class FormationPanelRoot : UIWindow
{
    private BattleFormationType formationType;
    private FormationPanelBase mCurrentFormationPanel;

    public event EventWithOneArg<List<int>> sureEvent;
    public event EventWithNoArgs exitEvent;

    protected override void OnOpenSound(UIWindow window)
    {    
    }
    
    protected override void OnCloseSound(UIWindow window)
    {    
    }
    
    protected override void OnOpen(params object[] args)
    {
        // When the root reopens, only the AllHeroes panel is shown again and reactivated.
        if(mCurrentFormationPanel is FormationPanel_AllHeroes)
        {
            mCurrentFormationPanel.gameObject.SetActive(true);
            ((FormationPanel_AllHeroes)mCurrentFormationPanel).reactive();
        }
    }
    
    //外面调用，初始化页面
    public void initFormationPanel(BattleFormationType pType)
    {
        formationType = pType;

        //只在为空时加载
        if (mCurrentFormationPanel != null)
            return;
        
        string panelPath = string.Empty;
        switch(pType){
            case BattleFormationType.MainLine:
            case BattleFormationType.InfiniteRoad:
            case BattleFormationType.Boss:
            case BattleFormationType.BurningCrusade:
            case BattleFormationType.ArenaAttack:
            case BattleFormationType.FriendFight:
            case BattleFormationType.Score:
                // The path is a folder plus "FormationPanel_" and the type name; for example,
                // MainLine loads UIs/Formations/MainFormations/FormationPanel_MainLine. Types not
                // listed leave the path empty.
                panelPath = "UIs/Formations/MainFormations/FormationPanel_" + formationType.ToString();
                break;
            case BattleFormationType.ArenaDefence:
            case BattleFormationType.ScoreDefence:
                panelPath = "UIs/Formations/DefenceFormations/FormationPanel_" + formationType.ToString();
                break;
            case BattleFormationType.AllHeroes:
                panelPath = "UIs/Formations/Others/FormationPanel_" + formationType.ToString();
                break;
        }
        
        GameObject tempPanel = NGUITools.AddChild(this.gameObject, Resources.Load(panelPath) as GameObject);
        // The prefab must carry a FormationPanelBase-derived component, because the delegates are
        // set on it.
        mCurrentFormationPanel = tempPanel.GetComponent<FormationPanelBase>();
        mCurrentFormationPanel.exitDelegate = OnExit;
        mCurrentFormationPanel.sureDelegate = OnSure;
        mCurrentFormationPanel.OpenWindow();
    }

    protected override void OnClose()
    {
        if (mCurrentFormationPanel != null) {
            mCurrentFormationPanel.CloseWindow();
        }
    }

    //点击关闭
    public void OnSure(List<int> choosedIDs)
    {
        if (sureEvent != null)
        {
            sureEvent(choosedIDs);
        }
    }
    
    //点击退出按钮
    public void OnExit()
    {
        if(exitEvent != null){
            exitEvent();
        }
    }
}
