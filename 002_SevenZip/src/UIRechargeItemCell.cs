/*
 * One shop cell. setData fills its labels from the RechargeMetadata for the item's dealId, and
 * OnBuy hands the stored item to Payment.rechargeStart.
 */
using UnityEngine;

public class UIRechargeItemCell : ListCell {
   public UILabel title;
   public UILabel description;
   public UILabel gainDiamod;
   public UILabel price;
   public UITexture icon;
   public UILabel extraLabel;
   public GameObject doubleSign;
   public GameObject hotFlag;
   RechargeItem rechargeData;


   public void setData(RechargeItem data)
   {
       rechargeData = data;
       RechargeMetadata meta = RechargeDataStore.getRechargeMetadata(data.dealId);
       title.text = Localization.Get(meta.normalTipsID.ToString());
       icon.mainTexture= (Texture)Resources.Load("Texture/Icons/RechargeIcon/"+meta.goodsIcon);
       gainDiamod.text = meta.gainDiamond.ToString() +Localization.Get("Diamond");
       price.text = meta.priceLable;
       hotFlag.gameObject.SetActive(data.isRecommmend);
       // The extra-gift sign shows whenever giveIcon differs from the empty string.
       doubleSign.SetActive(meta.giveIcon!= string.Empty);
       extraLabel.text = Localization.Get(meta.giveIconTipsID.ToString());
       // openService picks the description. For 1 and 2, cardPastTime or weekCardPastTime at zero
       // or less shows the first tip; otherwise it shows days left through UsefulMath.getDayCount.
       // Value 3 checks the foreverCard flag.
       if (rechargeData.openService == 1)
       {
           long day = Singleton<DataManager>.Instance.getData<VIPData>().vipInfo.cardPastTime;
           if (day <= 0)
           {
               description.text = Localization.Get(meta.firstTipsID.ToString());
           }
           else
           {
               description.text = string.Format(Localization.Get("Recharge_DayLeft"), UsefulMath.getDayCount(day));
           }
       }
       else if (rechargeData.openService == 2)
       {
           long day = Singleton<DataManager>.Instance.getData<VIPData>().vipInfo.weekCardPastTime;
           if (day <= 0)
           {
               description.text =  Localization.Get(meta.firstTipsID.ToString());
           }
           else
           {
               description.text = string.Format(Localization.Get("Recharge_DayLeft"), UsefulMath.getDayCount(day));
           }
       }
       else if (rechargeData.openService == 3)
       {
           bool flag = Singleton<DataManager>.Instance.getData<VIPData>().vipInfo.foreverCard;
           if (!flag)
           {
               description.text =  Localization.Get(meta.firstTipsID.ToString());
           }
           else
           {
               description.text = string.Format(Localization.Get("Recharge_Forever"));
           }
       }
       else
       {
		// Any other openService shows the description only when firstDiamond is positive. Its text
		// is the first tip while hasPresent is true and Recharge_AlreadyDone otherwise.
		description.gameObject.SetActive(rechargeData.firstDiamond>0);
           if (rechargeData.hasPresent)
           {
               description.text = Localization.Get(meta.firstTipsID.ToString());
           }
           else
           {
               description.text = Localization.Get("Recharge_AlreadyDone");
           }
       }
       icon.MakePixelPerfect();
   }

   public void OnBuy()
   {
       Singleton<Payment>.Instance.rechargeStart(rechargeData);
   }
}
