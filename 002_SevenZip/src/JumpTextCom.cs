/*
 * Queues texts that pop up over one hero and shows them one at a time, spaced by showInterval
 * seconds. Update does nothing until initJumpTextCom sets the hero, and then each frame it either
 * counts down the gap or shows the next text.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpTextCom : MonoBehaviour
{
	// 使用team队列来控制跳字内容
	private List<TextPack> texts = new List<TextPack>();
	private float showInterval = 0.2F;
	
	private GameObject jumpText = null;
	private Hero master = null;
	private Camera refCam = null;
	private float heightFactor = 0;
	
	private bool showCD = false;
	private float showTimer = 0;
	private float showError = 0;
	
	private class TextPack
	{
		public string content;
		public ColorType colorType;
		public int size;
	}
	
	void Start()
	{
		jumpText = (GameObject)Resources.Load("UIs/Others/JumpText");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(master == null)
		{
			return;
		}
		
		if(texts.Count > 0)
		{
			// 如果在展示cd中，使用计时器
			if(showCD)
			{
				showTimer -= Time.deltaTime;
				if(showTimer <= 0)
				{
					showCD = false;
				}
			}
			// 如果展示cd结束，跳出一个跳字
			else
			{				
				jumpOne();
			}
		}
	}
	
	public void initJumpTextCom(Hero pMaster, Camera pCam, float pHFactor = 0)
	{
		master = pMaster;
		refCam = pCam;
		heightFactor = pHFactor;
	}
	
	// 压入一个跳字
	public void addText(string text, ColorType pColorType, int pSize)
	{
		TextPack tp = new TextPack();
		tp.content = text;
		tp.colorType = pColorType;
		tp.size = pSize;
		
		texts.Add(tp);
	}
	
	public void stopJumpping()
	{
		texts.Clear();
	}
	
	// 跳出一个跳字
	private void jumpOne()
	{
		if(texts.Count <= 0)
		{
			return;
		}
		
		showCD = true;
		
		TextPack tp = texts[0];
		texts.RemoveAt(0);
		
		GameObject text = NGUITools.AddChild(Singleton<UIWindowManager>.Instance.jumpTextBox, jumpText);
		JumpText jumptext = text.GetComponent<JumpText>();
		
		jumptext.showText(refCam.transform, tp.content, master.transform.position, heightFactor, tp.colorType, tp.size);
		
		// 计时器按照当前情况自扣时间
		if(texts.Count > 0)
		{
			// showTimer is at or below zero here, so the overshoot is taken off the next gap: a
			// timer that ended at -0.03 leaves 0.17 seconds. When the queue is now empty, the
			// timer is not reset.
			showError = Mathf.Abs(showTimer);
			showTimer = showInterval - showError;
		}
	}
}
