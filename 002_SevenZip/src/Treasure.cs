/*
 * Handles a dropped treasure. TreasureConfig turns a dropped ResourceData into a coin or a chest.
 * Treasure is collected on a collect call or after a 5-second coroutine; it then plays the sound
 * and animation, flies a JumpIcon and destroys itself. When the icon finishes, clickTreasureEvent
 * reports the type and count.
 */
using System;
using UnityEngine;
using System.Collections;


    public class TreasureConfig
    {
        public TreasureType type;
        public int itemID;
        public int itemCount;

        public static TreasureConfig configWithResourceData(ResourceData pDropItem)
        {
            var tConfig = new TreasureConfig();            
            // Gold becomes a Coin with itemID 1 that counts the gold; an Item becomes a Chest with
            // its own id and count 1; any other type becomes a Chest with id 1 and count 1. For
            // example, Gold with Value1 80 gives Coin, 1, 80.
            tConfig.type = pDropItem.Type == ResourceType.Gold ? TreasureType.Coin : TreasureType.Chest;            
            tConfig.itemID = pDropItem.Type == ResourceType.Item ? pDropItem.Value1 : 1;            
            tConfig.itemCount = pDropItem.Type == ResourceType.Gold ? pDropItem.Value1 : 1;

            return tConfig;
        }
    }

    public class Treasure : Unit {

        private bool collected = false;
        private TreasureConfig config;

        public event EventWithTwoArgs<int,int> clickTreasureEvent;        

        public void initTreasureEntity(TreasureConfig pConfig)
        {
            config = pConfig;

            //设置一定计时器后不点击，自动消失。
            StartCoroutine("autoCollect");
        }        

        public void collect()
        {
            // Ignored once collected or while time is paused. The coroutine was started by name,
            // so stopping it by name works.
            if (collected == true || Time.timeScale == 0)
            {
                return;
            }
            StopCoroutine("autoCollect");

            changeToIcon();
        }

        //5s 后自动吃掉宝箱
        protected IEnumerator autoCollect()
        {
            // WaitForSeconds runs on scaled time, so a paused game also holds back the automatic
            // collection.
            yield return new WaitForSeconds(5);           
            if (collected == false)
            {
                changeToIcon();
            }
        }

        private void changeToIcon()
        {
            Singleton<SoundManager>.Instance.playBattleSound(BattleSoundType.OpenBox);
            collected = true;

            //播放宝箱动画 （资源图二）
            float tTime = 0f;
            Animation animation = gameObject.GetComponentInChildren<Animation>();
            if( animation != null && animation["chest_open_animation"] != null)
            {
                // The object is destroyed after the open animation plus 0.5 seconds; without that
                // animation the delay stays 0.
                tTime = animation["chest_open_animation"].length + 0.5f;
                animation.Play("chest_open_animation");                
            }            

            int tGoldOrDiamond = config.type == TreasureType.Coin ? 240 : 100;
            string tComponentName = string.Empty;
            ItemMetadata tItemMetaData = ItemDataStore.getItemData(config.itemID);
            if (tItemMetaData != null)
            {
                tComponentName = tItemMetaData.itemIcon;
            }

            {
                var jumpIcon = NGUITools.AddChild(Singleton<UIWindowManager>.Instance.jumpIconBox, Resources.Load("UIs/Others/JumpIcon") as GameObject).GetComponent<JumpIcon>();
                jumpIcon.ShowIcon(Camera.main.transform, config.itemID, gameObject.transform.position,tGoldOrDiamond);
                // The icon is parented to jumpIconBox rather than to the treasure, so it outlives
                // the destroyed treasure and calls finishCollection when it is done.
                jumpIcon.finishEvent += finishCollection;
                
            }   
            
            GameObject.Destroy(gameObject,tTime); //工程执行完毕后销毁宝箱实体            
        }

        private void finishCollection()
        {
            if (clickTreasureEvent != null)
            {
                clickTreasureEvent((int)config.type,config.itemCount);
            }
        }
    }
