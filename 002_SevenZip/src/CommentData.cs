/*
 * Sends request 19000 with an empty JSON body and reads the reply's "diamond" value into a new
 * CommentData.
 */
using UnityEngine;
using SimpleJSON;

public class CommentData:BaseData {
    public int diamond;
    public static void requestCommentData() {
        JSONClass jsonObj = new JSONClass();
        Singleton<NetworkManager>.Instance.sendData(19000, jsonObj);
    }
    public static CommentData parseCommentData(JSONNode pNode) {
        CommentData data = new CommentData();
        data.diamond = pNode["diamond"];
        return data;
    }
    
}
