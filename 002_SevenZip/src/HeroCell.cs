/*
 * Shows one battle slot: a hero icon plus HP and MP bars, a dimmed look when dead and a power-full
 * sign. Tapping it reports its index through tapEvent.
 */
using UnityEngine;

public class HeroCell : MonoBehaviour
{
    public event EventWithOneArg<int> tapEvent;

    public int index;

    public HeroIconItem heroIcon;
    public UITexture spriteIcon;

    public ProgressBarController hpBar;
    public ProgressBarController mpBar;

    public GameObject powerFullSign;

    public void setNull(bool pNull)
    {
        heroIcon.gameObject.SetActive(!pNull);
        hpBar.gameObject.SetActive(!pNull);
        mpBar.gameObject.SetActive(!pNull);
    }

    public void setIcon(string pIconName, int pStarCount, int pQuality, int pLevel)
    {
        heroIcon.configHeroIconItem(pIconName, pStarCount, pQuality, pLevel);
    }

    public void setHP(float pCurHP, float pMaxHP)
    {
        // The bar target is the ratio of current to max, so 30 of 120 HP slides to 0.25. The slide
        // takes 0.3 seconds and starts from the bar's present value.
        hpBar.slideTo(pCurHP / pMaxHP, 0.3f, hpBar.GetComponent<UIProgressBar>().value);
    }

    public void setMP(float pCurMP, float pMaxMP)
    {
        mpBar.slideTo(pCurMP / pMaxMP, 0.3f, mpBar.GetComponent<UIProgressBar>().value);
    }

    public void setDeadSign(bool pIsDead)
    {
        // Death tints the icon gray, hides the power sign and empties both bars. Reviving only
        // restores the white tint; the bars refill only from later setHP and setMP calls.
        spriteIcon.color = pIsDead ? new Color(0.3f, 0.3f, 0.3f, 1.0f) : Color.white;

        if (pIsDead)
        {
            powerFullSign.SetActive(false);
            setHP(0, 1);
            setMP(0, 1);
        }
    }

    public void setVigorousSign(bool pVigorous)
    {
        powerFullSign.SetActive(pVigorous);
    }

    public void tap()
    {
        if (tapEvent != null)
            tapEvent(index);
    }
}
