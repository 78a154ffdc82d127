// The WorldMap scene: the stage map (LevelManager with its stage buttons, trails and stars), the
// StatManager tables, and the upgrade, item shop and coin shop windows with their not-enough pop-ups.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void Build_WorldMap()
        {
            MainCamera();
            GameObject bgm = Obj("BGM");
            bgm.With<AudioSource>();
            Obj("StatManager").With<StatManagerScript>();
            // The billing listener (DontDestroyOnLoad): one for the whole run, the first time the map opens.
            if (!Engine.AllObjects().Any(g => g.GetComponent<InAppScript>() != null)) Obj("InAppScript").With<InAppScript>();
            GameObject canvas = Ui("Canvas");

            // Stage buttons level_N (only stage 0 shown at first), each with its fire and its stars; trail
            // dotsN (four dots) toward stage N. They come before LevelManager, which switches them on.
            GameObject content = Ui("Content", canvas);
            var btn = new GameObject[29];
            var dots = new GameObject[29];
            for (int i = 0; i <= 28; i++)
            {
                if (i > 0)
                {
                    dots[i] = Ui("dots" + i, content, false);
                    for (int d = 1; d <= 4; d++) Ui("dot" + d, dots[i], false);
                }
                btn[i] = Btn("level_" + i, content, i == 0).gameObject;
                btn[i].transform.localPosition = new Vector3(0, 2 * i, 0);
                Ui("Fire_1", btn[i], false);
                GameObject stars = Ui("stars_" + i, btn[i]);
                stars.With<Image>();
                stars.With<ShowStars>();
            }

            // The windows, closed. The not-enough-coin pop-up serves the upgrade window and the item shop.
            GameObject notCoin = Ui("Canvas_notEnoughCoin", canvas, false);
            GameObject notGem = Ui("Canvas_notEnoughGem", canvas, false);
            GameObject upgrade = Ui("Canvas_upgrade", canvas, false);
            GameObject itemShop = Ui("Canvas_itemShop", canvas, false);
            GameObject coinShop = Ui("Canvas_coinShop", canvas, false);
            Label("Text_notEnoughCoin", notCoin, "Not enough coins!");
            Label("Text_notEnoughGem", notGem, "Not enough gems!");
            notCoin.With<GuiNotEnoughCoin>(p => { p.canvasNotEnoughCoin = notCoin; p.canvasCoinshop = coinShop; });
            notGem.With<GuiNotEnoughGem>(p => { p.canvasNotEnoughGem = notGem; p.canvasCoinshop = coinShop; });
            upgrade.With<UpgradeStatManager>();
            WireWidgets(upgrade.With<GuiUpgrade>(u =>
            {
                u.canvasNotEnoughCoin = notCoin;
                foreach (FieldInfo f in typeof(GuiUpgrade).GetFields().Where(f => f.Name.StartsWith("lightsFX_")))
                {
                    GameObject fx = Ui(f.Name, upgrade);
                    for (int n = 1; n <= 16; n++) Obj("light" + n, fx).With<ParticleSystem>();
                    f.SetValue(u, fx);
                }
            }));
            WireWidgets(itemShop.With<GuiItemShop>(s => s.canvasNotEnoughCoin = notCoin));
            WireWidgets(coinShop.With<GuiCoinShop>(s => { s.canvasNotEnoughGem = notGem; s.canvasUpgrade = upgrade; s.canvasItemShop = itemShop; }));

            GameObject lm = Obj("LevelManager");
            lm.With<AudioSource>();
            lm.With<LevelManager>(m =>
            {
                m.BGM = bgm;
                m.musicX = Ui("musicX", canvas, false);
                m.effectX = Ui("effectX", canvas, false);
                m.goldText = Label("Text_coin", canvas);
                m.gemText = Label("Text_gem", canvas);
                m.contentObj = content;
                m.upgradeWindow = upgrade;
                m.itemShopWindow = itemShop;
                m.coinShopWindow = coinShop;
                for (int i = 0; i <= 28; i++)
                {
                    typeof(LevelManager).GetField("btnLevel" + i).SetValue(m, btn[i]);
                    if (i > 0) typeof(LevelManager).GetField("dots" + i).SetValue(m, dots[i]);
                }
            });
        }

        // A window's own widgets: each public Text, Button, Image or ParticleSystem field left null gets
        // a child object of that name with that component; a GameObject field, a child with an Image.
        static void WireWidgets(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(Text)) f.SetValue(c, Label(f.Name, c.gameObject));
                else if (t == typeof(Button)) f.SetValue(c, Btn(f.Name, c.gameObject));
                else if (t == typeof(Image)) f.SetValue(c, Ui(f.Name, c.gameObject).With<Image>());
                else if (t == typeof(ParticleSystem)) f.SetValue(c, Obj(f.Name, c.gameObject).With<ParticleSystem>());
                else if (t == typeof(GameObject)) f.SetValue(c, Ui(f.Name, c.gameObject).With<Image>().gameObject);
            }
        }
    }
}
