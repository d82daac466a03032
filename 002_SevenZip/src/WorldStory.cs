using System.Collections;
using UnityEngine;

/// <summary>
/// The story board shown around the opening show battle. Each entry of stories is one story; its
/// direct children are its pages, shown one at a time for pageTime seconds each. A story played
/// to its end raises endEvent, the skip button raises skipEvent; either way the board destroys
/// itself and raises only one of them.
/// </summary>
public class WorldStory : MonoBehaviour
{
    public GameObject[] stories;
    public float pageTime = 3f;

    public event EventWithNoArgs endEvent;
    public event EventWithNoArgs skipEvent;

    private bool isOver = false;

    public void playStory(int pIndex)
    {
        for (int i = 0; i < stories.Length; i++)
        {
            stories[i].SetActive(i == pIndex);
        }
        StartCoroutine(showPages(pIndex >= 0 && pIndex < stories.Length ? stories[pIndex] : null));
    }

    private IEnumerator showPages(GameObject pStory)
    {
        // The callers subscribe right after playStory, so even a story without pages ends one
        // frame later, not at once.
        yield return null;
        if (pStory != null)
        {
            Transform tRoot = pStory.transform;
            for (int i = 0; i < tRoot.childCount; i++)
            {
                for (int j = 0; j < tRoot.childCount; j++)
                {
                    tRoot.GetChild(j).gameObject.SetActive(j == i);
                }
                yield return new WaitForSeconds(pageTime);
            }
        }
        finish(endEvent);
    }

    public void OnSkipButton()
    {
        finish(skipEvent);
    }

    private void finish(EventWithNoArgs pEvent)
    {
        if (isOver)
        {
            return;
        }
        isOver = true;
        StopAllCoroutines();
        Destroy(gameObject);
        if (pEvent != null)
        {
            pEvent();
        }
    }
}
