// The host's part of the engine: builds what the game's scene holds, then runs each line typed
// on standard input as C# against it, one frame a line.
using System;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using Purchases;
using UnityEngine;

/// <summary>
/// Holds the built scene's grids, buttons, label and banner in static fields, so typed lines can
/// reach them by name, as Scene.carBuy.
/// </summary>
public static class Scene {

	public static GUIGrid cars, skins;
	public static UIButton carBuy, skinBuy;
	public static UILabel freeBoxTimer;
	public static ShopBoostBannerController banner;

	/// <summary>A new scene, as the game's scene file would hold it.</summary>
	public static void Build () {
		Engine.Clear();
		Add<PatternSystem>();
		Add<GameAttribute>();
		Add<GameController>();
		Add<AppEventHandler>();
		Add<ShopCharacter>();
		Add<Missions>();
		Add<BossManager>();
		Add<UsePowerUpViewController>();
		Add<GUICallbacks>();
		// Fill runs only on these two components, the GUIController and the banner; the other
		// components keep the field values they were created with.
		Fill(Add<SoundManager>());
		Fill(Add<IconPromotionsViewController>());
		GUIController gui = Add<GUIController>();
		// The button arrays are sized to the store's pack counts before Fill, so Fill fills each
		// place instead of making its default three.
		gui.buyCoinsButtons = new GameObject[PurchasesManager.Instance.CoinPacks.Length];
		gui.buyBillsButtons = new GameObject[PurchasesManager.Instance.BuckPacks.Length];
		Fill(gui);
		// This runs after Fill has set the empty places of the GUIController's GameObject arrays.
		foreach (GameObject button in gui.buyCoinsButtons.Concat(gui.buyBillsButtons).Concat(gui.bannersBtt)) button.AddComponent<UIButton>();
		carBuy = Grid("cars", out cars);
		skinBuy = Grid("skins", out skins);
		// freeBoxTimer is the UILabel found on the BoxTimer's object, not the BoxTimer itself.
		freeBoxTimer = new GameObject("freeBoxTimer").AddComponent<BoxTimer>().GetComponent<UILabel>();
		banner = gui.panelOffers.AddComponent<ShopBoostBannerController>();
		// The private field is set before Fill, so if Fill covers it, Fill finds it set and keeps
		// this controller.
		typeof(ShopBoostBannerController).GetField("starterLimitedOfferController", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(banner, gui.panelOffers.AddComponent<TimerOfferController>());
		Fill(banner);
	}

	static T Add<T> () where T : Component {
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	/// <summary>A grid with its buy button as a child.</summary>
	static UIButton Grid (string name, out GUIGrid grid) {
		grid = Add<GUIGrid>();
		UIButton buy = new GameObject(name + "Buy").AddComponent<UIButton>();
		buy.transform.parent = grid.transform;
		return buy;
	}

	/// <summary>Sets each empty GameObject and component field, and the empty places of arrays
	/// (three unless sized), as the inspector would. New GameObjects start hidden.</summary>
	static void Fill (Component component) {
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// && binds before ||, so a field is skipped if it is neither a GameObject nor a
			// Component, or if it is private without SerializeField.
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
			if (!f.FieldType.IsArray) {
				if (f.GetValue(component) == null) f.SetValue(component, Make(type, f.Name));
				continue;
			}
			// A null array gets three places, and an existing array keeps its length and its set
			// places. New elements are named after the field and index, as icons0, icons1, icons2.
			Array items = (Array) f.GetValue(component) ?? Array.CreateInstance(type, 3);
			for (int i = 0; i < items.Length; i++) items.SetValue(items.GetValue(i) ?? Make(type, f.Name + i), i);
			f.SetValue(component, items);
		}
	}

	static object Make (Type type, string name) {
		GameObject gameObject = new GameObject(name);
		// A component field gets its own object, left active.
		if (type != typeof(GameObject)) return gameObject.AddComponent(type);
		gameObject.SetActive(false);
		return gameObject;
	}
}

static class Program {

	static void Main () {
		Scene.Build();
		ScriptOptions options = ScriptOptions.Default
			.AddReferences(typeof(GUICallbacks).Assembly, typeof(Scene).Assembly)
			.AddImports("System", "System.Linq", "UnityEngine", "LabCave", "KidozSDK", "Purchases");
		ScriptState<object> state = null;
		string line;
		while ((line = Console.ReadLine()) != null) {
			object result = null;
			try {
				// Each line after the first continues the last good state, so earlier declarations
				// stay visible. A failed line leaves state as it was.
				state = (state == null ? CSharpScript.RunAsync(line, options) : state.ContinueWithAsync(line, options)).GetAwaiter().GetResult();
				result = state.ReturnValue;
				// A frame is stepped only when the line succeeds.
				Engine.Step();
			} catch (Exception e) {
				Console.WriteLine((e.InnerException ?? e).Message);
			}
			// Void lines and failed lines print no result.
			if (result != null) Console.WriteLine(result);
		}
	}
}
