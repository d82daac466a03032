using System.Collections.Generic;

//抽卡事件
public delegate void CardShowResultEvent(List<int> mGetItemList);
