// The host's scenes: scene 0 (splash) and scene 1 (menu and run) built in code, as the scene files
// would build them: objects, hierarchy, tags and inspector fields; the art is blank placeholders.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes[0] = () => new GameObject("SceneLoader", typeof(SceneLoader));
        Engine.scenes[1] = BuildGame;
    }

    static GameObject Obj(string name, Transform parent, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static GameObject[] Objs(string name, Transform parent, int count, bool active)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++) list[i] = Add<Image>(name + (i + 1), parent, active).gameObject;
        return list;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static TextAsset Csv(string name)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name)));
    }

    static void BuildGame()
    {
        Transform ui = Obj("Canvas", null).transform;
        GameObject menu = Obj("MainMenu", ui);
        MainMenu_Controller main = menu.AddComponent<MainMenu_Controller>();
        main.m_MainMenu = menu;
        main.MissionsCsv = Csv("Missions.csv");
        main.ChallangeCsv = Csv("Challenges.csv");
        main.m_SoundON = Obj("SoundON", menu.transform);
        main.m_SoundOFF = Obj("SoundOFF", menu.transform);
        main.m_MusicON = Obj("MusicON", menu.transform);
        main.m_MusicOFF = Obj("MusicOFF", menu.transform);
        Transform missions = Obj("Missions", menu.transform).transform;
        main.m_Mission1 = Add<Text>("Mission1", missions);
        main.m_Mission2 = Add<Text>("Mission2", missions);
        main.m_Mission3 = Add<Text>("Mission3", missions);
        main.m_Mission1Image = Add<Image>("Mission1Fill", missions);
        main.m_Mission2Image = Add<Image>("Mission2Fill", missions);
        main.m_Mission3Image = Add<Image>("Mission3Fill", missions);
        main._Cancellers = Objs("SkipMission", missions, 3, true);
        main._Done = Objs("MissionDone", missions, 3, false);
        main.m_3MissionPrize = Obj("ThreeMissionsPrize", menu.transform, false);
        main.m_DailyChestTimer = Obj("DailyChestTimer", menu.transform, false);
        main.m_ChallengeBigPrize = Obj("ChallengeBigPrize", ui, false);
        main.m_ChallangeItems = Objs("ChallengeItemFound", menu.transform, 3, false);
        main.m_MessageBox = Obj("MessageBox", ui, false);
        main.m_MessageBoxText = Add<Text>("Message", main.m_MessageBox.transform);

        Transform characters = Obj("Characters", menu.transform).transform;
        main.m_Charecters = Objs("Character", characters, 3, true);
        main.m_SelectedCharecter = Objs("Selected", characters, 3, false);
        main.m_CharecterPrices = new[] { 0, 500, 2000 };
        main.m_NotBoughtCharecter = new Text[3];
        SkinChange skins = Add<SkinChange>("SkinChange", characters);
        skins.m_Items = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            main.m_NotBoughtCharecter[i] = Add<Text>("CharacterPrice" + (i + 1), characters, false);
            Obj("CoinIcon", main.m_NotBoughtCharecter[i].transform);
            Obj("Frame", main.m_NotBoughtCharecter[i].transform);
            skins.m_Items[i] = new GameObject("CharacterCard" + (i + 1), typeof(RectTransform), typeof(Animator));
            skins.m_Items[i].transform.parent = characters;
            Obj("Picture", skins.m_Items[i].transform, false);
        }
        skins._Skins = Obj("SkinRow", null);
        skins._SelectBuy = Add<Text>("SelectBuy", characters);
        skins._SelectBuy.text = "Select";

        DailyBonusController bonus = Add<DailyBonusController>("DailyBonus", ui);
        bonus.m_Timer = Obj("BonusTimer", ui, false);
        bonus.m_TimeText = Add<Text>("BonusCountdown", bonus.m_Timer.transform);
        bonus.m_GiftsPanel = Obj("Gifts", ui, false);
        bonus.DailyBonusCSV = Csv("DailyBonus.csv");
        for (int i = 0; i < 7; i++)
        {
            Transform gift = Obj("Gift" + (i + 1), bonus.m_GiftsPanel.transform).transform;
            Obj("Icon", gift);
            Obj("Amount", gift);
            Obj("Claimed", gift, false);
        }

        Shop shop = Add<Shop>("Shop", ui);
        Set(shop, "m_ShieldPrice", 200);
        Set(shop, "m_PermaDoubleCoinsPrice", 5);
        Set(shop, "m_ShieldUpgradePrice", new[] { 100, 200, 400 });
        Set(shop, "m_MagnetUpgradePrice", new[] { 100, 200, 400 });
        Set(shop, "m_x2ScoreUpgradePrice", new[] { 150, 300, 600 });
        Set(shop, "m_ChestUpgradePrice", new[] { 150, 300, 600 });
        Transform shopT = shop.transform;
        shop.m_ShieldUpgradeButton = Add<Button>("ShieldUpgradeButton", shopT).gameObject;
        shop.m_MagnetUpgradeButton = Add<Button>("MagnetUpgradeButton", shopT).gameObject;
        shop.m_X2ScoreUpgradeButton = Add<Button>("X2ScoreUpgradeButton", shopT).gameObject;
        shop.m_ChestUpgradeButton = Add<Button>("ChestUpgradeButton", shopT).gameObject;
        shop.m_X2CoinsUpgradeButton = Add<Button>("X2CoinsButton", shopT).gameObject;
        shop.m_UpgradedShields = Objs("ShieldLevel", shopT, 4, false);
        shop.m_UpgradedMagnets = Objs("MagnetLevel", shopT, 4, false);
        shop.m_UpgradedX2ScoreUpgrade = Objs("X2ScoreLevel", shopT, 4, false);
        shop.m_UpgradedChest = Objs("ChestLevel", shopT, 4, false);
        shop.m_UpgradedX2CoinsUpgrade = Objs("X2CoinsOwned", shopT, 1, false);
        shop.m_UpgradePrices = new[] { Add<Text>("ShieldUpgradePrice", shopT), Add<Text>("MagnetUpgradePrice", shopT),
            Add<Text>("X2ScoreUpgradePrice", shopT), Add<Text>("ChestUpgradePrice", shopT), Add<Text>("X2CoinsPrice", shopT) };
        shop.m_CoinsCount = Add<Text>("ShopCoins", shopT);
        shop.m_DiamondsCount = Add<Text>("ShopDiamonds", shopT);
        shop.m_MessageBox = Obj("ShopMessageBox", ui, false);
        shop.m_MessageBoxText = Add<Text>("ShopMessage", shop.m_MessageBox.transform);

        GameMenu_Controller game = Add<GameMenu_Controller>("GameMenu", ui);
        Transform gameT = game.transform;
        game._coinsCount = Add<Text>("Coins", gameT);
        game._gemsCount = Add<Text>("Diamonds", gameT);
        game.m_InGameMenu = Obj("InGameMenu", gameT, false);
        Transform hud = game.m_InGameMenu.transform;
        game.text_Score = Add<Text>("Score", hud);
        game.text_Coin = Add<Text>("RunCoins", hud);
        game.m_Multiplayer = Add<Text>("Multiplier", hud);
        game.MissionAccomplished = Add<Text>("MissionAccomplished", hud, false);
        game.ChallengeItemCollected = Add<Text>("ChallengeItemCollected", hud, false);
        game.m_MagnetTimer = Add<Image>("MagnetFill", Obj("MagnetTimer", hud, false).transform).transform.parent.gameObject;
        game.m_ShieldTimer = Add<Image>("ShieldFill", Obj("ShieldTimer", hud, false).transform).transform.parent.gameObject;
        game.m_x2ScoreTimer = Add<Image>("X2ScoreFill", Obj("X2ScoreTimer", hud, false).transform).transform.parent.gameObject;
        game.m_PauseMenu = Obj("PauseMenu", gameT, false);
        game._PanelVideo = Obj("PanelVideo", gameT, false);
        game._savePanel = Obj("SaveMe", gameT, false);
        game._saveFill = Add<Image>("SaveFill", game._savePanel.transform);
        game._saveFillMaxAmount = 5;
        game.GameOver = Obj("GameOver", gameT, false);
        Transform over = game.GameOver.transform;
        game._finalScore = Add<Text>("FinalScore", over);
        game._FinalCoins = Add<Text>("FinalCoins", over);
        game._Missions = new[] { Add<Text>("GameOverMission1", over), Add<Text>("GameOverMission2", over), Add<Text>("GameOverMission3", over) };
        game._MissionsGameobject = new[] { Add<Image>("GameOverMission1Fill", over), Add<Image>("GameOverMission2Fill", over), Add<Image>("GameOverMission3Fill", over) };
        game._Cancellers = Objs("GameOverSkipMission", over, 3, true);
        game._Done = Objs("GameOverMissionDone", over, 3, false);
        game.m_ChallengePrizePopUp = Obj("ChallengePrize", gameT, false);
        game.m_ChallengePrizeText = Add<Text>("ChallengePrizeText", game.m_ChallengePrizePopUp.transform);

        GameObject player = Obj("Player", null, true, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        Collider body = player.AddComponent<Collider>();
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(1, 2, 1);
        Player_Controller runner = player.AddComponent<Player_Controller>();
        runner.m_FadeDistance = 2;
        runner.m_Speed = 10;
        runner.m_JumpPower = 400;
        runner.m_PushDownPower = 800;
        runner.m_Ground = At(Obj("Ground", null), 0, -0.5f, 0);
        runner.m_Ground.AddComponent<Collider>().size = new Vector3(10, 1, 1000);

        Game_Logic logic = Add<Game_Logic>("GameLogic", null);
        logic.m_Skins = new PlayerSkin[3];
        for (int i = 0; i < 3; i++)
            logic.m_Skins[i] = new PlayerSkin { m_Skin = new Texture { name = "Skin" + (i + 1) }, m_SkinItems = new[] { Obj("Hat" + (i + 1), player.transform, false) } };
        logic.m_PlayerMeshRenderer = Add<SkinnedMeshRenderer>("Body", player.transform);
        logic.m_PlayerMeshRenderer.materials = new[] { new Material() };
        Set(logic, "m_BendMin", 2f);
        Set(logic, "m_BendMax", 6f);
        Set(logic, "m_BendRandomTimeMin", 3f);
        Set(logic, "m_BendRandomTimeMax", 8f);
        Set(logic, "m_BendSpeed", 1f);
        Set(logic, "MagnetUpgrade", new float[] { 0, 2, 4, 6 });
        Set(logic, "ShieldUpgrade", new float[] { 0, 2, 4, 6 });
        Set(logic, "x2ScoreUpgrade", new float[] { 0, 2, 4, 6 });
        Set(logic, "ChestUpgrade", new[] { 0, 10, 20, 30 });

        SoundManager sound = Add<SoundManager>("Sound_Manager", null);
        Func<string, int, SoundManager.Sound> track = (name, clips) =>
        {
            SoundManager.Sound s = new SoundManager.Sound { clip = new AudioClip[clips], source = Add<AudioSource>(name, sound.transform) };
            for (int i = 0; i < clips; i++) s.clip[i] = new AudioClip { name = name + (i + 1), length = 1 };
            return s;
        };
        sound.m_GameMusic = track("Music", 1);
        sound.m_GameMusic.clip[0].length = 120;
        sound.m_GameMusic.source.clip = sound.m_GameMusic.clip[0];
        sound.m_GameMusic.source.gameObject.AddComponent<AudioLowPassFilter>().enabled = false;
        sound.m_GameMusic.source.gameObject.AddComponent<AudioHighPassFilter>().enabled = false;
        sound.m_Footsteps = track("Footsteps", 1);
        sound.m_Sidesteps = track("Sidesteps", 2);
        sound.m_HeadPunch = track("HeadPunch", 2);
        sound.m_Jump = track("Jump", 2);
        sound.m_Crouch = track("Crouch", 2);
        sound.m_Land = track("Land", 1);
        sound.m_CoinPickup = track("CoinPickup", 5);
        sound.m_ObstacleWood = track("ObstacleWood", 1);
        sound.m_ObstacleStone = track("ObstacleStone", 1);
        sound.m_ItemPickup = track("ItemPickup", 1);
        sound.m_MagnetPickup = track("MagnetPickup", 1);
        sound.m_MagnetLoop = track("MagnetLoop", 1);
        sound.m_MagnetLoop.source.volume = 0;
        sound.MagnetDefSoundVolume = 0.5f;
        sound.m_ShieldPickup = track("ShieldPickup", 1);
        sound.m_ChestPickup = track("ChestPickup", 1);
        sound.m_DoubleCoinsPickup = track("DoubleCoinsPickup", 1);
        sound.m_ButtonSimple = track("ButtonSimple", 1);
        sound.m_ButtonCoin = track("ButtonCoin", 1);
        sound.m_loopTime = 5;

        ParticleManager particles = Add<ParticleManager>("Particle_Manager", null);
        Transform particlesT = particles.transform;
        particles.m_Crouch = Add<ParticleSystem>("CrouchParticles", particlesT);
        particles.m_HeadPunch = Add<ParticleSystem>("HeadPunchParticles", particlesT);
        particles.m_ObstacleStone = Add<ParticleSystem>("ObstacleStoneParticles", particlesT);
        particles.m_ObstacleWood = Add<ParticleSystem>("ObstacleWoodParticles", particlesT);
        particles.m_Chest = Add<ParticleSystem>("ChestParticles", particlesT);
        particles.m_DoubleCoin = Add<ParticleSystem>("DoubleCoinParticles", particlesT);
        particles.m_MagnetLoop = Add<ParticleSystem>("MagnetParticles", particlesT);
        particles.m_ShieldLoop = Add<ParticleSystem>("ShieldParticles", particlesT);

        Add<AdsManager>("AdsManager", null).zoneId = "rewardedVideo";
        Add<CurvedWorld_Controller>("CurvedWorld", null);
        Add<FPS>("FPS", null);
        BuildRoad();
    }

    /// <summary>Five pieces of 40 units; in each, the centre lane is safe, the side lanes hold pickups and obstacles.</summary>
    static void BuildRoad()
    {
        RoadFastener road = Add<RoadFastener>("Road", null);
        road.m_Speed = -1;
        road.m_MaxSpeed = -20;
        for (int k = 0; k < 5; k++)
        {
            RoadController piece = Add<RoadController>("RoadPiece" + (k + 1), road.transform);
            At(piece.gameObject, 0, 0, 40 * k);
            piece.direction = new Vector3(0, 0, -10);
            Obj("GroundPiece", piece.transform);
            Transform sets = Obj("Props", piece.transform).transform;
            for (int i = 0; i < 2; i++) Props(k, Obj("PropSet" + (i + 1), sets, false).transform);
        }
    }

    const float Left = -2, Centre = 0, Right = 2;

    static void Props(int piece, Transform set)
    {
        switch (piece)
        {
            case 0:
                Coins(set, Centre, 10);
                Pickups(set, "Shield", Left, 25);
                Pickups(set, "Magnet", Right, 25);
                break;
            case 1:
                Coins(set, Centre, 10);
                Pickups(set, "CoinPack", Left, 25);
                Pickups(set, "Points2x", Right, 25);
                Transform powerUps = At(Add<Power_Ups>("PowerUps", set).gameObject, Left, 0, 33).transform;
                for (int i = 0; i < 2; i++) Item("CoinPack", powerUps, 0, 0, false);
                break;
            case 2:
                Pickups(set, "RareChest", Centre, 8);
                for (int i = 0; i < 3; i++) Item("Challenge", set, Centre, 12 + 3 * i).AddComponent<ChallengeItem>();
                Pickups(set, "ObstacleWood", Left, 25);
                Nested(set, "ObstacleStone", Right, 25);
                break;
            case 3:
                GameObject tree = At(Add<Animator>("Tree", set).gameObject, Centre, 0, 5);
                Item("TreeTrigger", tree.transform, 0, 0, true, "Untagged").AddComponent<TreeFall>().GetComponent<Collider>().size = new Vector3(10, 4, 1);
                Nested(set, "Puncheable", Left, 25);
                Item("UnderSlide", set, Right, 25).GetComponent<Collider>().center = new Vector3(0, 1.5f, 0);
                Coins(set, Centre, 30);
                break;
            default:
                Item("FallDown", set, Left, 25);
                break;
        }
    }

    /// <summary>A trigger box of 1 on the road, tagged with its name unless a tag is given.</summary>
    static GameObject Item(string name, Transform parent, float x, float z, bool active = true, string tag = null)
    {
        GameObject go = At(Obj(name, parent, active, tag ?? name), x, 0, z);
        Collider box = go.AddComponent<Collider>();
        box.isTrigger = true;
        box.center = new Vector3(0, 0.5f, 0);
        return go;
    }

    static void Coins(Transform set, float x, float z)
    {
        for (int i = 0; i < 4; i++)
        {
            Coin coin = Add<Coin>("Coin", set);
            coin.m_GetCoinDistance = 15;
            At(coin.gameObject, x, 0, z + 3 * i);
            Item("Coin", coin.transform, 0, 0);
        }
    }

    static Transform Spawner(Transform set, string tag, float x, float z)
    {
        return At(Add<Spawn_Manager>(tag + "Spawner", set).gameObject, x, 0, z).transform;
    }

    /// <summary>A Spawn_Manager with two variants of the item.</summary>
    static void Pickups(Transform set, string tag, float x, float z)
    {
        Transform spawner = Spawner(set, tag, x, z);
        for (int i = 0; i < 2; i++) Item(tag, spawner, 0, 0, false);
    }

    /// <summary>A Spawn_Manager with two variants, each holding the item one level down.</summary>
    static void Nested(Transform set, string tag, float x, float z)
    {
        Transform spawner = Spawner(set, tag, x, z);
        for (int i = 0; i < 2; i++) Item(tag, Obj(tag + "Variant", spawner, false).transform, 0, 0);
    }
}
