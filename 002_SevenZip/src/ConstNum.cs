using UnityEngine;

/// <summary>
/// Places where 3D models and scenes shown inside windows are put, far from the world map at the
/// origin and from each other, so that each is seen only by its own camera.
/// </summary>
public static class ConstNum
{
    public static readonly Vector3 MODEL_PARENT_POS = new Vector3(0f, 1000f, 0f);     //英雄模型
    public static readonly Vector3 HANDBOOK_MODEL_POS = new Vector3(0f, 2000f, 0f);   //图鉴模型
    public static readonly Vector3 ALTAR_SCENE_POS = new Vector3(0f, 3000f, 0f);      //祭坛场景
    public static readonly Vector3 ACTIVITIES_MODEL_POS = new Vector3(0f, 4000f, 0f); //充值活动模型
}
