/*
 * Builds in code the object trees of the screens and items that Program opens. Each builder makes
 * its nodes through Node, adds the screen's component, and fills that component's public fields
 * with the children it has just made. Ladder also calls RewardItem and DoorPick. Ladder,
 * RewardItem, DoorPick and Tournament hand extra objects to Engine.AddAsset under the names that
 * other code loads them by. For example, DoorPick uses the number of its scene enum, which is the
 * string that SceneManager.loadScene passes to Resources.Load.
 */
using UnityEngine;
using com.think.ResConst;

/// <summary>
/// The prefabs of the jobs, built as the scene would hold them; they sit under the engine's inactive
/// prefab holder, and the ones that the code loads by itself are put where Resources.Load finds them.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Node is the one place here that creates a GameObject; every other builder goes through it,
    /// so each object gets a parent and a local position on the z = 0 plane.
    /// </summary>
    public static GameObject Node(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // A null parent falls back to Engine.Prefabs, so every root and every builder argument
        // given as null ends up under that holder.
        go.transform.parent = (parent ?? Engine.Prefabs).transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Add makes a child node and puts a single component of type T on it, so each widget has its
    /// own object, named as given.
    /// </summary>
    public static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component, new()
    {
        return Node(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>An object that NGUI can click: it has a collider.</summary>
    public static GameObject Button(string name, GameObject parent, float x = 0, float y = 0)
    {
        // The collider is what Program.Click checks (active, non-null and enabled) before it sends
        // OnClick, so a node without one cannot be clicked.
        GameObject go = Node(name, parent, x, y);
        go.AddComponent<Collider>();
        return go;
    }

    public static UILabel[] Labels(GameObject parent, params string[] names)
    {
        // The labels come back in the order of the names, and callers index mLabels by that order;
        // for example, Labels(root, "Rank", "Name", "Score", "Wheel") gives rank at 0 and wheel at
        // 3.
        UILabel[] labels = new UILabel[names.Length];
        for (int i = 0; i < names.Length; i++) labels[i] = Add<UILabel>(names[i], parent);
        return labels;
    }

    /// <summary>An open copy of a prefab, as a scene load gives it.</summary>
    public static T Open<T>(GameObject prefab) where T : class
    {
        // Open instantiates the whole prefab tree and returns the T found on the copy's root, so
        // the prefab itself stays untouched under the holder.
        return ((GameObject)Object.Instantiate(prefab)).GetComponent<T>();
    }

    /// <summary>A label that blinks: ShineScript on the root targets it, and it has a tick element.</summary>
    public static GameObject Blink()
    {
        GameObject root = Node("Blink");
        // The label is the root's only child when it is built, which Program relies on when it
        // counts childCount - 1 as the extra blink roots.
        UILabel label = Add<UILabel>("Label", root);
        label.gameObject.AddComponent<TickShineLabelElement>();
        ShineScript shine = root.AddComponent<ShineScript>();
        shine.target = label.gameObject;
        return root;
    }

    public static GameObject TestObject(byte id)
    {
        // The id given here is stored on the Test component before any copy is made, so every
        // Instantiate of this object carries the same id.
        GameObject go = Node("TestObject");
        go.AddComponent<Test>().id = id;
        return go;
    }

    /// <summary>The ladder screen, with two routes and the shared assets that the ladder loads.</summary>
    public static GameObject Ladder()
    {
        GameObject root = Node("ExclusiveLevel");
        // The two buttons and the two labels are direct children of the root, while the routes are
        // not placed under mAnchor here.
        ExclusiveLevel screen = root.AddComponent<ExclusiveLevel>();
        screen.mAnchor = Node("Anchor", root);
        screen.mLblCurrentLevel = Add<UILabel>("Chapter", root);
        screen.mLblCurrentToken = Add<UILabel>("Token", root);
        screen.mBtnReset = Button("Reset", root);
        screen.mBtnSaoDang = Button("Sweep", root);
        // One reward prefab is built and shared by both routes, so both routes reference the same
        // object.
        GameObject reward = RewardItem();
        screen.mlevelroutes = new[] { Route("Route1", reward), Route("Route2", reward) };
        // DoorPick's return value is dropped; the call is made so that its scene root is
        // registered as an asset while the ladder is built.
        DoorPick();
        // The dialog has no parent, so it sits under Engine.Prefabs; it is registered under
        // "ConfirmDialog" with one label, whose text Program.Dialog reads.
        GameObject dialog = Node("ConfirmDialog");
        Add<UILabel>("Text", dialog);
        Engine.AddAsset("ConfirmDialog", dialog);
        return root;
    }

    /// <summary>Ten points, each with its icon as first child, nine lines and the marker.</summary>
    public static GameObject Route(string name, GameObject rewardItem)
    {
        GameObject root = Node(name);
        ExclusiveLevelRouteItem route = root.AddComponent<ExclusiveLevelRouteItem>();
        route.mRewardItemPre = rewardItem;
        // Ten points but nine lines, because the lines are made in the same loop only while i < 9.
        route.mPoints = new GameObject[10];
        route.mRouteLines = new GameObject[9];
        for (int i = 0; i < 10; i++)
        {
            // Points zigzag: x grows by 100 per index, and y is 50 on odd indices and 0 on even
            // ones. For example, point 3 sits at (300, 50) and point 4 at (400, 0).
            route.mPoints[i] = Button("Point" + i, root, 100 * i, 50 * (i % 2));
            // The icon is made before any other child of the point, so it is the point's first
            // child; Program.Cleared looks through the point's children for a sprite named
            // "21032".
            Add<UISprite>("Icon", route.mPoints[i]).spriteName = "21031";
            if (i < 9) route.mRouteLines[i] = Node("Line" + i, root);
        }
        // The marker's parent is the route root here; Program prints whatever parent it has after
        // the screen has run.
        route.mObjXX = Node("Marker", root).transform;
        return root;
    }

    public static GameObject RewardItem()
    {
        GameObject root = Node("RewardItem");
        ExclusiveLevelRewardItem item = root.AddComponent<ExclusiveLevelRewardItem>();
        // Both atlases are made with a null parent, so they live under Engine.Prefabs and not
        // inside the reward item; copies of the item keep referring to these same two atlases.
        item.m_Atlas = new[] { Add<UIAtlas>("CommonAtlas", null), Add<UIAtlas>("ResourceAtlas", null) };
        item.lblreward = Add<UILabel>("Label", root);
        item.sprIcon = Add<UISprite>("Icon", root);
        // TexIcon and TexFrag share one parent node, and Program reports that node's shown state
        // as the texture's state.
        GameObject texture = Node("Texture", root);
        item.TexIcon = Add<UITexture>("TexIcon", texture);
        item.TexFrag = Add<UITexture>("TexFrag", texture);
        // TexFrag starts with its own material named "Frag", so Program can tell it apart from a
        // material that is loaded later.
        item.TexFrag.material = new Material { name = "Frag" };
        // This material is registered under "Ui/7", a path that Utils.GetMaterial can load through
        // Resources.Load.
        Engine.AddAsset("Ui/7", new Material { name = "Ui/7" });
        return root;
    }

    /// <summary>The door-pick scene, three doors with their flags and the effects 70032-70034.</summary>
    public static GameObject DoorPick()
    {
        GameObject root = Node("ExclusiveLevelSelect");
        ExclusiveLevelSelect screen = root.AddComponent<ExclusiveLevelSelect>();
        screen.mCurrenLevel = Add<UILabel>("Level", root);
        screen.mLblDesc = Add<UILabel>("Desc", root, 0, -600);
        screen.selectItems = new ExclusiveLevelSelectItem[3];
        screen.mFlagSpr = new UISprite[3];
        // These are the x positions of doors 1 to 3; all three doors sit at y = 103.
        float[] xs = { -363, 0, 370 };
        for (int i = 0; i < 3; i++)
        {
            GameObject door = Button("Door" + (i + 1), root, xs[i], 103);
            screen.selectItems[i] = door.AddComponent<ExclusiveLevelSelectItem>();
            // Select ids start at 1, so the door at index 1 has id 2.
            screen.selectItems[i].mSelectId = i + 1;
            screen.selectItems[i].mSprResult = Add<UISprite>("Result", door);
            // Each door's result sprite starts hidden; Program shows a result only when that
            // sprite becomes active.
            screen.selectItems[i].mSprResult.gameObject.SetActive(false);
            screen.mFlagSpr[i] = Add<UISprite>("Flag", door);
        }
        // The three effect nodes are named "70032", "70033" and "70034" and keep that order in
        // m_FXs.
        screen.m_FXs = new[] { Node("70032", root), Node("70033", root), Node("70034", root) };
        Engine.AddAsset(((int)SceneEnum.ExclusiveLevelSelect).ToString(), root);
        return root;
    }

    /// <summary>The tournament screen; scene 60612, which its back button shows again, is put as an asset.</summary>
    public static GameObject Tournament()
    {
        GameObject root = Node("CrossServerWar4");
        CrossServerWar4ViewScript screen = root.AddComponent<CrossServerWar4ViewScript>();
        screen.mDragScoreList = Add<UIDraggablePanel>("ScorePanel", root);
        // Each grid is made under its panel, so a row in a grid has the panel as its parent's
        // parent; Program prints that name for each row.
        screen.mGriScoreList = Add<UIGrid>("Grid", screen.mDragScoreList.gameObject);
        screen.mDragResultList = Add<UIDraggablePanel>("RecordPanel", root);
        screen.mGriResultList = Add<UIGrid>("Grid", screen.mDragResultList.gameObject);
        screen.mBtnBack = Button("Back", root);
        screen.mBtnScoreView = Button("ScoreTab", root);
        screen.mBtnRecordView = Button("RecordTab", root);
        // The backgrounds are children of the tab buttons, so index 0 belongs to the score tab and
        // index 1 to the record tab; only the second one gets a sprite name here.
        screen.mSprSelectBg = new[] { Add<UISprite>("Bg", screen.mBtnScoreView), Add<UISprite>("Bg", screen.mBtnRecordView) };
        screen.mSprSelectBg[1].spriteName = "10098";
        screen.mLbl = Node("ScoreHeader", root);
        screen.mLblTip = Node("ScoreTip", root);
        screen.mSelfInfo = Labels(root, "MyRank", "MyName", "MyScore", "MyWheel");
        // The row prefab has no parent, so it stays under Engine.Prefabs while the screen makes
        // rows from it.
        screen.mPreKuaFuPlayerGrade = Node("GradeRow");
        screen.mPreKuaFuPlayerGrade.AddComponent<CSkuaFuPlayerGradeItem>().mLabels = Labels(screen.mPreKuaFuPlayerGrade, "Rank", "Name", "Score", "Wheel");
        screen.mPreKuaFuPlayerResult = Node("RecordRow");
        screen.mPreKuaFuPlayerResult.AddComponent<CSKuaFuPlayerResultItem>().mLabels = Labels(screen.mPreKuaFuPlayerResult, "Attack", "Defend", "Win");
        // The object named "60612" carries a plain SceneViewer and is registered under the same
        // string; Program loads it with SceneManager.loadScene((SceneEnum)60612).
        GameObject scene = Node("60612");
        scene.AddComponent<SceneViewer>();
        Engine.AddAsset("60612", scene);
        return root;
    }

    public static GameObject Knockout()
    {
        GameObject root = Node("CrossServerWar6");
        CrossServerWar6ViewScript screen = root.AddComponent<CrossServerWar6ViewScript>();
        screen.mBtnBack = Button("Back", root);
        screen.mCSResultItems = new CSResultItem[3];
        for (int i = 0; i < 3; i++)
        {
            screen.mCSResultItems[i] = Add<CSResultItem>("Log" + i, root);
            screen.mCSResultItems[i].mLabels = Labels(screen.mCSResultItems[i].gameObject, "Attack", "Defend", "Win");
        }
        return root;
    }

    public static GameObject CustomerService()
    {
        GameObject root = Node("CustomerService");
        CustomerServiceViewScript screen = root.AddComponent<CustomerServiceViewScript>();
        // The input and the log label are the screen's only two widgets.
        screen.inputInfo = Add<UIInput>("Input", root);
        screen.labelInfo = Add<UILabel>("Log", root);
        return root;
    }
}
