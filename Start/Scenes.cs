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
                GameObject points = new GameObject("RedPoints");
                points.transform.parent = ui.transform;
                points.AddComponent<RedPointUI>();
                WorldMap map = new GameObject("WorldMap").AddComponent<WorldMap>();
                map.worldUI = ui;
                // the map's camera turns on a rig in the middle; the buildings stand round it, each
                // building's index the function it opens (the town's buildings are functions 0 to 14)
                map.cameraController = new GameObject("CameraRig").AddComponent<WorldCameraController>();
                map.cameraController.rotateTrans = map.cameraController.transform;
                GameObject camera = new GameObject("WorldCamera");
                camera.tag = "MainCamera";
                camera.transform.parent = map.cameraController.transform;
                camera.transform.localPosition = new Vector3(0, 3, 0);
                map.buildingClicker = new GameObject("BuildingClicker").AddComponent<WorldBuildingClicker>();
                map.buildingClicker.chooseCam = camera.AddComponent<Camera>();
                map.buildingClicker.uiCam = map.buildingClicker.uiTipCam = ui.transform.parent.GetComponentInChildren<Camera>();
                map.buildingClicker.uiLayerMask = map.buildingClicker.uiTipLayerMask = 1 << LayerMask.NameToLayer("UI");
                int layer = LayerMask.NameToLayer("Building");
                map.buildingClicker.layerMask = 1 << layer;
                map.buildings = new System.Collections.Generic.List<WorldBuilding>();
                for (int i = 0; i < 15; i++)
                {
                    WorldBuilding building = new GameObject("Building" + i).AddComponent<WorldBuilding>();
                    building.index = i;
                    building.gameObject.layer = layer;
                    building.transform.position = Quaternion.Euler(0, i * 24, 0) * new Vector3(0, 3, 40);
                    building.gameObject.AddComponent<BoxCollider>().size = new Vector3(8, 8, 8);
                    map.buildings.Add(building);
                }
            });
            Engine.RegisterScene("BattleMap", () =>
            {
                BattleUI ui = UIRoot("BattleUI").AddComponent<BattleUI>();
                // the scene's battle camera and the two sides' places (five single and five double anchors a side)
                GameObject camera = new GameObject("BattleCamera");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                BattleMap map = new GameObject("BattleMap").AddComponent<BattleMap>();
                map.battleUI = ui;
                map.cameraCtrl = camera.AddComponent<BattleCameraController>();
                // a tap on a dropped treasure (on the Treasure layer) collects it
                TreasureCliker treasureTap = new GameObject("TreasureCliker").AddComponent<TreasureCliker>();
                treasureTap.chooseCam = camera.GetComponent<Camera>();
                treasureTap.layerMask = 1 << LayerMask.NameToLayer("Treasure");
                map.friendsParent = Anchors("Friends", -1f, out map.friendsSingle, out map.friendsDouble);
                map.enemiesParent = Anchors("Enemies", 1f, out map.enemiesSingle, out map.enemiesDouble);
                // the result panels the scene's BattleUI points at, and the boxes jumping texts and icons go in
                Field(ui, "winPanelPrefab", Resources.Load("UIs/GameLogicUIs/BattleMap/ResultPanels/WinPanel"));
                Field(ui, "losePanelPrefab", Resources.Load("UIs/GameLogicUIs/BattleMap/ResultPanels/LosePanel"));
                // the auto sign and the speed label sit on their buttons, which a show battle hides
                Field(ui, "autoSign", Child(Child(ui.gameObject, "autoButton"), "autoSign"));
                Field(ui, "labelSpeed", Child(Child(ui.gameObject, "speedButton"), "labelSpeed").AddComponent<UILabel>());
                new GameObject("JumpTextBox").transform.parent = ui.transform.parent;
                new GameObject("JumpIconBox").transform.parent = ui.transform.parent;
            });
            Engine.RegisterScene("TransitionScene", () =>
            {
                // the scene's root carries the script: it keeps itself across the load it starts
                GameObject root = UIRoot("TransitionUI").transform.parent.gameObject;
                // not the windows' parent: it is destroyed once the next scene is loaded, and the windows that scene opens stay
                root.tag = "Untagged";
                root.AddComponent<TransitionScene>();
            });
        }

        /// <summary>Sets a script's serialized field as the scene file holds it.</summary>
        static void Field(Component c, string name, Object value)
        {
            c.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(c, value);
        }

        /// <summary>A new child of that name.</summary>
        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        /// <summary>A side's parent with its anchors, rows of places one behind another (away from the other side).</summary>
        static Transform Anchors(string name, float facing, out System.Collections.Generic.List<Transform> single, out System.Collections.Generic.List<Transform> pairs)
        {
            Transform parent = new GameObject(name).transform;
            single = new System.Collections.Generic.List<Transform>();
            pairs = new System.Collections.Generic.List<Transform>();
            for (int i = 0; i < 5; i++)
            {
                Transform a = new GameObject("Single_0" + i).transform;
                a.parent = parent;
                a.localPosition = new Vector3(facing * 2f * i, 0, (i % 2 == 0 ? 1 : -1) * i);
                single.Add(a);
                Transform b = new GameObject("Double_0" + i).transform;
                b.parent = parent;
                b.localPosition = new Vector3(facing * 2f * (i / 2), 0, i % 2 == 0 ? 1.5f : -1.5f);
                pairs.Add(b);
            }
            return parent;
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
