/*
 * Keeps two scene references, mListRoot and mLobbyRoot, while its Unity callbacks have empty
 * bodies.
 */
using UnityEngine;

public class SocialityTabExchange : MonoBehaviour
{
    public GameObject mListRoot;
    public GameObject mLobbyRoot;
    
    void Awake()
    {
    }

    void Update()
    {
    }

    void OnLobbySelectedChanged()
    {
    }

    void OnListSelectedChanged()
    {
    }
}
