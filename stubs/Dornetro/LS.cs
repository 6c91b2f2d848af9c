// Stand-in for the maker's support library (com.dornetro.unityLibraries.LS), written from its callers: screens
// ("sceneries") on layouts, click events, scene changes, saved values, sound and ad calls. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		public static bool debugMode;

		/// <summary>The library's own layout and atlas (its fade and dialogs): nothing is drawn here.</summary>
		public static void Set_LS_Layout(GameObject layout)
		{
		}

		public static void Set_LS_AtlasFromHierarchy(UIAtlas atlas)
		{
		}

		/// <summary>座標の再計算: nothing is laid out here.</summary>
		public static void RefreshAllLSStatics()
		{
		}

		/// <summary>Initializes every registered screen, then shows the first one.</summary>
		public static void GameStart()
		{
			foreach (ISceneryBase script in new List<ISceneryBase>(Control.scripts.Values)) script.Initialize();
			Control.changeScenery(Control.gameFirstSencery);
		}

		/// <summary>The current screen's Loop, once a frame.</summary>
		public static void Loop()
		{
			ISceneryBase current;
			if (Control.currentScenery != null && Control.scripts.TryGetValue(Control.currentScenery, out current)) current.Loop();
		}

		public interface ISceneryBase
		{
			void Initialize();
			void OnChangeScenery();
			void Loop();
		}

		/// <summary>A screen working on its layout object (the root named layoutName).</summary>
		public class SceneryBase
		{
			readonly string layoutName;

			public SceneryBase(string layoutName)
			{
				this.layoutName = layoutName;
			}

			protected static Dictionary<string, GameObject> layouts { get { return Control.layouts; } }
			protected static Dictionary<string, GameObject> subLayouts { get { return Control.subLayouts; } }

			protected GameObject Find(string path)
			{
				return GameObject.Find(layoutName).transform.Find(path).gameObject;
			}

			protected void Show(params string[] paths)
			{
				foreach (string path in paths) Find(path).SetActive(true);
			}

			protected void Hide(params string[] paths)
			{
				foreach (string path in paths) Find(path).SetActive(false);
			}

			protected static UnityEngine.Object Instantiate(UnityEngine.Object original)
			{
				return UnityEngine.Object.Instantiate(original);
			}

			protected static void Destroy(UnityEngine.Object obj)
			{
				UnityEngine.Object.Destroy(obj);
			}
		}

		public static class Control
		{
			public static Dictionary<string, GameObject> layouts = new Dictionary<string, GameObject>();
			public static Dictionary<string, GameObject> subLayouts = new Dictionary<string, GameObject>();
			public static Dictionary<string, ISceneryBase> scripts = new Dictionary<string, ISceneryBase>();
			public static string gameFirstSencery = "";
			internal static string currentScenery;

			static Control()
			{
				// シーンが替わると登録し直す
				SceneGraph.unloading += () => {
					layouts.Clear();
					subLayouts.Clear();
					scripts.Clear();
					currentScenery = null;
				};
			}

			/// <summary>Shows the named screen's layout, hides the other screens' layouts and tells the screen.</summary>
			public static void changeScenery(string sceneryName)
			{
				foreach (KeyValuePair<string, GameObject> layout in layouts)
				{
					if (layout.Value != null) layout.Value.SetActive(layout.Key == sceneryName);
				}
				currentScenery = sceneryName;
				scripts[sceneryName].OnChangeScenery();
			}

			public static void SetChildrenActive(GameObject parent, bool active)
			{
				foreach (Transform child in parent.transform) child.gameObject.SetActive(active);
			}

			/// <summary>The device's back key: there is none here.</summary>
			public static void SetBackKeyEvent(Action action)
			{
			}
		}

		public static class SceneControl
		{
			public static string targetSceneryName = string.Empty;

			/// <summary>
			/// Loads the scene, which then starts on the named screen. With download set the asset
			/// bundles are first marked downloaded: there is no CDN here.
			/// </summary>
			public static void ChangeSceneWithBlackOut(string sceneName, string sceneryName, bool download = false)
			{
				if (download) L2.Asset.MarkAllDownloaded();
				targetSceneryName = sceneryName;
				Application.LoadLevel(sceneName);
			}
		}

		public static class ClickEvent
		{
			internal enum Trigger
			{
				Click, Press, Release
			}

			/// <summary>The handlers registered on one object; they travel with it when it is cloned.</summary>
			internal class Receiver : Component
			{
				internal Action onClick, onPress, onRelease;
			}

			internal static Action HandlerOf(GameObject target, Trigger trigger)
			{
				foreach (Component c in target.components)
				{
					Receiver r = c as Receiver;
					if (r == null || r.destroyed) continue;
					return trigger == Trigger.Click ? r.onClick : trigger == Trigger.Press ? r.onPress : r.onRelease;
				}
				return null;
			}

			public static void SetOnClickEvent(GameObject target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
			{
				Receiver r = target.GetComponent<Receiver>();
				if (trigger == UIButtonMessage.Trigger.OnPress) r.onPress = action;
				else if (trigger == UIButtonMessage.Trigger.OnRelease) r.onRelease = action;
				else r.onClick = action;
			}

			public static void SetOnClickEvent(Transform target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
			{
				SetOnClickEvent(target.gameObject, action, trigger);
			}

			public static void SetOnPressEvent(Transform target, Action action)
			{
				SetOnClickEvent(target.gameObject, action, UIButtonMessage.Trigger.OnPress);
			}

			public static void SetOnReleaseEvent(Transform target, Action action)
			{
				SetOnClickEvent(target.gameObject, action, UIButtonMessage.Trigger.OnRelease);
			}

			/// <summary>Scales the tap area of the object.</summary>
			public static void ModificationColliderSize(Transform target, float widthRate, float heightRate)
			{
				BoxCollider collider = target.GetComponent<BoxCollider>();
				collider.size = new Vector3(collider.size.x * widthRate, collider.size.y * heightRate, collider.size.z);
			}
		}

		public static class Effect
		{
			/// <summary>画面を真っ黒にする: nothing is drawn here.</summary>
			public static void InstantBlackOut()
			{
			}
		}

		public static class Input
		{
			/// <summary>No pointer: the middle of the screen.</summary>
			public static Vector3 GetMousePosition()
			{
				return new Vector3(Screen.width / 2, Screen.height / 2, 0);
			}
		}
	}
}
