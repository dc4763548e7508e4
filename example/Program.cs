// The host: starts the game through its start (GameStart), runs frames, turns typed commands into
// touches, clicks, keys and physics contacts, and prints what the screen shows. Usage:
//   dotnet run --project example [save folder]      (default: ./save)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one command per line from standard input and runs it against the live scene. Commands that
/// act on the game end with one frame of Host.FrameSeconds, so the engine reacts before the next
/// line is read.
/// </summary>
public static class Program
{
    /// <summary>
    /// Panel and icon names that Show reports when an object with that name is active in the
    /// hierarchy. They print in this array's order, not in the order they appear on screen.
    /// </summary>
    private static readonly string[] Screens =
    {
        "TitlePanel", "PlayingPanel", "PausePanel", "GameOverPanel", "StartShopContents", "ShopContents", "CoinPanel",
        "HeroPanel", "AdPanel", "RestoreContents", "ExitContents", "ItemGetTutorial", "Check", "BossClear", "AllClear",
        "ReviveEffect", "NotEnoughGold", "BuffIconReviceOnce", "BuffIconGoldX2", "BuffIconTreasureChest10",
        "BuffIconTreasureChest20", "BuffIconShutMimicMouth"
    };

    /// <summary>
    /// Returns 0 in every case: input ends, quit is typed, or the game asks to quit. A command with
    /// a bad number or a missing word prints a message and the loop goes on.
    /// </summary>
    public static int Main(string[] args)
    {
        // The folder is made absolute and created if absent before Host.Begin receives it.
        // CreateDirectory does nothing when the folder already exists.
        var save = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        Directory.CreateDirectory(save);
        Host.Begin(save);
        GameStart.BuildScene();
        // Half a second of frames runs before any command is read, so the first show sees the
        // screen the start-up scripts leave behind.
        Host.Run(0.5f);
        Console.WriteLine("save folder: " + save);
        string line;
        // Host.QuitRequested is tested before reading, so no further line is consumed once the
        // game has asked to quit.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with '#' are skipped without echo, so
            // a piped script can carry comment lines.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            // The echo is trimmed, so output lines match the script's commands whatever their
            // indentation.
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit")
            {
                break;
            }
            // Only parse errors, a missing word (an index past the end of words) and argument
            // errors are caught. Any other exception from the game still ends the program.
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + e.Message);
            }
        }
        Console.WriteLine(Host.QuitRequested ? "the game quit" : "bye");
        return 0;
    }

    /// <summary>
    /// Touch, release, the three button commands, key, hit and answer fall through to one frame.
    /// Wait runs its own span instead. Show, an unknown word and a button that is not found return
    /// without advancing time.
    /// </summary>
    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Host.Run(Number(words[1]));
                return;
            case "touch":
                // X and Y are world coordinates, so `touch 0 -3` presses wherever the main camera
                // draws world point (0, -3).
                Host.Press(Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0f)));
                break;
            case "release":
                Host.Release();
                break;
            case "click":
            case "press":
            case "lift":
                // Only buttons that Buttons() allows are searched, so a button that is not
                // interactable or lies under an open dialog is reported as not on screen. With two
                // of the same name, the first in Host.Objects order wins.
                var button = Buttons().FirstOrDefault(b => b.name == words[1]);
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1] + " on screen");
                    return;
                }
                // click sends a whole press and release. press and lift send the two halves
                // separately, so a hold can last across wait commands.
                if (words[0] == "click") Host.Click(button);
                else if (words[0] == "press") Host.ButtonDown(button);
                else Host.ButtonUp(button);
                break;
            case "key":
                // Escape is sent whatever word follows key.
                Host.Key(KeyCode.Escape);
                break;
            case "hit":
                Hit(words);
                break;
            case "answer":
                // Any word other than rated counts as declined. A false result from Answer means
                // no rate dialog was open.
                if (!MobileNativeRateUs.Answer(words[1] == "rated" ? MNDialogResult.RATED : MNDialogResult.DECLINED))
                {
                    Console.WriteLine("no rate dialog open");
                }
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("commands: wait S, touch X Y, release, click B, press B, lift B, key escape, hit BALL block R C|item R C|wall bottom|side|top [X], answer rated|declined, show, quit");
                return;
        }
        Host.Frame(Host.FrameSeconds);
    }

    /// <summary>
    /// Invariant culture keeps '.' as the decimal point on any locale. A bad word throws
    /// FormatException, which Main reports.
    /// </summary>
    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Components of type T on every object active in the hierarchy, in Host.Objects order. An
    /// object under an inactive parent is left out even if it is itself active.
    /// </summary>
    private static IEnumerable<T> Live<T>() where T : Component
    {
        return Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
    }

    /// <summary>
    /// The buttons a tap can reach: an open dialog, the last one drawn, covers those beneath it.
    /// </summary>
    private static IEnumerable<Button> Buttons()
    {
        var dialogs = new[] { "StartShopContents", "ShopContents", "RestoreContents", "ItemGetTutorial", "ExitContents" };
        // LastOrDefault takes the latest open dialog in Host.Objects order, and only buttons
        // inside it are kept. With no dialog open, every interactable live button is listed.
        var top = Host.Objects.LastOrDefault(o => o.activeInHierarchy && dialogs.Contains(o.name));
        return Live<Button>().Where(b => b.interactable && (top == null || Under(b.transform, top.transform)));
    }

    /// <summary>
    /// True when t is top or has top as an ancestor; the walk up stops at the root's null parent.
    /// </summary>
    private static bool Under(Transform t, Transform top)
    {
        return t != null && (t == top || Under(t.parent, top));
    }

    /// <summary>
    /// The balls of the selected ball set: the shuriken lanes' or the hero's.
    /// </summary>
    private static List<Ball> BallsInUse()
    {
        var balls = GameInstance.Instance.BallsController;
        // Only a reference match with ShurikenControl selects the lanes; any other selection is
        // treated as the single ball set.
        var shuriken = balls.SelectedBallControl == (BallControlInterface)balls.ShurikenControl;
        // Balls are matched by parent, not by activity, so inactive balls are counted too. The
        // index taken by hit and printed by show is a ball's position in this list.
        return Host.Objects.SelectMany(o => o.GetComponents<Ball>())
            .Where(b => shuriken ? balls.ShurikenControl.shurikenPosObjs.Contains(b.transform.parent) : b.transform.parent == balls.SingleBallControl.PosObj).ToList();
    }

    private static List<Block> LiveBlocks()
    {
        // The parent check drops the templates kept under the resource manager; the mesh check
        // drops blocks whose model is switched off.
        return Live<Block>().Where(b => b.transform.parent == GameInstance.Instance.BlockGroup && b.MeshObject.activeSelf).ToList();
    }

    /// <summary>
    /// hit BALL block R C | item R C | wall bottom|side|top [X]: moves the ball to the target (x X
    /// when given) and delivers the contact.
    /// </summary>
    private static void Hit(string[] words)
    {
        // An index past the list throws ArgumentOutOfRangeException, an ArgumentException, which
        // Main reports as a bad command.
        var ball = BallsInUse()[int.Parse(words[1])];
        Collider2D target;
        var pos = ball.transform.position;
        int last;
        if (words[2] == "wall")
        {
            var wall = GameObject.Find(words[3] == "bottom" ? "BottomWall" : words[3] == "top" ? "TopWall" : "SideWall");
            last = 4;
            float x = words.Length > last ? Number(words[last]) : pos.x;
            target = wall.GetComponents<Collider2D>()[words[3] == "side" && x > 0f ? 1 : 0];
            pos.x = words[3] == "side" && words.Length <= last ? (pos.x > 0f ? 3.5f : -3.5f) : x;
            // Bottom puts the ball at the start height Ball.BallInitPosition.y, and top at 3.9,
            // below TopWall at 4.1. Side keeps the current height.
            pos.y = words[3] == "bottom" ? Ball.BallInitPosition.y : words[3] == "top" ? 3.9f : pos.y;
        }
        else
        {
            int row = int.Parse(words[3]), col = int.Parse(words[4]);
            last = 5;
            // An item must still have its collider enabled, so one already taken is not found. A
            // block only needs a visible mesh, as LiveBlocks filters.
            Component found = words[2] == "item"
                ? (Component)Live<BallItem>().FirstOrDefault(i => i.transform.parent == GameInstance.Instance.BlockGroup && i.RowIndex == row && i.ColumnIndex == col && i.Collider.enabled)
                : LiveBlocks().FirstOrDefault(b => b.RowIndex == row && b.ColumnIndex == col);
            if (found == null)
            {
                Console.WriteLine("nothing at row " + row + " column " + col);
                return;
            }
            target = found is Block block ? block.Collider : ((BallItem)found).Collider;
            pos = found.transform.position;
            // The ball takes the target's x and y but keeps its own z; an optional X then replaces
            // x.
            pos.z = ball.transform.position.z;
            if (words.Length > last) pos.x = Number(words[last]);
        }
        // Only a fired ball is moved. When Host.Contact returns false, the message names both
        // reasons it can give.
        if (ball.IsFired) ball.transform.position = pos;
        if (!Host.Contact(ball.Collider, target))
        {
            Console.WriteLine("no contact: ball " + words[1] + " is not flying or the target is off");
        }
    }

    /// <summary>
    /// Prints one snapshot: active screens, reachable buttons and numbers, then the carousel while
    /// the title panel is up, otherwise the field.
    /// </summary>
    private static void Show()
    {
        var screens = Screens.Where(n => Host.Objects.Any(o => o.name == n && o.activeInHierarchy));
        Console.WriteLine("screens: " + string.Join(" ", screens));
        Console.WriteLine("buttons: " + string.Join(" ", Buttons().Select(b => b.name)));
        var hpNumbers = GameInstance.Instance.ResourceControlManager.UIHPGaugeCountResourceControl.InstanceGroup;
        // Each HP number sits two levels under the HP group, so comparing the grandparent with
        // that group drops them. A number with no parent is dropped as well.
        var numbers = Live<UITextNumber>().Where(n => n.transform.parent != null && n.transform.parent.parent != hpNumbers)
            .Select(n => n.name + "=" + n.Text.text);
        // Digit texts print as ShurikenCount, with empty ones removed and repeats merged: three
        // texts reading 5 give one ShurikenCount=5.
        var digits = Live<UITextDigit>().Select(d => d.TextMesh.text).Where(d => d.Length > 0).Distinct().Select(d => "ShurikenCount=" + d);
        Console.WriteLine("numbers: " + string.Join(" ", numbers.Concat(digits)));
        // The sprite name of the first live sound button shows its state; the line is skipped when
        // no sound button is active.
        var sound = Live<SoundAndVibrationButton>().Select(b => b.ButtonImage.sprite.name).FirstOrDefault();
        if (sound != null)
        {
            Console.WriteLine("sound button: " + sound);
        }
        // Active dots are summed over every live guide, so shuriken lanes add together.
        var dots = Live<GuideBallsControl>().Sum(g => g.GuideBalls.Count(d => d.gameObject.activeSelf));
        if (dots > 0)
        {
            Console.WriteLine("aim guide: " + dots + " dots");
        }
        if (MobileNativeRateUs.IsOpen)
        {
            Console.WriteLine("rate dialog: open");
        }
        Console.WriteLine("banner: " + (GoogleMobileAds.Api.BannerView.All.Any(b => b.IsShowing) ? "shown" : "none"));
        if (GameInstance.Instance.UIControl.TitleUI.UIPanel.activeSelf)
        {
            // Sorting by y, then x, lists the bottom slot first. A hero drawn with its BlackMat is
            // marked locked.
            var carousel = Live<HeroSelectionItem>().OrderBy(i => i.transform.position.y).ThenBy(i => i.transform.position.x)
                .Select(i => i.Type + (i.Renderer.sharedMaterial == i.BlackMat ? "(locked)" : "") + i.transform.position);
            Console.WriteLine("carousel (bottom first): " + string.Join(" ", carousel));
            Console.WriteLine("selected hero: " + GameInstance.Instance.SaveData.Data.LastPlayedHero);
        }
        else
        {
            ShowField();
        }
    }

    /// <summary>
    /// The grid, newest row on top: each cell a block with its HP, a chest, a ball item or '.';
    /// then the balls and the hero.
    /// </summary>
    private static void ShowField()
    {
        // Rows come from blocks and items together and print from the highest RowIndex down, with
        // BlockRowSize cells each and column 0 first.
        var blocks = LiveBlocks();
        var items = Live<BallItem>().Where(i => i.transform.parent == GameInstance.Instance.BlockGroup && i.MeshObject.activeSelf).ToList();
        var rows = blocks.Select(b => b.RowIndex).Concat(items.Select(i => i.RowIndex)).Distinct().OrderByDescending(r => r).ToList();
        Console.WriteLine("grid (column x: 3 2 1 0 -1 -2 -3):");
        foreach (var row in rows)
        {
            var cells = new List<string>();
            for (int col = 0; col < GameInstance.Instance.ControlConstants.BlockRowSize; col++)
            {
                var block = blocks.FirstOrDefault(b => b.RowIndex == row && b.ColumnIndex == col);
                // A chest prints without HP. PadRight(12) keeps the columns aligned for texts up
                // to 12 characters.
                var cell = block == null ? "." : block.Type == BlockType.Treasurechest ? "Chest" : block.Type + ":" + block.HP;
                // An item replaces any block text in the same cell.
                if (items.Any(i => i.RowIndex == row && i.ColumnIndex == col)) cell = "Item";
                cells.Add(cell.PadRight(12));
            }
            // With BlockGroup at y 1.5, row 2 prints y 3.5.
            var y = GameInstance.Instance.BlockGroup.position.y + row;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  row {0,3} (y {1,5:F1}): {2}", row, y, string.Join(" ", cells)));
        }
        // Indexes are taken before the renderer filter, so the numbers still match hit when hidden
        // balls are skipped.
        Console.WriteLine("balls: " + string.Join(" ", BallsInUse().Select((b, i) => (b, i)).Where(p => p.b.Renderer.enabled)
            .Select(p => "#" + p.i + ":" + p.b.TypeControl.Type + (p.b.IsFired ? ":flying" : "") + p.b.transform.position)));
        var hero = GameInstance.Instance.HeroControl.SelectedHero;
        // Body's x is printed only while the hero object is active, and throwing only while the
        // throw clip plays.
        Console.WriteLine("hero: " + hero.Type + (hero.gameObject.activeSelf ? " at x " + hero.Body.position.x.ToString("F2", CultureInfo.InvariantCulture) : " hidden")
            + (hero.AnimationControl.Animation.IsPlaying("throw") ? " throwing" : ""));
    }
}
