/*
 * Holds the name, text and portrait references for one speech box that ConversationRoot fills.
 */
using UnityEngine;

public class ConversationPanel : MonoBehaviour
{
    public UILabel contentLabel;
    public UILabel nameLable;
    public UITexture heroTexture;
}
