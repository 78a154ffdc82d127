// The scene table: Splash, Intro, Title, PreLoading, Ending.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The static constructor finds this method by its Build_ prefix, so the rest of the name,
        /// Splash, becomes the scene key. Like every builder here, it must take no arguments and
        /// return nothing to bind as an Action.
        /// </summary>
        static void Build_Splash()
        {
            MainCamera();
            GameObject canvas = Ui("Canvas");
            GameObject manager = Obj("SplashManager");
            manager.With<ResetData>();
            manager.With<UpgradeStatManager>();
            // The logo is created under the canvas inside the callback and assigned at once. With
            // runs the callback on the component it returns, whether that component is new or
            // already present.
            manager.With<SplashManager>(s => s.imgLogo = Ui("Logo", canvas).With<Image>());
            Obj("VersionManager").With<VersionManagerScript>(v => v.newVersion = 1.06f);
        }

        static void Build_Intro()
        {
            MainCamera();
            GameObject canvas = Ui("Canvas");
            GameObject close = Btn("CloseBtn", canvas).gameObject;
            GameObject text = Label("IntroText", canvas, "Long ago, the kingdom fell to the monsters.").gameObject;
            text.transform.localPosition = new Vector3(0, 3000, 0);
            // IntroManager sits on the text object itself. It takes the close button as a
            // GameObject, which is why Btn's result was unwrapped with .gameObject above.
            text.With<IntroManager>(m => { m.closeBtn = close; m.upSpeed = 5; });
        }

        static void Build_Title()
        {
            MainCamera();
            GameObject bgm = Obj("BGM");
            bgm.With<AudioSource>();
            GameObject canvas = Ui("Canvas");
            GameObject title = Ui("Title", canvas);
            Label("TitleText", title, "Knights");
            GameObject manager = Obj("TitleManager");
            // This AudioSource on the TitleManager object is later passed as soundSourceObj to
            // both LangManager and EndingManager, so they share one sound source.
            manager.With<AudioSource>();

            GameObject lang = Ui("SetLang", canvas, false);
            lang.With<LangManager>(l =>
            {
                l.soundSourceObj = manager;
                l.btnKr = Btn("BtnKr", lang); l.btnEn = Btn("BtnEn", lang);
                l.btnJp = Btn("BtnJp", lang); l.btnCn = Btn("BtnCn", lang);
            });

            GameObject credit = Ui("Credit", canvas, false);
            credit.With<EndingManager>(e =>
            {
                // The credits window reuses EndingManager with isEnding false. Build_Ending sets
                // it true and also sets upSpeed 20, which stays at the component's default here.
                e.isEnding = false;
                e.curVersion = Label("Version", credit);
                e.contentTextObj = Label("CreditText", credit, "Credits").gameObject;
                e.closeBtn = Btn("CloseBtn", credit, false).gameObject;
                e.soundSourceObj = manager;
            });

            // TitleManager is added after the language and credit windows exist, so its callback
            // can hand it every window; musicX and effectX are made here as active canvas
            // children.
            manager.With<TitleManager>(t =>
            {
                t.SetLang = lang; t.CreditObj = credit; t.titleObj = title; t.BGM = bgm;
                t.musicX = Ui("MusicX", canvas); t.effectX = Ui("EffectX", canvas);
            });

            // The quit window and this object point at each other. Both objects exist before
            // either component is added, so each callback can fill its reference.
            GameObject device = Obj("DeviceBtnManager");
            device.With<AudioSource>();
            GameObject quit = Ui("QuitWin", canvas, false);
            Label("QuitText", quit, "Quit the game?");
            quit.With<QuitWinScript>(q => q.deviceBtnManager = device);
            device.With<DeviceBtnManagerScript>(d => d.quitWin = quit);
        }

        static void Build_PreLoading()
        {
            MainCamera();
            GameObject background = Obj("Background");
            background.With<SpriteRenderer>();
            Obj("PreLoading").With<PreLoadingScript>(p =>
            {
                p.background = background;
                p.knights1 = Obj("Knights1", active: false);
                p.knights2 = Obj("Knights2", active: false);
                p.knights3 = Obj("Knights3", active: false);
            });
        }

        static void Build_Ending()
        {
            MainCamera();
            GameObject sound = Obj("Sound");
            sound.With<AudioSource>();
            GameObject canvas = Ui("Canvas");
            Obj("Ending").With<EndingManager>(e =>
            {
                e.isEnding = true;
                e.upSpeed = 20;
                e.curVersion = Label("Version", canvas);
                e.contentTextObj = Label("EndingText", canvas, "The End").gameObject;
                e.closeBtn = Btn("CloseBtn", canvas, false).gameObject;
                e.soundSourceObj = sound;
            });
        }
    }
}
