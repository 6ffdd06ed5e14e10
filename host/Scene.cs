// The example's scene: what the engine's scene would hold for the configurator's scripts. One root
// object per controller, named after its class; every serialized reference filled with a child named
// after its field that holds the component of the field's type; prefab fields holding inactive objects;
// arrays and lists sized as the code indexes them. A generic filler does most of it; the tables below
// list what it can't guess.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalnolor;
using DalnolorEvent;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>The controllers at the root of the scene, in the scene's order.</summary>
    static readonly Type[] Roots =
    {
        typeof(GUIManagerViewController), typeof(LanguageManager), typeof(LocationScript), typeof(FilterHandler),
        typeof(NotificationCenter), typeof(TitlePanelController), typeof(TitleSceneViewController), typeof(SceneManager),
        typeof(FreeLookCam), typeof(GameManagerController), typeof(DescriptionContainerStairController),
        typeof(WelcomeViewController), typeof(InsideOutside_ViewController), typeof(FamilyModelsViewController),
        typeof(SpecificationExteriorStair_ViewController), typeof(SpecificationsViewController),
        typeof(StairsModels_ViewController), typeof(StairsDetails_ViewController), typeof(PriceView_Controller),
        typeof(ERViewController), typeof(ManagerERController), typeof(CameraPrintScreen), typeof(MainCameraController),
    };

    /// <summary>Components that sit beside a controller on its own object.</summary>
    static readonly Dictionary<Type, Type[]> Beside = new Dictionary<Type, Type[]>
    {
        { typeof(TitlePanelController), new[] { typeof(BoxCollider2D) } },
        { typeof(TitleSceneViewController), new[] { typeof(GridLayoutGroup) } },
        { typeof(GUIManagerViewController), new[] { typeof(GoogleAnalyticsV4) } },
        { typeof(ManagerERController), new[] { typeof(NotificationController), typeof(CurrentStairController) } },
        { typeof(MainCameraController), new[] { typeof(Camera) } },
        { typeof(ClasicController), new[] { typeof(HorizontalLayoutGroup) } },
        { typeof(ModernController), new[] { typeof(HorizontalLayoutGroup) } },
        { typeof(SpaceSaverController), new[] { typeof(HorizontalLayoutGroup) } },
        { typeof(ClasicTurnanta_Controller), new[] { typeof(Image) } },
        { typeof(SpaceSaverTurnanta_Controller), new[] { typeof(Image) } },
    };

    /// <summary>GameObject fields whose object carries a component of the project.</summary>
    static readonly Dictionary<string, Type[]> Carries = new Dictionary<string, Type[]>
    {
        { "TitleSceneViewController.*", new[] { typeof(Text), typeof(LayoutElement) } },
        { "SpecificationsViewController.modernPanel", new[] { typeof(ModernController) } },
        { "SpecificationsViewController.classicPanel", new[] { typeof(ClasicController) } },
        { "SpecificationsViewController.spaceSaverPanel", new[] { typeof(SpaceSaverController) } },
        { "SpecificationsViewController.spiralPanel", new[] { typeof(SpiralStairController) } },
        { "SpecificationsViewController.loftLaddersPanel", new[] { typeof(LoftLaddersController) } },
        { "ModernController.simple", new[] { typeof(ModernSimple_Controller) } },
        { "ModernController.turnanta", new[] { typeof(ModernTurnanta_Controller) } },
        { "ModernController.uShape", new[] { typeof(ModernUShape_Controller) } },
        { "ClasicController.simple", new[] { typeof(ClasicSimple_Controller) } },
        { "ClasicController.turnanta", new[] { typeof(ClasicTurnanta_Controller) } },
        { "SpaceSaverController.spaceSaverSimpla", new[] { typeof(SpaceSaverSimple_Controller) } },
        { "SpaceSaverController.spaceSaverTurnanta", new[] { typeof(SpaceSaverTurnanta_Controller) } },
        { "SpecificationExteriorStair_ViewController.simple", new[] { typeof(SimpleStairSpecificationExterior) } },
        { "SpecificationExteriorStair_ViewController.turnanta", new[] { typeof(TurnantaStairSpecificationExterior) } },
        { "SpecificationExteriorStair_ViewController.spiral", new[] { typeof(SpiralStairSpecificationExterior) } },
        { "StairsDetails_ViewController.customizeStairPanel", new[] { typeof(CustomizeStairController) } },
        { "StairsDetails_ViewController.editPanel", new[] { typeof(Button) } },
        { "StairsDetails_ViewController.infoPanel", new[] { typeof(Button) } },
        { "CustomizeStairController.supportCustomize", new[] { typeof(SupportCustomizeController) } },
        { "PriceView_Controller.pdfViewer", new[] { typeof(PdfViewer_Controller), typeof(Image) } },
        { "ChangeRoomMaterial.roomPrefab", new[] { typeof(MeshRenderer) } },
        { "MainCameraController.rawCameraTexture", new[] { typeof(RawImage) } },
        { "SpiralStairSpecificationExterior.spiralStairModelImage", new[] { typeof(Image) } },
        { "TurnantaStairSpecificationExterior.stairTurnantaModelImage", new[] { typeof(Image) } },
        { "SpecificationsViewController.infoTutorialPanel", new[] { typeof(Image) } },
        { "SpecificationExteriorStair_ViewController.infoTutorialPanel", new[] { typeof(Image) } },
    };

    /// <summary>Fields that hold a prefab: an inactive object, never in the scene, with these components.</summary>
    static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
    {
        { "NotificationCenter.notifyPrefab", new[] { typeof(NotifyController) } },
        { "NotificationCenter.notifyExitPrefab", new[] { typeof(NotifyExitApplication) } },
        { "InsideOutside_ViewController.selectionPanelPrefab", new[] { typeof(SelectionController), typeof(Button) } },
        { "FamilyModelsViewController.imageContainerPrefab", new[] { typeof(ImageContainerController) } },
        { "StairsModels_ViewController.imageContainerPrefab", new[] { typeof(ImageContainerStairsModels) } },
        { "DescriptionContainerStairController.descriptionPanelPrefab", new[] { typeof(Text) } },
        { "PdfViewer_Controller.totalPDF", new Type[0] },
        { "RailingCustomizeController.popInRailing", new[] { typeof(Popup), typeof(Image), typeof(Text) } },
    };

    /// <summary>Names of the objects of a list or array field, where the code reads the names.</summary>
    static readonly Dictionary<string, string[]> Names = new Dictionary<string, string[]>
    {
        { "WelcomeViewController.languageButtons", new[] { "ROButton", "ENButton", "FRButton", "DEButton", "ESButton", "NLButton" } },
        { "ClasicController.StairTypesButtons", new[] { "withRailingButton", "withoutRailingButton" } },
    };

    /// <summary>How many elements an array or list gets where the code indexes past the default.</summary>
    static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>
    {
        { "InsideOutside_ViewController.ImagePanelInsideOutside", 2 },
        { "FamilyModelsViewController.tempImg", 5 },
        { "PriceView_Controller.pricePrefab", 0 },
    };

    /// <summary>What the scene sets beyond the references: ids and the children the code reads by index.</summary>
    static void Finish()
    {
        var classic = Scene.Find("SpecificationsViewController/classicPanel").GetComponent<ClasicController>();
        for (int i = 0; i < classic.StairTypesButtons.Length; i++)
        {
            // Button 0 is the stair with railing, which is type 1.
            classic.StairTypesButtons[i].gameObject.AddComponent<ClassicStairType>().panelIdClicked = 1 - i;
            // The railing choice is the type step's content, so it shows and hides with TypeStair.
            classic.StairTypesButtons[i].transform.SetParent(classic.TypeStair.transform, false);
        }
        var specs = (SpecificationsViewController)roots[typeof(SpecificationsViewController)];
        specs.withRailing.transform.SetParent(classic.TypeStair.transform, false);
        specs.withoutRailing.transform.SetParent(classic.TypeStair.transform, false);
        // The simple and turning choices are the pictures step's content, shown with ClassicStairs.
        classic.simple.transform.SetParent(classic.ClassicStairs.transform, false);
        classic.turnanta.transform.SetParent(classic.ClassicStairs.transform, false);
        // The models view's scroll moves the tiles' content view.
        var models = (StairsModels_ViewController)roots[typeof(StairsModels_ViewController)];
        models.scrollRect.content = (RectTransform)models.contentView.transform;
        // The family view's notice panel stays shown when that view is hidden; its child 1 holds the picture.
        var family = (FamilyModelsViewController)roots[typeof(FamilyModelsViewController)];
        family.notifyModalPanel.transform.SetParent(null, false);
        Child(family.notifyModalPanel, "title").AddComponent<Text>();
        Child(family.notifyModalPanel, "picture").AddComponent<Image>();
        // A price row holds, in the order that the price view and the quote sheet index them: the
        // code, a separator, the description, the EAN, the quantity, the price and a frame.
        var price = (PriceView_Controller)roots[typeof(PriceView_Controller)];
        price.contentPrefab.AddComponent<ContentPriceController>();
        Child(price.contentPrefab, "code").AddComponent<Text>();
        Child(price.contentPrefab, "separator").AddComponent<Image>();
        Child(price.contentPrefab, "description").AddComponent<Text>();
        Child(price.contentPrefab, "ean").AddComponent<Text>();
        GameObject quantity = Child(price.contentPrefab, "quantity");
        Decorate(quantity, quantity.AddComponent<InputField>());
        Child(price.contentPrefab, "price").AddComponent<Text>();
        Child(price.contentPrefab, "frame");
        // The quote sheet's total row: its title first, its value fourth.
        var sheet = price.pdfViewer.GetComponent<PdfViewer_Controller>();
        foreach (string cell in new[] { "title", "code", "quantity", "value" }) Child(sheet.totalPDF, cell).AddComponent<Text>();
        // The room view's camera shows its feed while the room view is open; it looks at the room from 10 units.
        roots[typeof(MainCameraController)].transform.SetParent(roots[typeof(ERViewController)].transform, false);
        roots[typeof(MainCameraController)].transform.localPosition = new Vector3(0, 0, -10);
        // The description of the details view lies in its description panel.
        var details = (StairsDetails_ViewController)roots[typeof(StairsDetails_ViewController)];
        roots[typeof(DescriptionContainerStairController)].transform.SetParent(details.DescriptionPanelCustomize.transform, false);
        // The stair is built and put back under the details view's preview object, hidden with it.
        ((SceneManager)roots[typeof(SceneManager)]).previewTransform = details.parentForFinalStair.transform;
    }

    /// <summary>Objects that the scene holds hidden until the code shows them.</summary>
    static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "SpecificationsViewController.modernPanel", "SpecificationsViewController.classicPanel", "SpecificationsViewController.spiralPanel",
        "SpecificationsViewController.loftLaddersPanel", "SpecificationsViewController.spaceSaverPanel", "SpecificationsViewController.infoTutorialPanel",
        "ModernController.simple", "ModernController.turnanta", "ClasicController.simple", "ClasicController.turnanta",
        "ClasicController.TypeStair", "ClasicController.ClassicStairs", "SpaceSaverController.spaceSaverSimpla", "SpaceSaverController.spaceSaverTurnanta",
        "SpecificationExteriorStair_ViewController.infoTutorialPanel", "PriceView_Controller.pdfViewer",
        "NotificationController.panelNotification", "CameraPrintScreen.testObj", "MainCameraController.panelScreenShot",
        "SimpleStairSpecificationExterior.infoTutorialPanel", "TurnantaStairSpecificationExterior.infoTutorialPanel",
        "SpiralStairSpecificationExterior.infoTutorialPanel",
        // The floor-to-floor field, which no form shows or reads.
        "ModernSimple_Controller.heigthFloorFloor", "ModernTurnanta_Controller.heigthFloorFloor", "ModernUShape_Controller.heigthFloorFloor",
        "ClasicSimple_Controller.heigthFloorFloor", "ClasicTurnanta_Controller.heigthFloorFloor", "SpaceSaverSimple_Controller.heigthFloorFloor",
        "SpaceSaverTurnanta_Controller.heigthFloorFloor", "SpiralStairController.heigthFloorFloor", "LoftLaddersController.heigthFloorFloor",
    };

    /// <summary>References that the code sets as it runs, empty in the scene.</summary>
    static readonly HashSet<string> Unset = new HashSet<string> { "CurrentStairController.currentStairPrefab", "FreeLookCam.rotateGameObject" };

    /// <summary>Classes of the project that the code makes with new, never objects of the scene.</summary>
    static readonly Type[] Data = { typeof(Stair), typeof(Language) };

    const int DefaultSize = 6;

    static Dictionary<Type, Component> roots;

    /// <summary>Builds the scene and wakes it, as the engine loads a scene.</summary>
    public static void Build()
    {
        Engine.Reset();
        Engine.Loading = true;
        roots = new Dictionary<Type, Component>();
        foreach (Type type in Roots)
        {
            var go = new GameObject(type.Name);
            go.AddComponent<RectTransform>();
            roots[type] = go.AddComponent(type);
        }
        foreach (Component root in roots.Values.ToList()) Decorate(root.gameObject, root);
        Finish();
        Engine.Loading = false;
        Engine.Load();
    }

    static void Decorate(GameObject go, Component component)
    {
        if (Beside.TryGetValue(component.GetType(), out Type[] extra))
        {
            foreach (Type t in extra) Decorate(go, go.AddComponent(t));
        }
        if (component is MonoBehaviour && !(component.GetType().Namespace ?? string.Empty).StartsWith("UnityEngine")) Fill(component);
        if (component is Button && go.GetComponent<Image>() == null)
        {
            go.AddComponent<Image>();
            Child(go, "Text").AddComponent<Text>();
        }
        if (component is InputField input)
        {
            input.placeholder = Child(go, "Placeholder").AddComponent<Text>();
            input.textComponent = Child(go, "Text").AddComponent<Text>();
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        var chain = new List<Type>();
        for (Type t = type; t != null && t.Assembly == typeof(Stair).Assembly; t = t.BaseType) chain.Insert(0, t);
        foreach (Type t in chain)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) yield return f;
            }
        }
    }

    static void Fill(Component owner)
    {
        foreach (FieldInfo f in SerializedFields(owner.GetType()))
        {
            string key = owner.GetType().Name + "." + f.Name;
            Type ft = f.FieldType;
            object current = f.GetValue(owner);
            if ((current is UnityEngine.Object o && o != null) || Unset.Contains(key)) continue;
            if (Data.Contains(ft) || (ft.IsGenericType && Data.Contains(ft.GetGenericArguments()[0]))) continue;
            if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                if (!typeof(UnityEngine.Object).IsAssignableFrom(et)) continue;
                string[] names = Names.TryGetValue(key, out string[] n) ? n : null;
                int size = names != null ? names.Length : Sizes.TryGetValue(key, out int s) ? s : DefaultSize;
                var items = new List<object>();
                for (int i = 0; i < size; i++) items.Add(Make(owner, key, et, names != null ? names[i] : f.Name + i));
                if (names != null && et == typeof(Button))
                {
                    for (int i = 0; i < size; i++) ((Button)items[i]).GetComponentInChildren<Text>().text = names[i].Replace("Button", string.Empty);
                }
                if (ft.IsArray)
                {
                    Array arr = Array.CreateInstance(et, size);
                    for (int i = 0; i < size; i++) arr.SetValue(items[i], i);
                    f.SetValue(owner, arr);
                }
                else
                {
                    var list = (IList)Activator.CreateInstance(ft);
                    foreach (object item in items) list.Add(item);
                    f.SetValue(owner, list);
                }
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
            {
                object made = Make(owner, key, ft, f.Name);
                if (made != null) f.SetValue(owner, made);
            }
        }
    }

    static object Make(Component owner, string key, Type type, string name)
    {
        if (type == typeof(Sprite))
        {
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return sprite;
        }
        if (type == typeof(Material)) return new Material(name);
        if (roots.TryGetValue(type, out Component root)) return root;
        if (type != typeof(GameObject) && type != typeof(Transform) && type != typeof(RectTransform) && !typeof(Component).IsAssignableFrom(type)) return null;
        GameObject go;
        if (Prefabs.TryGetValue(key, out Type[] prefabTypes))
        {
            go = new GameObject(name);
            go.AddComponent<RectTransform>();
            Engine.MakeAsset(go);
            foreach (Type t in prefabTypes) Decorate(go, go.AddComponent(t));
        }
        else
        {
            go = Child(owner.gameObject, name);
            Type[] carried;
            if (Carries.TryGetValue(key, out carried) || Carries.TryGetValue(owner.GetType().Name + ".*", out carried))
            {
                foreach (Type t in carried) Decorate(go, go.AddComponent(t));
            }
            if (Hidden.Contains(key)) go.SetActive(false);
        }
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
        Component c = go.GetComponent(type);
        if (c == null)
        {
            c = go.AddComponent(type);
            Decorate(go, c);
        }
        return c;
    }

    /// <summary>The object at PATH: names from a root down, joined by '/'; Name[i] is the i-th of that name.</summary>
    public static GameObject Find(string path)
    {
        IEnumerable<GameObject> level = Engine.SceneRoots();
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int index = 0;
            int open = part.LastIndexOf('[');
            if (open > 0 && part.EndsWith("]"))
            {
                name = part.Substring(0, open);
                index = int.Parse(part.Substring(open + 1, part.Length - open - 2));
            }
            found = level.Where(g => g.name == name).ElementAtOrDefault(index);
            if (found == null) return null;
            level = found.transform.Cast<Transform>().Select(t => t.gameObject);
        }
        return found;
    }

    /// <summary>The path of an object, as Find reads it.</summary>
    public static string PathOf(GameObject go)
    {
        var parts = new List<string>();
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            IEnumerable<GameObject> siblings = t.parent == null ? Engine.SceneRoots() : t.parent.Cast<Transform>().Select(c => c.gameObject);
            List<GameObject> same = siblings.Where(g => g.name == t.name).ToList();
            int index = same.IndexOf(t.gameObject);
            parts.Insert(0, same.Count > 1 ? t.name + "[" + index + "]" : t.name);
        }
        return string.Join("/", parts);
    }

    /// <summary>The path and text of every active Text and InputField, in hierarchy order.</summary>
    public static List<string> Show()
    {
        var lines = new List<string>();
        foreach (GameObject root in Engine.SceneRoots())
        {
            foreach (Component c in root.GetComponentsInChildren<Component>())
            {
                if (c is Text text && c.GetComponentInParent<InputField>() == null) lines.Add(PathOf(c.gameObject) + ": " + text.text);
                else if (c is InputField input) lines.Add(PathOf(c.gameObject) + ": [" + input.text + "]");
            }
        }
        return lines;
    }
}
