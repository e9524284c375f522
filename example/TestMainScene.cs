// The objects of the game's first Unity scene, "TestMain", as its scene file would hold them.
using CaltaDex;
using CaltaDex.System;
using CaltaDex.UI;
using Chaosdominas;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Build is registered under Name and run by the host when the scene starts; it creates the
    /// objects and adds their components, setting few values beyond names, tags, parents and the
    /// scaler's resolution.
    /// </summary>
    public static class TestMainScene
    {
        /// <summary>
        /// Program registers the scene and starts it with this key, so both calls have to use the
        /// same string.
        /// </summary>
        public const string Name = "TestMain";

        public static void Build()
        {
            GameObject camera = new GameObject("Main Camera");
            // Camera.main finds a camera by this tag, and AdvSystemCore.GetMainCamera reads
            // Camera.main, so without the tag mainCamera would be null.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            // AdvSystemCore.Init finds this object by its exact name and adds the ScriptParser to
            // it, so renaming the object breaks Init.
            GameObject view = new GameObject("GameViewController");
            view.AddComponent<GameViewController>();
            view.AddComponent<WaitScriptController>();

            GameObject canvas = new GameObject("Canvas");
            // The canvas and the camera are found by tag, so these tag strings must match what the
            // lookups use.
            canvas.tag = "MainCanvas";
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(1280f, 720f);
            canvas.AddComponent<SystemCore>();
            canvas.AddComponent<SoundResourceManager>();

            GameObject controlPanel = new GameObject("ControlPanel");
            // Passing false keeps the child's local position, rotation and scale as they are,
            // instead of changing them to keep its world placement under the new parent.
            controlPanel.transform.SetParent(canvas.transform, false);
            controlPanel.AddComponent<RectTransform>();
            controlPanel.AddComponent<Image>();
            controlPanel.AddComponent<ControlPanel>();

            GameObject selectObject = new GameObject("SelectObject");
            selectObject.transform.SetParent(canvas.transform, false);
            selectObject.AddComponent<RectTransform>();

            new GameObject("EventSystem").AddComponent<EventSystem>();

            new GameObject("GameUpdate").AddComponent<GameUpdate>();

            GameObject gameSceneParent = new GameObject("GameSceneParent");
            gameSceneParent.transform.SetParent(canvas.transform, false);
            gameSceneParent.AddComponent<RectTransform>();

            // GlobalManager sits in the scene with the developers' lists of its labels and variables,
            // which look for it on their own object; GameViewController then makes no other.
            GameObject globalManager = new GameObject("GlobalManager");
            globalManager.AddComponent<GlobalManager>();
            globalManager.AddComponent<Canvas>();
            globalManager.AddComponent<Label_View>().textList = ListText(globalManager, "LabelList");
            globalManager.AddComponent<Variable_View>().textList = ListText(globalManager, "VariableList");
        }

        /// <summary>
        /// Returns the new child GameObject, not its Text component. The views' textList fields
        /// take this object, which carries a RectTransform and a Text and sits under parent.
        /// </summary>
        private static GameObject ListText(GameObject parent, string name)
        {
            GameObject list = new GameObject(name);
            list.transform.SetParent(parent.transform, false);
            list.AddComponent<RectTransform>();
            list.AddComponent<Text>();
            return list;
        }
    }
}
