// The scene table: Stage_0 … Stage_28, one builder (the stage number comes from the scene name). The
// map is Resources/map_N.csv (12 x 10: corridors on rows 1, 4 and 7, gates 1-3 at their right ends);
// the templates the scripts Instantiate sit inactive under "Prefabs".
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DigitalRuby.ThunderAndLightning;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds any Stage_N scene from N alone: the camera and managers, the GameManager with its
        /// templates, three spawn waves read off the map's gates, the HUD, the closed windows, and
        /// on stage 0 the tutorial. Later steps read fields that earlier ones fill, so the order of
        /// the blocks matters.
        /// </summary>
        static void Build_Stage_()
        {
            // Substring(6) skips "Stage_": the scene Stage_14 gives n = 14; a name with no number
            // after the prefix makes int.Parse throw.
            int n = int.Parse(Application.loadedLevelName.Substring(6));
            // Stages 0-7 are continent 1, 8-14 continent 2, 15-21 continent 3, 22-27 continent 4
            // and stage 28 alone continent 5; e.g. n = 15 gives 3.
            int continent = n < 8 ? 1 : n < 15 ? 2 : n < 22 ? 3 : n < 28 ? 4 : 5;
            // The boss stages close the first four continents.
            bool boss = n == 7 || n == 14 || n == 21 || n == 28;
            // Zoomed out as far as PinchZoom allows (8 to 13.9), where TouchCamera holds it at (0, 0, -16).
            Camera camera = MainCamera(13.9f, -16);
            camera.gameObject.With<TouchCamera>(); camera.gameObject.With<PinchZoom>();
            Obj("EventSystem").With<EventSystem>();
            GameObject bgm = Obj("BGM");
            bgm.With<AudioSource>();
            if (boss) Obj("BGMboss").With<AudioSource>();
            Obj("StatManager").With<StatManagerScript>();
            Obj("PoolingObjects");
            GameObject canvas = Ui("Canvas"), waves = Ui("Canvas_waves");
            Ui("Canvas_damageGUI");
            GameObject grid = Obj("Grid");
            GameObject gmo = Obj("GameManager");
            gmo.With<AudioSource>(); gmo.With<UpgradeStatManager>(); gmo.With<ResetData>(); gmo.With<CSVParsing>(); gmo.With<CallBolt>(); gmo.With<LightningBoltScript>();
            GameManager game = gmo.AddComponent<GameManager>();
            // Templates: inactive under "Prefabs". What hurts knights or monsters without being one (items,
            // spikes, the monsters' shots) is tagged "trap", the tag reducePower takes as a plain hit.
            Func<string, GameObject> tpl = name => { GameObject g = Prefab(name); g.SetActive(false); return g; };
            Func<string, GameObject> trap = name => { GameObject g = tpl(name); g.tag = "trap"; return g; };
            // Returns the ParticleSystem component, not the new child object.
            Func<string, GameObject, ParticleSystem> fx = (name, parent) => Obj(name, parent).With<ParticleSystem>();
            // Every ParticleSystem field a script leaves null: a child particle system of that name.
            Action<Component> fxFields = c =>
            {
                // Only fields still null are filled, so effects a script assigns itself are kept;
                // each new child is named after its field.
                foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType == typeof(ParticleSystem) && f.GetValue(c) == null))
                    f.SetValue(c, fx(f.Name, c.gameObject));
            };
            // Returns its parent so the call can be nested, as the monsters' powerBars are.
            Func<GameObject, GameObject> bars = parent =>
            {
                foreach (string b in new[] { "powerBar_black", "powerBar_green", "powerBar" }) Obj(b, parent).With<SpriteRenderer>();
                return parent;
            };

            game.BGM = bgm;
            game.gameMode = GameManager.mode.GAME;
            // A 12 by 10 map of 0.87-unit cells, the sizes the grid box position below is computed
            // from.
            game.gridWidth = 12; game.gridHeight = 10; game.gridSize = 0.87f;
            // Sets exactly one continent flag by name, e.g. isContinental3 for stage 17.
            typeof(GameManager).GetField("isContinental" + continent).SetValue(game, true);
            // One entry per stage 0-28, indexed by n; an entry may name several help flags
            // separated by spaces, e.g. stage 9 sets isHelpPortal and isHelpWeakPoison, while an
            // empty entry sets none.
            foreach (string h in new[] { "", "", "Turn", "SmallMon", "Spring", "ShooterMon", "Spike", "BossSkill", "Train", "Portal WeakPoison", "Elevator", "", "MagicMon", "", "BossSkill",
                "", "StrongPoison", "", "", "", "", "BossSkill", "", "", "", "", "", "", "BossSkill" }[n].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                typeof(GameManager).GetField("isHelp" + h).SetValue(game, true);
            // Every pool starts at three objects and may grow, whatever its name after the prefix.
            foreach (FieldInfo f in typeof(GameManager).GetFields())
            {
                if (f.Name.StartsWith("pooledAmount")) f.SetValue(game, 3);
                if (f.Name.StartsWith("willGrow")) f.SetValue(game, true);
            }

            // The grid: the tile template, and the objects createGrid puts on special tiles.
            game.background = Obj("background"); game.background.With<SpriteRenderer>();
            game.btmTile = Obj("btmTile"); game.btmTile.With<SpriteRenderer>();
            GameObject box = Obj("gridBox", grid, false, "GridBox", LayerMask.NameToLayer("GridBoxLayer"));
            // Half a cell in from the corner: -0.87 × 5.5 = -4.785 and -0.87 × 4.5 = -3.915 are
            // the centre of the bottom-left cell of a 12 by 10 grid of 0.87 cells centred on the
            // origin.
            box.transform.position = new Vector3(-0.87f * 5.5f, -0.87f * 4.5f, 0);
            // The collider covers exactly one cell.
            box.With<SpriteRenderer>(); box.With<BoxCollider2D>(b => b.size = new Vector2(0.87f, 0.87f));
            TurnToWall turn = box.With<TurnToWall>(t => t.Game = game);
            // The tile's effects: children the scripts switch on by name, and the particle systems they play.
            Func<string, ParticleSystem> tileFx = c => { ParticleSystem p = fx(c, box); p.gameObject.SetActive(false); return p; };
            turn.clickedFX = tileFx("CFXM3_Hit_Misc_C");
            turn.createFX = tileFx("CFXM3_LightGlow_B_Air (Blue)");
            turn.portalFX = tileFx("CFXM3_LightGlow_C_Air");
            turn.springEndFX = tileFx("CFXM_SmokePuffs");
            turn.stoneFX = tileFx("CFXM_SmokePuffsAlt");
            turn.stoneTextFX = tileFx("CFXM_SmokePuffsAlt+Text");
            turn.springFX = tileFx("springFX");
            game.gridBox = box;
            game.monsterGate = tpl("monGate");
            game.monsterGate.With<SpriteRenderer>();
            foreach (string c in new[] { "coinFX", "bg_count", "Fire_1", "startFX" }) Obj(c, game.monsterGate, false).With<SpriteRenderer>();
            game.spikeUpGameObj = trap("spikeUp"); game.spikeUpGameObj.With<SpriteRenderer>(); game.spikeUpGameObj.With<SpikeUp>(s => s.Game = game);
            game.trainGameObj = tpl("train"); game.trainGameObj.With<SpriteRenderer>();
            game.elevatorGameObj = tpl("elevator"); game.elevatorGameObj.With<SpriteRenderer>(); game.elevatorGameObj.With<Elevator>();
            game.portalGate = tpl("portal"); game.portalGate.With<SpriteRenderer>();
            game.trapItem = trap("trap"); game.trapItem.With<SpriteRenderer>(); game.trapItem.With<Trap>(t => t.Game = game);
            game.bombItem = trap("bomb"); game.bombItem.With<SpriteRenderer>(); game.bombItem.With<Bomb>(t => t.Game = game);
            game.tntItem = trap("tnt"); game.tntItem.With<SpriteRenderer>(); game.tntItem.With<Tnt>(t => t.Game = game);
            game.stoneItem = trap("stone"); game.stoneItem.With<SpriteRenderer>(); game.stoneItem.With<Stone>(t => t.Game = game);

            // The knights: the root moves, the child Knight_playerN (tag playerN, layer Player) fights.
            for (int k = 1; k <= 3; k++)
            {
                GameObject root = tpl("Knight" + k);
                GameObject body = Obj("Knight_player" + k, root, true, "player" + k, LayerMask.NameToLayer("Player"));
                body.With<SpriteRenderer>(); body.With<Animator>(); body.With<BoxCollider2D>(b => b.size = new Vector2(0.6f, 0.6f));
                bars(body);
                PlayerAStar p = body.With<PlayerAStar>(a =>
                {
                    // Knight1 gets playertype value 0, Knight3 value 2.
                    a.playerType = (PlayerAStar.playertype)(k - 1);
                    a.indexMarker = Obj("indexMarker", body, false);
                    // These Finds rely on bars(body) having created the three bars first.
                    a.powerBar = body.transform.Find("powerBar").gameObject;
                    a.powerBar_green = body.transform.Find("powerBar_green").gameObject;
                    a.powerBar_black = body.transform.Find("powerBar_black").gameObject;
                });
                // Runs after the initialiser, so only particle fields still null after it get
                // children.
                fxFields(p);
                // The GameManager's knight fields hold the root template, not the fighting child.
                typeof(GameManager).GetField("knight" + k).SetValue(game, root);
            }

            // The monsters of this stage: the root is renamed "id_gate" on spawn; the child named by its
            // row in the monsters table (tag enemy, layer Enemy) carries EnemyAStar.
            Func<int, Action<EnemyAStar>, GameObject> monster = (row, init) =>
            {
                // E.g. row 25 gives the template Monster25 with a child named 25.
                GameObject root = tpl("Monster" + row);
                GameObject body = Obj(row.ToString(), root, true, "enemy", LayerMask.NameToLayer("Enemy"));
                body.With<SpriteRenderer>(); body.With<Animator>(); body.With<BoxCollider2D>(b => b.size = new Vector2(0.6f, 0.6f));
                // No gravity: the host has no floor to stand on; the knock-back hop stays small.
                body.With<Rigidbody2D>(r => { r.gravityScale = 0; r.mass = 100; r.drag = 10; });
                EnemyAStar e = body.With<EnemyAStar>(a =>
                {
                    // Unlike the knights, the bars hang under a powerBars child here, so the Finds
                    // below search that child.
                    a.powerBars = bars(Obj("powerBars", body));
                    a.powerBar = a.powerBars.transform.Find("powerBar").gameObject;
                    a.powerBar_green = a.powerBars.transform.Find("powerBar_green").gameObject;
                    a.powerBar_black = a.powerBars.transform.Find("powerBar_black").gameObject;
                    a.rightFaceMouthPoint = Obj("rightFaceMouthPoint", body);
                    a.leftFaceMouthPoint = Obj("leftFaceMouthPoint", body);
                    a.smallFires = Obj("smallFires", body, false);
                    a.breathSndObj = Obj("breathSndObj", body, false, "breathSndObj");
                    a.breathSndObj.With<AudioSource>();
                    // The caller's changes run last, after the standard wiring, so they can set
                    // the boss, shooter and poison flags.
                    init?.Invoke(a);
                });
                fxFields(e);
                return root;
            };
            // Monster rows by continent (the table's blocks start at rows 1, 13, 31 and 62); bosses end a block.
            int row = new[] { 0, 1, 13, 31, 62, 74 }[continent] + (continent == 1 ? 1 : continent == 3 ? 3 : 2) * (n - new[] { 0, 0, 8, 15, 22, 28 }[continent]);
            // The two ordinary monsters are consecutive rows, e.g. 25 and 26 on stage 14.
            GameObject mobA = monster(row, null), mobB = monster(row + 1, null);
            // Tested top to bottom, so the four boss stages match first. Stage 16 gets row 50 with
            // strong poison; 17, being odd, row 62 as a fireball shooter; 12 gets row 21 + 1 = 22
            // as a shooter; 10 row 13 with weak poison; 6 row 8 as a shooter; stages 0-4 reuse
            // mobB itself.
            GameObject special = n == 7 ? monster(12, a => a.isBoss = a.isBossOgre = a.isNoKnockBack = true)
                : n == 14 ? monster(30, a => a.isBoss = a.isBossDuck = a.isNoKnockBack = true)
                : n == 21 ? monster(61, a => a.isBoss = a.isBossOrc = a.isNoKnockBack = true)
                : n == 28 ? monster(78, a => a.isBoss = a.isBossMadKing = a.isNoKnockBack = true)
                : n >= 16 && n % 2 == 0 ? monster(continent == 3 ? 50 : 71, a => a.isPosionStrong = true)
                : n >= 12 ? monster(continent == 2 ? row + 1 : continent == 3 ? 62 : 73, a => a.isShooter = a.isFireBallMagician = true)
                : n >= 9 ? monster(13, a => a.isPosionWeak = true)
                : n >= 5 ? monster(row + 1, a => a.isShooter = true) : mobB;

            // Three waves, gate 1 first; then the stage's second gate, then its last one and gate 1 again (the
            // special monsters: shooters, poisoners, the boss).
            int[] gates = ((TextAsset)Resources.Load("map_" + n)).text.Split(',', '\n').Where(c => c.Trim() != "").Select(int.Parse)
                .Where(c => c >= 91 && c <= 100).Select(c => c - 90).Distinct().OrderBy(g => g).ToArray();
            // With {1, 3} the second and last gate are both 3; a map with gate 1 alone uses gate 1
            // for both. A map with no gate cell leaves the array empty and Last throws.
            int last = gates.Last(), second = gates.Length > 1 ? gates[1] : 1;
            Func<GameObject, int, int, SpwanMobManager> mobs = (m, count, gate) => new SpwanMobManager { mobObject = m, mobCount = count, mobInterval = 2, mobgateNum = gate };
            // Counts per wave: 3, then 3, then 2 of mobA plus the special monster once on boss
            // stages or twice elsewhere.
            game.spawnList = new[]
            {
                new SpawnManager { spawnWaitTimeWaveList = 10, spawnEndPercent = 30, spawnMobList = new[] { mobs(mobA, 3, 1) } },
                new SpawnManager { spawnWaitTimeWaveList = 10, spawnEndPercent = 30, spawnMobList = new[] { mobs(mobB, 3, second) } },
                new SpawnManager { spawnWaitTimeWaveList = 10, spawnEndPercent = 30, spawnMobList = new[] { mobs(mobA, 2, last), mobs(special, boss ? 1 : 2, 1) } },
            };

            // The pooled effects (the flying ones with their bullet scripts), bullets, coins and gems.
            var shots = new System.Collections.Generic.Dictionary<string, Type> {
                { "fireBallKnightFX", typeof(BulletKnight) }, { "meteorFX", typeof(BulletKnightMeteor) }, { "monsterMeteorFX", typeof(BulletMonsterMeteor) },
                { "fireBallMonsterFX", typeof(Bullet) }, { "fireBallDuckFX", typeof(FireBallDuck) }, { "iceBallFX", typeof(BulletKnightIce) }, { "monsterIceBallFX", typeof(BulletMonsterIce) } };
            // Each ParticleSystem field of GameManager becomes its own object, named after the
            // field.
            foreach (FieldInfo f in typeof(GameManager).GetFields().Where(f => f.FieldType == typeof(ParticleSystem)))
            {
                // Lights, background effects ending in BgFX and frostTimeFX stay live scene
                // objects; every other effect becomes an inactive template.
                bool pooled = !f.Name.StartsWith("light") && !f.Name.EndsWith("BgFX") && f.Name != "frostTimeFX";
                // Among templates, "onster" matches both Monster and monster, so monsterMeteorFX
                // or fireBallDuckFX is tagged trap and takes the plain-hit path, while
                // fireBallKnightFX is not.
                ParticleSystem ps = (!pooled ? Obj(f.Name) : f.Name.Contains("onster") || f.Name.Contains("Duck") ? trap(f.Name) : tpl(f.Name)).With<ParticleSystem>();
                // The flying shots get their bullet script instead of FxPooling; among the rest,
                // only stunFX has IsStun set.
                if (shots.ContainsKey(f.Name)) ps.gameObject.AddComponent(shots[f.Name]);
                else if (pooled) ps.gameObject.With<FxPooling>(p => p.IsStun = f.Name == "stunFX");
                f.SetValue(game, ps);
            }
            game.coinGameObject = tpl("coin"); game.coinGameObject.With<SpriteRenderer>(); game.coinGameObject.With<Coin>();
            game.gemGameObject = tpl("gem"); game.gemGameObject.With<SpriteRenderer>(); game.gemGameObject.With<Gem>();
            // The bullet is trap-tagged like the monsters' other shots.
            game.bulletGameObject = trap("bullet"); game.bulletGameObject.With<SpriteRenderer>(); game.bulletGameObject.With<Bullet>();
            game.arrowGameObject = tpl("arrow"); game.arrowGameObject.With<SpriteRenderer>(); game.arrowGameObject.With<Arrow>();
            game.iceStone = tpl("iceStone"); game.iceStone.With<SpriteRenderer>(); game.iceStone.With<FxPooling>();
            // The fists are trap-tagged templates; the two gold ones get OrgeGoldFist, the rest
            // OrgeFist, each stored in the GameManager field of its name.
            foreach (string f in new[] { "orgeFist1GameObject", "orgeFist2GameObject", "orgeFist3GameObject", "orgeGoldFist1GameObject", "orgeGoldFist2GameObject" })
            {
                GameObject g = trap(f);
                g.With<SpriteRenderer>();
                g.AddComponent(f.Contains("Gold") ? typeof(OrgeGoldFist) : typeof(OrgeFist));
                typeof(GameManager).GetField(f).SetValue(game, g);
            }
            GameObject dmg = tpl("damageGUIText");
            game.damageGUIText = dmg.AddComponent<Text>();
            game.damageGUIText.material = new Material();
            dmg.With<DamageGUIText>();

            // The HUD: wave, gold and gem labels, gate counters and start buttons, knights and skills, items.
            game.stateText = Label("stateText", canvas, "", false);
            game.stateText.gameObject.With<StateText>();
            game.waveText = Label("waveText", canvas);
            game.goldText = Label("goldText", canvas, "0");
            game.gemText = Label("gemText", canvas, "0");
            // Ten counters and start buttons, one for each gate number 1 to 10 a map can mark, all
            // starting closed.
            for (int i = 1; i <= 10; i++)
            {
                Text counter = Label("waveCountText" + i, waves, "", false);
                counter.gameObject.With<TextGateCounter>(t => t.Game = game);
                typeof(GameManager).GetField("waveCountText" + i).SetValue(game, counter);
                Button start = Btn("btnWaveStart" + i, waves, false);
                start.gameObject.With<BtnWaveStart>();
                typeof(GameManager).GetField("btnWaveStart" + i).SetValue(game, start);
            }
            GameObject speed = Btn("btnTimeScale", canvas).gameObject;
            // The speed label is a child of its button and starts at 1x.
            speed.With<TimeScaleSetter>(t => t.timeScaleText = Label("timeScaleText", speed, "1x"));
            for (int k = 1; k <= 3; k++)
            {
                typeof(GameManager).GetField("BtnKnight" + k).SetValue(game, Btn("BtnKnight" + k, canvas));
                // uiKnightN and both power bars start open, skullN starts closed.
                foreach (string f in new[] { "uiKnight", "powerBar", "powerBar_green", "skull" })
                    typeof(GameManager).GetField(f + k).SetValue(game, Ui(f + k, canvas, f != "skull"));
                for (int m = 1; m <= 2; m++)
                {
                    GameObject s = Obj("small_skill" + k + "_" + m, canvas);
                    s.With<SpriteRenderer>();
                    typeof(GameManager).GetField("small_skill" + k + "_" + m).SetValue(game, s);
                    // Each blackBox object is tagged with its own name, e.g. blackBox2_knight3.
                    typeof(GameManager).GetField("blackBox" + m + "_knight" + k).SetValue(game, Obj("blackBox" + m + "_knight" + k, canvas, false, "blackBox" + m + "_knight" + k));
                }
            }
            game.BtnMagic1 = Btn("BtnMagic1", canvas); game.BtnMagic2 = Btn("BtnMagic2", canvas);
            game.magic1 = Obj("magic1", canvas); game.magic1.With<SpriteRenderer>();
            game.magic2 = Obj("magic2", canvas); game.magic2.With<SpriteRenderer>();
            game.itemBox = Ui("itemBox", canvas, false);
            game.plusMinusIcon = Obj("plusMinusIcon", canvas); game.plusMinusIcon.With<SpriteRenderer>();
            game.btnItemClose = Btn("btnItemClose", canvas, false).gameObject;
            foreach (string item in new[] { "Trap", "Bomb", "Tnt", "Stone", "FrostTime", "Heal1", "Heal2", "PowerUp", "Fever", "Defense" })
            {
                Button b = Btn("Btn" + item, game.itemBox);
                // The display is named after the item with a lower-case first letter, e.g.
                // FrostTime gives frostTime; it and the txtCount label both sit under the item's
                // button.
                GameObject disp = Obj(char.ToLower(item[0]) + item.Substring(1), b.gameObject);
                disp.With<SpriteRenderer>();
                typeof(GameManager).GetField("Btn" + item).SetValue(game, b);
                typeof(GameManager).GetField("DispItem" + item).SetValue(game, disp);
                typeof(GameManager).GetField("txtCount" + item).SetValue(game, Label("txtCount" + item, b.gameObject));
            }

            // The windows, closed: pause, victory, defeat, help, free coins, item shop, upgrade, coin shop.
            game.guiPause = Ui("Canvas_pause", canvas, false);
            Label("Text_pause", game.guiPause, "PAUSE");
            // Each sound button holds a closed text_x child.
            foreach (string b in new[] { "btn_musicSound", "btn_effectSound" }) Ui("text_x", Btn(b, game.guiPause).gameObject, false);
            GameObject victory = game.guiVictory = Ui("Canvas_victory", canvas, false);
            Label("Text_victory", victory, "VICTORY");
            game.guiVictoryBtnFreeCoinManagement = Btn("btnFreeCoinManager", victory).gameObject;
            // The claim button is the free-coin button itself.
            game.guiVictoryBtnFreeCoinManagement.With<TimedRewardsInterface>(t => t.btnClaim = game.guiVictoryBtnFreeCoinManagement.GetComponent<Button>());
            WireWidgets(victory.With<GuiVictory>(v =>
            {
                v.Game = game;
                v.btnFreeCoinManager = game.guiVictoryBtnFreeCoinManagement;
                // star1 to star3 are closed labels reading "star", set into GuiVictory by field
                // name.
                for (int s = 1; s <= 3; s++) typeof(GuiVictory).GetField("star" + s).SetValue(v, Label("star" + s, victory, "star", false).gameObject);
                v.coinText = Label("victoryCoinText", victory, "0", false).gameObject;
                v.gemText = Label("victoryGemText", victory, "0", false).gameObject;
                v.coinIcon = Ui("coinIcon", victory, false);
                v.gemIcon = Ui("gemIcon", victory, false);
            }));
            game.guiDefeat = Ui("Canvas_defeat", canvas, false);
            Label("Text_defeat", game.guiDefeat, "DEFEAT");
            game.guiDefeat.With<TimedRewardsInterface>(t => t.btnClaim = Btn("btnFreeCoin", game.guiDefeat));
            game.guiHelp = Ui("Canvas_help", canvas, false);
            WireWidgets(game.guiHelp.With<GuiHelp>(h => h.Game = game));
            // Every child of the help window starts closed and gets a label with the first four
            // characters of its name removed; a child name shorter than four characters makes
            // Substring throw.
            foreach (Transform t in game.guiHelp.transform) { t.gameObject.SetActive(false); Label("Text_" + t.name, t.gameObject, t.name.Substring(4)); }
            game.guiFreeCoin = Ui("Canvas_freeCoin", canvas, false);
            WireWidgets(game.guiFreeCoin.With<GuiFreeCoin>(f => { f.Game = game; f.guiVictory = victory; f.guiFreeCoinObj = game.guiFreeCoin; }));
            GameObject notCoin = Ui("Canvas_notEnoughCoin", canvas, false), notGem = Ui("Canvas_notEnoughGem", canvas, false);
            // The coin shop is held only in a local and handed to the two not-enough windows.
            GameObject coinShop = Ui("Canvas_coinShop", canvas, false);
            game.guiItemShop = Ui("Canvas_itemShop", canvas, false);
            game.guiUpgrade = Ui("Canvas_upgrade", canvas, false);
            // The coin shop, item shop and upgrade windows each get their own Text_coin and
            // Text_gem labels.
            foreach (GameObject w in new[] { coinShop, game.guiItemShop, game.guiUpgrade }) { Label("Text_coin", w); Label("Text_gem", w); }
            notCoin.With<GuiNotEnoughCoin>(p => { p.Game = game; p.canvasNotEnoughCoin = notCoin; p.canvasCoinshop = coinShop; });
            notGem.With<GuiNotEnoughGem>(p => { p.Game = game; p.canvasNotEnoughGem = notGem; p.canvasCoinshop = coinShop; });
            game.guiUpgrade.With<UpgradeStatManager>();
            WireWidgets(game.guiUpgrade.With<GuiUpgrade>(u =>
            {
                u.Game = game; u.canvasNotEnoughCoin = notCoin;
                foreach (FieldInfo f in typeof(GuiUpgrade).GetFields().Where(f => f.Name.StartsWith("lightsFX_")))
                {
                    // Each lightsFX_ field of GuiUpgrade gets a group under the upgrade window
                    // holding sixteen particle children, light1 to light16.
                    GameObject lights = Ui(f.Name, game.guiUpgrade);
                    for (int l = 1; l <= 16; l++) fx("light" + l, lights);
                    f.SetValue(u, lights);
                }
            }));
            WireWidgets(game.guiItemShop.With<GuiItemShop>(s => { s.Game = game; s.canvasNotEnoughCoin = notCoin; }));
            WireWidgets(coinShop.With<GuiCoinShop>(s => { s.Game = game; s.canvasNotEnoughGem = notGem; s.canvasUpgrade = game.guiUpgrade; s.canvasItemShop = game.guiItemShop; }));
            // Comes after the windows: StageAds reads game.guiFreeCoin and the victory window's
            // GuiVictory, its ShareWindow and coinText, all set above.
            StageAds(game);

            // Only stage 0 has the tutorial canvas.
            if (n == 0)
            {
                GameObject tutorial = Ui("Canvas_tutorial", canvas);
                // player1 is the knight in play (Update finds it by its tag); each step's button has a hand
                // that bobs at it: sideways where it points at a tile, up and down at a button.
                WireWidgets(tutorial.With<GuiTutorial>(t => { t.Game = game; t.player1 = game.knight1; }));
                foreach (Transform t in tutorial.transform)
                {
                    // Each tutorial child starts closed and is labelled with its full name; only
                    // children whose names start with btn get a hand.
                    t.gameObject.SetActive(false); Label("Text_" + t.name, t.gameObject, t.name);
                    if (!t.name.StartsWith("btn")) continue;
                    GameObject hand = Ui("hand", t.gameObject);
                    hand.With<Image>();
                    if (t.name == "btnMoveKnight" || t.name.StartsWith("btnSetItem")) hand.With<BtnTutorialHandLeftRight>(); else hand.With<BtnTutorialHandUpDown>();
                }
            }
        }
    }
}
