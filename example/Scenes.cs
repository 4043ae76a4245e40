// Scenes.cs: builds the prefabs and registers the scenes of SCENES.md on the engine stand-in (in place of the engine's asset files).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Scene names of the four stages, in the same order as the level labels Diner, Trailer, Ring
    /// and Knast, so LevelItem i loads Stages[i].
    /// </summary>
    public static readonly string[] Stages = { "Dinerstage_PC", "Trailerstage_PC", "Ringstage_PC", "Knaststage_PC" };

    // CombatBehaviour's attack clip fields and the move names StopAnim/ReplayAnims look up.
    static readonly Dictionary<string, string> Moves = new Dictionary<string, string> {
        { "lightAttack", "AttackLight" }, { "mediumAttack", "AttackMedium" }, { "heavyAttack", "AttackHeavy" },
        { "crouchLightAttack", "CrouchAttackLight" }, { "crouchMediumAttack", "CrouchAttackMedium" },
        { "crouchHeavyAttack", "CrouchAttackHeavy" } };
    /// <summary>
    /// Fill gives clips for these fields a length of 4 seconds instead of 1.
    /// </summary>
    static readonly HashSet<string> LongClips = new HashSet<string> { "Ultra1Attack", "Ultra2Attack", "animUltra1GetsHit" };
    /// <summary>
    /// Public instance fields only: private or static fields are never filled, bannered or scanned
    /// for clips.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Public | BindingFlags.Instance;

    // One set of sound placeholders, named after EffectHandler's and Footsteps' clip fields.
    static Dictionary<string, AudioClip> sounds;

    public static void Register()
    {
        // Rebuilt on every Register, and needed before any Fill, which looks AudioClip fields up
        // here by field name. There is one clip per name, so every field of that name, in any
        // component or character, shares the same 1-second clip.
        sounds = new Dictionary<string, AudioClip>();
        foreach (var t in new[] { typeof(EffectHandler), typeof(Footsteps) })
            foreach (var f in t.GetFields(Fields))
                if (f.FieldType == typeof(AudioClip) && !sounds.ContainsKey(f.Name)) sounds[f.Name] = new AudioClip(f.Name, 1f);

        // The index order matches the character labels below, so portrait i gets fighters[i].
        // Every stage pits fighters[0] against fighters[1].
        var fighters = new[] { "Trucker", "Slender", "Boxy", "Knaster" }.Select(n => Fighter(n, n, true, false)).ToArray();
        // CharacterTest has no "Level", which CombatBehaviour.Start reads when stabObjects is set.
        var testP1 = Fighter("TruckerTest", "Trucker", false, false);
        // Only the second test fighter gets TestAI.
        var testP2 = Fighter("SlenderTest", "Slender", false, true);

        // Only GameTypeDialog is tagged, with "MainMenu". The item names become texture prefixes,
        // such as "quit_".
        var gameType = SelectMenu("GameTypeDialog", "MainMenu", "singlePlayer", "multiPlayer", "controls", "credits", "quit", "buyFullGame");
        var confirm = SelectMenu("ConfirmDialog", null, "yes", "no");
        var characters = PortraitMenu("CharacterDialog", false, "CharacterItem", new[] { "Trucker", "Slender", "Boxy", "Knaster" },
            (item, i) => item.prefab = fighters[i]);
        var levels = PortraitMenu("LevelSelectDialog", true, "LevelItem", new[] { "Diner", "Trailer", "Ring", "Knast" },
            (item, i) => item.stageName = Stages[i]);
        var controls = Engine.Prefab("ControlsDialog", r => { r.AddComponent<Dialog>(); Mesh(r); });
        var credits = Engine.Prefab("CreditsDialog", r => { r.AddComponent<Dialog>(); Mesh(r); r.AddComponent<Credittext>(); });
        // The loading plane shows a looping flipbook of three placeholder frames, Loading0 to
        // Loading2.
        var loading = Engine.Prefab("LoadingPlane", r => {
            Mesh(r);
            r.AddComponent<FlipbookAnimation>().actions = new List<FlipbookAnimation.Action> { new FlipbookAnimation.Action {
                name = "Loading", loop = true, frames = Enumerable.Range(0, 3).Select(i => (Texture)Tex("Loading" + i)).ToList() } };
            r.AddComponent<LoadBehaviour>();
        });

        Engine.RegisterScene("ConfigurableStage", () => {
            MainCamera(0, 0, -10);
            var setup = Obj("LevelSetup").AddComponent<LevelSetup>();
            setup.selectionDialogPrefab = gameType; setup.confirmDialogPrefab = confirm;
            setup.playerSelectionPrefab = characters; setup.levelSelectionPrefab = levels;
            setup.controlsDialogPrefab = controls; setup.creditsDialogPrefab = credits; setup.loadingPlanePrefab = loading;
            Ouya();
            SoundStuff();
            Obj("KillRoundMusic").AddComponent<KillRoundMusic>();
            Obj("SetResolution").AddComponent<SetResolution>().active = true;
            // The truck starts on Waypoint1's position, (-8,0,5), and its path runs through
            // (0,0,6) to (8,0,5).
            Obj("BackgroundTruck", -8, 0, 5).AddComponent<MoveAlongWaypoints>().path =
                new[] { Obj("Waypoint1", -8, 0, 5), Obj("Waypoint2", 0, 0, 6), Obj("Waypoint3", 8, 0, 5) }.Select(g => g.transform).ToArray();
        });
        // Each stage builds the same layout, with fighters[0] against fighters[1].
        foreach (var stage in Stages) Engine.RegisterScene(stage, () => Stage(fighters[0], fighters[1], false));
        Engine.RegisterScene("MainMenu", () => {
            MainCamera(0, 1, -10);
            var menu = Obj("MainMenu");
            Fill(menu.AddComponent<MainMenu>());
            menu.AddComponent<Buttonauswahl>();
        });
        Engine.RegisterScene("CharacterTest", () => Stage(testP1, testP2, true));
        Engine.RegisterScene("DebugMenu", () => {
            Ouya();
            ((GameObject)UnityEngine.Object.Instantiate(characters)).name = "CharacterDialog";
            Obj("DebugMenu").AddComponent<DebugMenu>();
        });
    }

    // A stage: camera, fighters' spawn points, floor and walls, banners, health bars, sound, props.
    static void Stage(GameObject p1, GameObject p2, bool characterTest)
    {
        // Built first, so the one SoundStuff object can be given to both NewMenu and ReplayMenu.
        var sound = SoundStuff();
        var cam = MainCamera(0, 2, -10);
        var cb = cam.AddComponent<CameraBehaviour>();
        // The camera's move path runs from (0,2,-10) to (0,2,-6), and both look points, like the
        // look target, are at (0,1,0).
        cb.movePath = new[] { Obj("MovePath0", 0, 2, -10).transform, Obj("MovePath1", 0, 2, -6).transform };
        cb.lookPath = new[] { Obj("LookPath0", 0, 1, 0).transform, Obj("LookPath1", 0, 1, 0).transform };
        cb.lookTarget = Obj("LookTarget", 0, 1, 0).transform;
        cb.lookTarget.gameObject.AddComponent<LookTarget>();
        cam.AddComponent<CamShake>();
        // Fill returns the component as its own type, so its fields and methods can be set in the
        // same expression.
        Fill(cam.AddComponent<NewMenu>()).SoundStuff = sound;
        Fill(cam.AddComponent<ReplayMenu>()).SoundStuff = sound;
        Fill(cam.AddComponent<UltraBar>()).WindowScreenRes();
        Fill(cam.AddComponent<Healthbarscript>()).WindowScreenRes();
        cam.AddComponent<BlurEffect>();
        cam.AddComponent<AudioSource>();

        // The test scene gets a CharacterTest instead of a Level, and so it has no Lamp.
        if (characterTest)
        {
            var test = Obj("CharacterTest").AddComponent<CharacterTest>();
            test.player1Character = p1; test.player2Character = p2;
        }
        else
        {
            var level = Obj("Level").AddComponent<Level>();
            level.player1Character = p1; level.player2Character = p2; level.player2AI = true;
            Child(level.gameObject, "Lamp", 0, 4, 2).AddComponent<StabScript>();
        }
        // The spawn points are three units either side of the centre. Player2Position is turned
        // 180 degrees about y to face Player1.
        Obj("Player1Position", -3).AddComponent<Gizmo>();
        var p2Pos = Obj("Player2Position", 3);
        p2Pos.transform.rotation = Quaternion.Euler(0, 180, 0);
        p2Pos.AddComponent<Gizmo>();

        // The floor's top face is at y=0, and it spans x from -15 to 15 and z from -2 to 2.
        Box(Obj("Floor"), new Vector3(0, -0.5f, 0), new Vector3(30, 1, 4), false);
        foreach (int side in new[] { -1, 1 })
        {
            // The walls stand at x = ±12.5 and are 1 wide, so their inner faces are at ±12. They
            // are 6 high about y=1.5, reaching from -1.5 to 4.5.
            var wall = Obj(side < 0 ? "BlockingVolume Left" : "BlockingVolume Right", 12.5f * side, 1.5f);
            Box(wall, Vector3.zero, new Vector3(1, 6, 4), false);
            // In front of the wall, clear of it and of the floor: only fighters enter it.
            var edge = Child(wall, "EdgeTrigger", -1.2f * side);
            // For the right wall the trigger centre is at x = 12.5 - 1.2 = 11.3, so it spans 10.7
            // to 11.9, short of the wall face at 12. Its height of 2.8 about y=1.5 spans 0.1 to
            // 2.9, above the floor top at 0.
            Box(edge, Vector3.zero, new Vector3(1.2f, 2.8f, 2), true);
            edge.AddComponent<YouShallNotPass>();
        }

        var text = Obj("CameraText").AddComponent<CameraTextScript>();
        // Banners creates the banner objects and sets the script's GameObject fields, so the
        // positions below can only be set after it.
        Banners(text, 0.5f, 0.5f);
        // Viewport y -0.3 is below the bottom edge of the screen.
        text.ultraAttackBanner.transform.position = new Vector3(0.5f, -0.3f, 0);
        text.Winner.transform.position = new Vector3(0.5f, -0.3f, 0);
        var presentation = Obj("PresentationScreen").AddComponent<PresentationScreen>();
        Banners(presentation, 0.5f, 0.5f);
        // The round banners sit high, at viewport y 0.75.
        foreach (var round in new[] { presentation.Round1, presentation.Round2, presentation.Round3 })
            round.transform.position = new Vector3(0.5f, 0.75f, 0);

        foreach (int side in new[] { -1, 1 })
        {
            // HealthBarP1 sits at (-5,5) and HealthBarP2 at (5,5), each with five rendered parts.
            var bar = Obj(side < 0 ? "HealthBarP1" : "HealthBarP2", 5 * side, 5);
            foreach (var part in new[] { "Portrait", "Win1", "Win2", "LifeBar", "UltraBar" }) Mesh(Child(bar, part));
            bar.AddComponent<HealthBar>();
        }

        // Just above the floor top at 0, each shadow under its player's spawn point.
        Obj("BlobShadowP1", -3, 0.01f).AddComponent<Blobshadow>().P1 = true;
        Obj("BlobShadowP2", 3, 0.01f).AddComponent<Blobshadow>().P1 = false;
        var prop = Obj("Mechanic", -6, 0, 3);
        var propSpeed = prop.AddComponent<AnimationSpeed>();
        propSpeed.AnimationComponent = prop.AddComponent<Animation>();
        // animationName is read after AddComponent, so the clip takes whatever name the new
        // component holds.
        propSpeed.AnimationComponent.AddClip(new AnimationClip(propSpeed.animationName, 1f), propSpeed.animationName);
        var smoke = Obj("Smoke", 6, 0, 3);
        smoke.AddComponent<ParticleSystem>();
        smoke.AddComponent<AutoDestroyParticle>();
    }

    // A fighter prefab: the prefab name is the character unless it is a test variant.
    static GameObject Fighter(string prefabName, string character, bool stabObjects, bool testAI) => Engine.Prefab(prefabName, root => {
        // The controller box spans y 0 to 2 and is 0.6 across, so it rests on the floor top when
        // the root is at y=0.
        var controller = root.AddComponent<CharacterController>();
        controller.center = new Vector3(0, 1, 0); controller.height = 2; controller.radius = 0.3f;
        // With "Trucker_", a Texture field named x becomes the texture "Trucker_x", and
        // lightAttack becomes the clip "Anim_Trucker_AttackLight".
        string prefix = character + "_";
        Fill(root.AddComponent<State>(), prefix);
        var animations = Fill(root.AddComponent<Animations>(), prefix);
        animations.OwnPlayer = root.transform;
        Fill(root.AddComponent<EffectHandler>());
        root.AddComponent<PlayerBehaviour>().POwn = root.transform;
        var combat = Fill(root.AddComponent<CombatBehaviour>(), prefix);
        combat.characterName = character;
        combat.stabObjects = stabObjects;
        root.AddComponent<AudioSource>();
        if (testAI) root.AddComponent<TestAI>();

        var body = Child(root, "Body");
        Child(body, "blobTarget");
        var animation = body.AddComponent<Animation>();
        // Every AnimationClip field of Animations and CombatBehaviour, already set by Fill, is
        // added to the Body's Animation under its clip name. Combat clips are added a second time
        // under name+"Inverse", so one clip backs two states.
        foreach (var c in new Component[] { animations, combat })
            foreach (var f in c.GetType().GetFields(Fields).Where(f => f.FieldType == typeof(AnimationClip)))
            {
                var clip = (AnimationClip)f.GetValue(c);
                animation.AddClip(clip, clip.name);
                if (c == combat) animation.AddClip(clip, clip.name + "Inverse");
            }

        var hitbox = Child(root, "Hitbox");
        hitbox.tag = "Hitbox";
        // The box is 0.9 wide and 0.6 deep and runs from y 0 to 2, giving the half width of 0.45
        // that the note on Limb uses.
        Box(hitbox, new Vector3(0, 1, 0), new Vector3(0.9f, 2, 0.6f), true);
        // Hands reach 0.455 in front: with the enemy's Hitbox (half width 0.45) they touch below a
        // distance of 0.905, so where an ultra dash ends (the enemy's SnapPoint, 0.9) but not at the
        // ~1.5 of ordinary play.
        GameObject Limb(string name, float x, float y, float z, float w, float h)
        {
            var g = Child(root, name, x, y, z);
            Box(g, Vector3.zero, new Vector3(w, h, 0.2f), true);
            g.AddComponent<CollisionHitbox>();
            return g;
        }
        // Each hand's centre is 0.25 in front and 0.41 wide, so its front face is at 0.25 + 0.205
        // = 0.455. The two hands differ only in z, at ±0.1.
        combat.attackbox1 = Limb("AttackBoxLeftHand", 0.25f, 1.3f, 0.1f, 0.41f, 0.25f);
        combat.attackbox2 = Limb("AttackBoxRightHand", 0.25f, 1.3f, -0.1f, 0.41f, 0.25f);
        // The feet carry Footsteps, whose sound fields Fill takes from the shared set.
        Fill(Limb("AttackBoxLeftFoot", 0.1f, 0.1f, 0.1f, 0.25f, 0.25f).AddComponent<Footsteps>());
        Fill(Limb("AttackBoxRightFoot", 0.1f, 0.1f, -0.1f, 0.25f, 0.25f).AddComponent<Footsteps>());

        // SnapPoint is 0.9 in front and SnapPoint2 is 1.2 in front.
        Child(root, "SnapPoint", 0.9f);
        Child(root, "SnapPoint2", 1.2f);
        Child(root, "LookPoint", 0, 1.5f).AddComponent<LookPoint>();
        Child(root, "MovePoint", 1.5f, 1.8f, -4).AddComponent<MovePoint>();
        // This is MovePoint mirrored across x, and the two Win points below are mirrored the same
        // way.
        Child(root, "MovePointInverse", -1.5f, 1.8f, -4);
        Child(root, "MovePointWin", 2.5f, 1.5f, -3);
        Child(root, "MovePointWinInverse", -2.5f, 1.5f, -3);
    });

    // GameTypeDialog and ConfirmDialog: a SelectDialog over a "Menu" of HighlightTextureItems.
    static GameObject SelectMenu(string name, string tag, params string[] items) => Engine.Prefab(name, root => {
        if (tag != null) root.tag = tag;
        var dialog = root.AddComponent<SelectDialog>();
        // A quarter second of cooldown, driven by Player 1's vertical axis and confirmed with
        // Player 1 Block.
        dialog.cooldownTime = 0.25f; dialog.inputAxisName = "Player 1 Vertical"; dialog.confirmButtonName = "Player 1 Block";
        if (name == "ConfirmDialog") root.AddComponent<ConfirmDialog>();
        var menu = Menu(root, 1);
        for (int i = 0; i < items.Length; i++)
        {
            // Items go down from y 1.5 in steps of 0.6, so the six game-type items sit at 1.5,
            // 0.9, 0.3, -0.3, -0.9 and -1.5. Each item is filled with its item name as prefix.
            var item = Fill(Mesh(Child(menu, "Item" + i, 0, 1.5f - 0.6f * i)).AddComponent<HighlightTextureItem>(), items[i] + "_");
            // The item's material shows its own itemTexture placeholder.
            item.renderer.material.mainTexture = item.itemTexture;
        }
    });

    // CharacterDialog and LevelSelectDialog: a CharacterDialog over a "Menu" of PortraitItems.
    static GameObject PortraitMenu(string name, bool levelMode, string itemName, string[] labels, Action<PortraitItem, int> set) =>
        Engine.Prefab(name, root => {
            Fill(root.AddComponent<CharacterDialog>()).selectLevelMode = levelMode;
            var menu = Menu(root, 2);
            for (int i = 0; i < labels.Length; i++)
                set(Fill(Mesh(Child(menu, itemName + (i + 1), -1.5f + i, 0)).AddComponent<PortraitItem>(), labels[i] + "_"), i);
            var selectors = Child(menu, "Selectors");
            Child(selectors, "Selector1");
            Child(selectors, "Selector2");
            // Only the level dialog has a background plane.
            if (levelMode) Mesh(Child(root, "BackgroundPlane", 0, 0, 1));
            foreach (int side in new[] { -1, 1 })
            {
                // P1 is at x -3 and P2 at x 3, both at y -1.5. Level mode has only Status and
                // Portrait, while character mode adds Name.
                var player = Child(root, side < 0 ? "P1" : "P2", 3 * side, -1.5f);
                foreach (var part in levelMode ? new[] { "Status", "Portrait" } : new[] { "Portrait", "Status", "Name" })
                    Mesh(Child(player, part));
            }
            Mesh(Child(root, "FullVersionTip", 0, -2.5f));
        });

    static GameObject Menu(GameObject dialog, int selectors)
    {
        var menu = Child(dialog, "Menu");
        // SelectMenu passes 1 here and PortraitMenu passes 2.
        menu.AddComponent<MultiMenu>().selectors = selectors;
        menu.AddComponent<AudioSource>().clip = new AudioClip("clip", 1f);
        return menu;
    }

    static void Ouya() => Fill(Obj("OuyaGameObject").AddComponent<IAPDetail>()).productName = "full_game";

    static GameObject SoundStuff()
    {
        var g = Obj("SoundStuff");
        // Each call makes a new AudioManager. roundMusic comes first, and the rest are the same
        // clip objects that Fill hands out.
        g.AddComponent<AudioManager>().clips = new[] { new AudioClip("roundMusic", 1f) }.Concat(sounds.Values).ToArray();
        g.AddComponent<AudioSource>();
        return g;
    }

    static GameObject MainCamera(float x, float y, float z)
    {
        var g = Obj("Main Camera", x, y, z);
        g.tag = "MainCamera";
        g.AddComponent<Camera>().fieldOfView = 60;
        return g;
    }

    // Every GameObject field of c becomes a child banner with a GUITexture (hidden), named after the field.
    static void Banners(Component c, float x, float y)
    {
        foreach (var f in c.GetType().GetFields(Fields).Where(f => f.FieldType == typeof(GameObject)))
        {
            var banner = Child(c.gameObject, f.Name, x, y);
            var texture = banner.AddComponent<GUITexture>();
            texture.texture = Tex(f.Name);
            // Hidden until a script enables it.
            texture.enabled = false;
            // The field now points to the new child, replacing any earlier value.
            f.SetValue(c, banner);
        }
    }

    // Fills every null art/sound field of c with a placeholder named after the field (prefix + name).
    static T Fill<T>(T c, string prefix = "") where T : Component
    {
        foreach (var f in c.GetType().GetFields(Fields))
        {
            // A boxed value-type field is never null, so only reference fields that are still null
            // get filled, and values already set stay.
            if (f.GetValue(c) != null) continue;
            Type t = f.FieldType;
            object value = null;
            if (t == typeof(Texture) || t == typeof(Texture2D)) value = Tex(prefix + f.Name);
            else if (t == typeof(Material)) value = new Material { name = prefix + f.Name };
            else if (t == typeof(AudioClip)) value = sounds[f.Name];
            else if (t == typeof(AnimationClip))
                value = new AnimationClip("Anim_" + prefix + (Moves.TryGetValue(f.Name, out var move) ? move : f.Name),
                                          LongClips.Contains(f.Name) ? 4f : 1f);
            else if (t == typeof(ParticleSystem)) value = Child(c.gameObject, f.Name).AddComponent<ParticleSystem>();
            else if (t == typeof(GUIStyle)) value = new GUIStyle();
            if (value != null) f.SetValue(c, value);
        }
        return c;
    }

    static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };

    static GameObject Mesh(GameObject g)
    {
        g.AddComponent<MeshRenderer>().material = new Material { name = g.name };
        return g;
    }

    static void Box(GameObject g, Vector3 center, Vector3 size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider>();
        box.center = center; box.size = size; box.isTrigger = trigger;
    }

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// The child gets a local position and identity local rotation, so it takes its parent's
    /// rotation and moves with it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localRotation = Quaternion.identity;
        return g;
    }
}
