using UnityEngine;

namespace Start
{
    /// <summary>
    /// The scenes the game loads, as the host would build them: each makes the scene's root objects with
    /// their scripts (the scene files themselves are not in the repository; empty fields are filled with
    /// blank children as a scene object is made).
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("loginScene", () =>
            {
                GameObject login = UIRoot("LoginScene");
                login.transform.parent.gameObject.AddComponent<LoadLanguage>();
                login.AddComponent<LoginScene>();
            });
            Engine.RegisterScene("loadScene", () => UIRoot("LoadNetData").AddComponent<LoadNetData>());
            Engine.RegisterScene("WorldMap", () =>
            {
                WorldUI ui = UIRoot("WorldUI").AddComponent<WorldUI>();
                GameObject info = new GameObject("PlayerInformation");
                info.transform.parent = ui.transform;
                info.AddComponent<PlayerInformation>();
                new GameObject("WorldMap").AddComponent<WorldMap>().worldUI = ui;
            });
            Engine.RegisterScene("BattleMap", () =>
            {
                BattleUI ui = UIRoot("BattleUI").AddComponent<BattleUI>();
                new GameObject("BattleMap").AddComponent<BattleMap>().battleUI = ui;
            });
            Engine.RegisterScene("TransitionScene", () =>
            {
                // the scene's root carries the script: it keeps itself across the load it starts
                GameObject root = UIRoot("TransitionUI").transform.parent.gameObject;
                root.AddComponent<TransitionScene>();
            });
        }

        /// <summary>The scene's NGUI root, tagged UIParent, with its camera; returns a child of the given name.</summary>
        static GameObject UIRoot(string childName)
        {
            GameObject root = new GameObject("UI Root");
            root.tag = "UIParent";
            root.AddComponent<UIRoot>();
            root.AddComponent<UIPanel>();
            GameObject camera = new GameObject("Camera");
            camera.transform.parent = root.transform;
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            GameObject child = new GameObject(childName);
            child.transform.parent = root.transform;
            return child;
        }
    }
}
