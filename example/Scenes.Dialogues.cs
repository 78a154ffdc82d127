// The Dialogues scene: the cutscene before a stage (SceneManager picks the set for the saved level
// code and the device language), with the speakers' avatars, the next and skip buttons, and the lines.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // The level codes that have a cutscene, and who speaks each line (an index into the names).
        static readonly int[] dialogueCodes = { 0, 7, 8, 14, 15, 21, 22, 28, 29 };
        /// <summary>
        /// Parallel to dialogueCodes: digit k of an entry names the speaker of line k of that
        /// code's set, as an index into the names. For code 7, "028" gives the English lines to
        /// Leo, Lloyd and "Leo, Lloyd". Each entry needs at least one digit per line of its set in
        /// every language.
        /// </summary>
        static readonly string[] dialogueSpeakers = { "01", "30", "028", "42", "19", "50", "71", "69", "69" };

        // For each language: the speaker names as DialogueTest knows them, then each code's lines.
        static readonly Dictionary<string, string[]> dialogueLines = new Dictionary<string, string[]>
        {
            { "en", new[] { "Leo;Lucy;Lloyd;Ogre in the Woods;King of Pirates;Orc King;Mad King;Mysterious Man;Leo, Lloyd;Leo, Lucy, Lloyd",
                "Monsters are pouring out of the forest!|Then let's stop them at the gate, Leo.",
                "Who dares to walk in my woods?|The knights who came to stop you.",
                "The ogre is beaten. Someone is coming.|I am Lloyd. Let me ride with you.|To the ice lands!",
                "Your ship sinks here, knights!|Not today, pirate.",
                "The pirates are gone.|On to the mines!",
                "The mines belong to the orcs!|Then we take them back.",
                "The Mad King waits in his castle.|Who are you?",
                "So you reached my throne.|Your reign ends tonight!",
                "This... cannot be...|The kingdom is free at last." } },
            { "kr", new[] { "레오;루시;로이드;숲속의 오우거;해적왕;오크 왕;매드 킹;의문의 사나이;레오, 로이드;레오, 루시, 로이드",
                "숲에서 몬스터가 몰려온다!|성문에서 막아내자, 레오.",
                "누가 감히 내 숲에 들어왔느냐?|너를 막으러 온 기사들이다.",
                "오우거를 물리쳤어. 누가 다가온다.|나는 로이드. 함께 가겠다.|얼음의 땅으로!",
                "여기서 너희 배는 가라앉는다!|오늘은 아니다, 해적.",
                "해적들이 물러갔어.|광산으로 가자!",
                "광산은 오크의 것이다!|그럼 되찾아 주지.",
                "매드 킹이 성에서 기다린다.|당신은 누구죠?",
                "결국 내 왕좌까지 왔구나.|오늘 밤 너의 통치는 끝난다!",
                "이럴 수가...|드디어 왕국이 자유다." } },
            { "jp", new[] { "レオ;ルーシ;ロイード;森の中のオーが;海賊王;オルカ王;メッドキング;疑問の男;レオ, ロイード;レオ, ルーシ, ロイード",
                "森からモンスターが押し寄せてくる！|門で食い止めよう、レオ。",
                "わしの森に入るのは誰だ？|お前を止めに来た騎士だ。",
                "オーガを倒した。誰か来るぞ。|私はロイード。共に行こう。|氷の地へ！",
                "お前たちの船はここで沈む！|今日はそうはいかない、海賊。",
                "海賊は去ったわ。|鉱山へ行こう！",
                "鉱山はオークのものだ！|なら取り返すまでだ。",
                "メッドキングが城で待っている。|あなたは誰？",
                "ついに玉座まで来たか。|今夜お前の支配は終わる！",
                "ばかな……|ついに王国は自由だ。" } },
            { "cn", new[] { "里奥;露西;劳埃德;树林中的钻木怪兽;海盗王;奥克 王;魔王之城;可疑的男子;里奥, 劳埃德;里奥, 露西, 劳埃德",
                "怪物从森林里涌出来了！|我们在城门挡住它们，里奥。",
                "谁敢闯进我的树林？|来阻止你的骑士。",
                "怪兽被打败了。有人来了。|我是劳埃德，让我同行。|前往冰原！",
                "你们的船就沉在这里！|今天不会，海盗。",
                "海盗走了。|去矿山吧！",
                "矿山是奥克的！|那就夺回来。",
                "魔王在城堡里等着。|你是谁？",
                "你们终于来到我的王座前。|今晚你的统治结束了！",
                "怎么会……|王国终于自由了。" } },
        };

        /// <summary>
        /// Builds the Dialogues scene: one shared speaker label, message label, arrow and next
        /// button, then a closed Dialogue object for every language and level code, all handed to
        /// SceneManager by field name.
        /// </summary>
        static void Build_Dialogues()
        {
            MainCamera();
            GameObject bgm = Obj("BGM");
            bgm.With<AudioSource>();
            GameObject background = Obj("Background");
            background.With<SpriteRenderer>();
            GameObject ui = Ui("BRAMEVIA_UI_GROUP");
            ui.With<AudioSource>();
            string[] avatars = { "avatarLeo", "avatarLucy", "avatarLloyd", "avatarOgreInTheWoods", "avatarKingOfPirates", "avatarOrcKing", "avatarMadKing", "avatarMysteriousMan" };
            // The avatars are closed children of the UI group; SceneManager gets them below by
            // these same names.
            foreach (string a in avatars) Obj(a, ui, false).With<SpriteRenderer>();
            // Every set writes into these two labels rather than its own.
            Text speaker = Label("Text_name", ui);
            Text message = Label("Text_message", ui);
            GameObject arrow = Ui("Arrow", ui, false);
            arrow.With<Image>();
            GameObject next = Btn("BtnNext", ui, false).gameObject;
            next.With<DialogueNextScript>();
            Btn("BtnSkip", ui);

            // Every set, closed: SceneManager (built after them) opens the one for the level and language.
            var sets = new Dictionary<string, GameObject>();
            // Four languages and nine codes make 36 sets.
            foreach (var lang in dialogueLines)
            {
                // Names are split on semicolons so combined speakers such as "Leo, Lloyd" stay one
                // entry, at index 8.
                string[] names = lang.Value[0].Split(';');
                for (int i = 0; i < dialogueCodes.Length; i++)
                {
                    // Entry i + 1 holds the lines of dialogueCodes[i], since entry 0 is the names;
                    // | separates the lines.
                    string[] said = lang.Value[i + 1].Split('|');
                    // Named like "Dialogue7_en", which is also the name of the SceneManager field
                    // it ends up in, and tagged dialogue.
                    GameObject d = Obj("Dialogue" + dialogueCodes[i] + "_" + lang.Key, ui, false, "dialogue");
                    d.With<Dialogue>(x =>
                    {
                        // Subtracting '0' turns the k-th digit of the speaker entry into a name
                        // index, e.g. '2' picks Lloyd in English.
                        x.dialogues = said.Select((m, k) => new DialogueModel { name = names[dialogueSpeakers[i][k] - '0'], message = m }).ToList();
                        x.nameText = speaker; x.messageText = message; x.nextArrow = arrow; x.nextButton = next;
                    });
                    d.With<DialogueTest>();
                    // Keyed by object name, which the SceneManager wiring below uses as the field
                    // name.
                    sets[d.name] = d;
                }
            }

            GameObject manager = Obj("SceneManager");
            manager.With<AudioSource>();
            manager.With<SceneManager>(s =>
            {
                s.BGM = bgm; s.background = background; s.arrowObj = arrow; s.nextBtnObj = next;
                // Type.GetField without binding flags finds public fields only; an avatar name
                // with no such field on SceneManager makes GetField return null and SetValue
                // throw.
                foreach (string a in avatars) typeof(SceneManager).GetField(a).SetValue(s, ui.transform.Find(a).gameObject);
                // Each set lands in its own field, e.g. the object Dialogue0_kr in
                // SceneManager.Dialogue0_kr.
                foreach (var d in sets) typeof(SceneManager).GetField(d.Key).SetValue(s, d.Value);
            });
        }
    }
}
