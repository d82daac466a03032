/*
 * Picks the picture for a loading screen. When the default picture is used, it also fills the
 * description and attribute tip from hero 11's data. A static counter shared by every instance
 * spaces out ad pictures across loads while ActivityAD is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsLoadHeroBG : MonoBehaviour
{
    public UITexture loadTexture;
    public UILabel DescribleLabel;
    public UILabel TypeLabel;
    public UISprite TypeSprite;

    /// <summary>
    /// With 3, loads 1, 4 and 7 pick a random ad, and loads 2, 3, 5 and 6 fall back to Default.
    /// This works because Start resets currentLoadingKey to Default each time.
    /// </summary>
    private static int changeFrequence = 3;

    private static string currentLoadingKey;
    private static int currentChangeStep;

    void Start()
    {
        loadTexture = GetComponent<UITexture>();
        // The texture already on the widget is registered once as the Default picture in the
        // shared adPicDic.
        if (!Singleton<DataManager>.Instance.adPicDic.ContainsKey("Default"))
        {
            Singleton<DataManager>.Instance.adPicDic.Add("Default", loadTexture.mainTexture);
        }
        currentLoadingKey = "Default";
        var picDic = ADDataStore.getAllADPicture(Singleton<DataManager>.Instance.adPicDic);
        if (FunctionDataStore.isFunctionOpen(FunctionType.ActivityAD))
        {
            if (currentChangeStep == 0 && picDic.Keys.Count > 0)
            {
                // The int Random.Range excludes 100000, so 1..99999 modulo the key count gives an
                // index; for example, 7 % 3 = 1 picks the second key.
                int random = Random.Range(1, 100000) % picDic.Keys.Count;
                var keys = new List<string>(picDic.Keys);
                currentLoadingKey = keys[random];
            }
            currentChangeStep++;
            currentChangeStep = currentChangeStep >= changeFrequence ? 0 : currentChangeStep;
        }
        // The texture changes only if the chosen key exists in the returned dictionary.
        if (picDic.ContainsKey(currentLoadingKey))
        {
            loadTexture.mainTexture = picDic[currentLoadingKey];
        }

        if (currentLoadingKey.Equals("Default"))
        {
            TypeSprite.spriteName = NounMapper.GetAttrIconSpriteName(HeroMainAttribute.Agility);
            DescribleLabel.text = Localization.Get(HeroDataStore.getDataByHeroID(11).heroDescriptionID.ToString());

            HeroMainAttribute hma = (HeroMainAttribute)HeroDataStore.getDataByHeroID(11).mainAttribute;
            switch (hma)
            {
                case 0:
                    {
                        TypeLabel.text = string.Format(Localization.Get("HeroAttributeTips"), Localization.Get("1000300041"));
                        break;
                    }

                case HeroMainAttribute.Agility:
                    {
                        TypeLabel.text = string.Format(Localization.Get("HeroAttributeTips"), Localization.Get("1000300051"));
                        break;
                    }
                case HeroMainAttribute.Intelligence:
                    {
                        TypeLabel.text = string.Format(Localization.Get("HeroAttributeTips"), Localization.Get("1000300061"));
                        break;
                    }
                default:
                    {
                        TypeLabel.text = string.Empty;
                        break;
                    }
            }
        }
        else
        {
            DescribleLabel.text = string.Empty;
            TypeLabel.text = string.Empty;
        }
    }

}
