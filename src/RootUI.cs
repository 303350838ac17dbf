using System.Collections.Generic;
using com.torvinex.unityui;
using com.torvinex.utils;
using UnityEngine;

/// <summary>
/// The root of the UI, kept across scene loads: its layers (bottom to top: underlay, bottom, HUD,
/// dialogs, overlay, transitions), the dialog stack, the loading transitions and a pool for
/// pooled UI.
/// </summary>
public class RootUI : MonoBehaviour
{
	/// <summary>
	/// The dialogs added through AddDialogPrefab; the current one is the last still open.
	/// </summary>
	public class DialogStack
	{
		private readonly RootUI root;
		private readonly List<BaseDialog> dialogs = new List<BaseDialog>();

		public DialogStack(RootUI root)
		{
			this.root = root;
		}

		public BaseDialog CurrentDialog
		{
			get
			{
				dialogs.RemoveAll(dialog => dialog == null || dialog.IsClosed);
				return dialogs.Count > 0 ? dialogs[dialogs.Count - 1] : null;
			}
		}

		public T AddDialogPrefab<T>(T prefab) where T : BaseDialog
		{
			T dialog = root.AddPrefabToLayer(prefab, root.DialogLayer);
			dialogs.Add(dialog);
			return dialog;
		}
	}

	/// <summary>
	/// The loading transitions: a default one and named ones, each instanced once and shown while
	/// someone holds a lock on it.
	/// </summary>
	public class TransitionRegistry
	{
		private readonly RootUI root;
		private readonly Dictionary<string, SAUITransition> types = new Dictionary<string, SAUITransition>();
		private SAUITransition defaultTransition;

		public TransitionRegistry(RootUI root)
		{
			this.root = root;
		}

		public void RegisterDefaultTransition(SAUITransition prefab)
		{
			defaultTransition = root.CreateTransition(prefab);
		}

		public void RegisterTransitionType(SAUITransition prefab, string name)
		{
			types[name] = root.CreateTransition(prefab);
		}

		public SAUITransitionLock Show(string name)
		{
			return types[name].Show();
		}

		/// <summary>
		/// Null when no default transition is registered.
		/// </summary>
		public SAUITransitionLock ShowDefault()
		{
			return defaultTransition == null ? null : defaultTransition.Show();
		}
	}

	public Transform UnderlayLayer;
	public Transform BottomLayer;
	public Transform HudLayer;
	public Transform DialogLayer;
	public Transform OverlayLayer;
	public Transform TransitionLayer;

	public GameObjectPool Pool;

	public DialogStack Dialogs { get; private set; }
	public TransitionRegistry Transitions { get; private set; }

	private readonly List<SAUITransition> randomTransitions = new List<SAUITransition>();

	public UIStates ActiveUIState
	{
		get { return Dialogs.CurrentDialog is ShopMenu ? UIStates.Shop : UIStates.None; }
	}

	protected void Awake()
	{
		DontDestroyOnLoad(transform.root.gameObject);
		Dialogs = new DialogStack(this);
		Transitions = new TransitionRegistry(this);
	}

	public T AddPrefabToLayer<T>(T prefab, Transform layer) where T : Object
	{
		T instance = Instantiate(prefab, layer, false);
		BaseDialog dialog = AsComponent<BaseDialog>(instance);
		if (dialog != null)
		{
			dialog.Init(this);
		}
		return instance;
	}

	public T AddPrefabToHud<T>(T prefab) where T : Object
	{
		return AddPrefabToLayer(prefab, HudLayer);
	}

	public T AddPrefabToUnderlay<T>(T prefab) where T : Object
	{
		return AddPrefabToLayer(prefab, UnderlayLayer);
	}

	public T AddDialogPrefab<T>(T prefab) where T : BaseDialog
	{
		return Dialogs.AddDialogPrefab(prefab);
	}

	public void RegisterRandomTransition(SAUITransition prefab)
	{
		randomTransitions.Add(CreateTransition(prefab));
	}

	/// <summary>
	/// Shows one of the random transitions, or the default transition when none is registered.
	/// </summary>
	public SAUITransitionLock ShowRandomTransition()
	{
		if (randomTransitions.Count == 0)
		{
			return Transitions.ShowDefault();
		}
		return randomTransitions[Random.Range(0, randomTransitions.Count)].Show();
	}

	private SAUITransition CreateTransition(SAUITransition prefab)
	{
		SAUITransition transition = Instantiate(prefab, TransitionLayer, false);
		transition.gameObject.SetActive(false);
		return transition;
	}

	private static TComponent AsComponent<TComponent>(Object instance) where TComponent : Component
	{
		GameObject go = instance as GameObject;
		if (go != null)
		{
			return go.GetComponent<TComponent>();
		}
		return instance as TComponent;
	}
}
