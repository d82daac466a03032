/*
 * Shows a monster as a clickable hero icon with its star count and level. Awake creates an
 * ItemIconNormal under this transform at 0.8 scale when none is assigned in the inspector.
 * configHeroIconItem then forwards the monster id, level and quality to that icon, sets the stars
 * and writes the level label.
 */
using UnityEngine;

public class MonsterHero : MonoBehaviour
{
    [SerializeField]
    private StarSignView starSign;

    public ItemIconNormal ItemIcon;
    public UILabel MonsterLevel;

    private int mMonsterId;
    private int mLevel;

    void Awake()
    {
        if(null == ItemIcon)
        {
            ItemIcon = ResourceLoader.AddNormalItem(transform, 0.8f);
        }
    }

    public void configHeroIconItem(int monsterId, string pIconName,int pQuality, int pStarCount,int level)
    {
        mMonsterId = monsterId;
        mLevel = level;
        ItemIcon.InitHeroIcon(monsterId, level, pQuality, true);
        starSign.setStarNumber(pStarCount);
        MonsterLevel.text = level.ToString();
    }
}
