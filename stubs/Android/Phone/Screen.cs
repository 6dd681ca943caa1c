// Stand-in for the phone's screen and touch, as used by a person (commands on standard input) or by a
// test (this API): start the app, read the screen, tap, type, go back, answer dialogs (DESIGN.md section 3).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    /// <summary>A dialog on top of the app: an alert, an action sheet or a picker's list.</summary>
    class Dialog
    {
        public string Title, Message;
        public readonly List<(string Text, Action Choose)> Buttons = new List<(string, Action)>();
        public Action Cancel;
        public Picker Picker;
    }

    public static class Screen
    {
        static readonly object Gate = new object();
        static readonly List<string> Messages = new List<string>();
        static readonly List<Dialog> Dialogs = new List<Dialog>();
        static int _messagesDrawn;
        static bool _listening;
        static List<Target> _targets = new List<Target>();

        /// <summary>How long the main thread must have been idle before the screen is drawn after an input.</summary>
        public static TimeSpan IdleTime { get; set; } = TimeSpan.FromSeconds(0.8);

        /// <summary>Longest wait for the main thread to become idle.</summary>
        public static TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(10);

        internal static void Listen()
        {
            lock (Gate)
            {
                if (_listening) return;
                _listening = true;
            }
            Phone.LineShown += line => { lock (Gate) Messages.Add(line); };
        }

        /// <summary>Starts the app on the phone and waits until its first page is shown and the phone is idle.
        /// beforeApp runs on the main thread once the phone's folders are set up, before the app is created.</summary>
        public static void Start(Assembly appAssembly, string appDir, Action beforeApp = null)
        {
            Listen();
            MainThread.Invoke(() =>
            {
                Phone.Start(appAssembly, appDir);
                beforeApp?.Invoke();
            });
            var end = DateTime.UtcNow + TimeSpan.FromSeconds(60);
            while (DateTime.UtcNow < end && !Main(() => FormsPlatform.VisibleChain().Count > 0))
                Thread.Sleep(50);
            WaitIdle();
        }

        /// <summary>The screen as text (drawn now); its numbers are the ones Tap(int) and the commands use.</summary>
        public static string Text => Main(() => Draw().ToString());

        /// <summary>Waits until the main thread has been idle for IdleTime (at most IdleTimeout).</summary>
        public static void WaitIdle()
        {
            var end = DateTime.UtcNow + IdleTimeout;
            while (!MainThread.IsIdleFor(IdleTime) && DateTime.UtcNow < end) Thread.Sleep(50);
        }

        /// <summary>Taps element [n] of the last drawn screen.</summary>
        public static void Tap(int n) => Input(() => TapTarget(Numbered(n)));

        public static void Type(int n, string value) => Input(() => TypeInto(Numbered(n), value));

        /// <summary>Chooses item index of picker [n].</summary>
        public static void Pick(int n, int index) => Input(() =>
        {
            var target = Numbered(n);
            if (target.Pick == null) throw new InvalidOperationException("[" + n + "] is not a picker");
            target.Pick(index);
        });

        /// <summary>Long press on element [n] (where the platform view reacts to one: the photo zoom slider).</summary>
        public static void Hold(int n) => Input(() =>
        {
            var target = Numbered(n);
            if (target.Hold == null) throw new InvalidOperationException("\"" + target.Text + "\" takes no long press");
            if (Dialogs.Count > 0) throw new InvalidOperationException("a dialog is open: answer it first");
            target.Hold();
        });

        /// <summary>The Back button: closes a dialog, else the top popup, else goes to the activity.</summary>
        public static void Back() => Input(() =>
        {
            var dialog = Dialogs.LastOrDefault();
            if (dialog != null) Choose(dialog, dialog.Cancel);
            else if (PopupNavigation.Instance.PopupStack.Count > 0) PopupNavigation.Instance.PopAsync();
            else Phone.Back();
        });

        /// <summary>Answers the open dialog: yes = its first button, no = cancel.</summary>
        public static void Answer(bool yes) => Input(() =>
        {
            var dialog = Dialogs.LastOrDefault() ?? throw new InvalidOperationException("no dialog is open");
            Choose(dialog, yes && dialog.Buttons.Count > 0 ? dialog.Buttons[0].Choose : dialog.Cancel);
        });

        /// <summary>Reads commands (one per line) until end of input or "quit", drawing the screen at start and after each.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            Show(output);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") break;
                try { Command(line); }
                catch (Exception e) { output.WriteLine("! " + e.Message); }
                Show(output);
            }
        }

        static void Show(TextWriter output)
        {
            try { output.Write(Text); }
            catch (Exception e) { output.WriteLine("! the screen could not be drawn: " + e); }
            output.Flush();
        }

        /// <summary>One command: tap N, hold N, type N text, pick N index, back, yes, no, network off|on|cellular, sdcard in|out, wait.</summary>
        public static void Command(string line)
        {
            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string Arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException("missing argument: " + line);
            switch (parts[0])
            {
                case "tap": Tap(int.Parse(Arg(1))); break;
                case "hold": Hold(int.Parse(Arg(1))); break;
                case "type": Type(int.Parse(Arg(1)), parts.Length > 2 ? parts[2] : ""); break;
                case "pick": Pick(int.Parse(Arg(1)), int.Parse(Arg(2))); break;
                case "back": Back(); break;
                case "yes": case "ok": Answer(true); break;
                case "no": Answer(false); break;
                case "network":
                    switch (Arg(1))
                    {
                        case "off": Input(() => Phone.SetNetwork(false, false)); break;
                        case "on": Input(() => Phone.SetNetwork(true, true)); break;
                        case "cellular": Input(() => Phone.SetNetwork(true, false)); break;
                        default: throw new ArgumentException("network off|on|cellular");
                    }
                    break;
                case "sdcard":
                    if (Arg(1) != "in" && Arg(1) != "out") throw new ArgumentException("sdcard in|out");
                    Input(() => Phone.HasSdCard = Arg(1) == "in");
                    break;
                case "wait":
                    Thread.Sleep(IdleTime);
                    Input(() => { });
                    break;
                default: throw new ArgumentException("unknown command: " + line);
            }
        }

        // ---- dialogs (called on the main thread) ----

        public static void ShowAlert(AlertArguments args)
        {
            var dialog = new Dialog { Title = args.Title, Message = args.Message, Cancel = () => args.SetResult(false) };
            if (args.Accept != null) dialog.Buttons.Add((args.Accept, () => args.SetResult(true)));
            dialog.Buttons.Add((args.Cancel, () => args.SetResult(false)));
            Open(dialog);
        }

        internal static void ShowActionSheet(ActionSheetArguments args)
        {
            var dialog = new Dialog { Title = args.Title, Cancel = () => args.SetResult(args.Cancel) };
            foreach (var button in args.Buttons ?? Enumerable.Empty<string>())
            {
                var b = button;
                dialog.Buttons.Add((b, () => args.SetResult(b)));
            }
            if (args.Destruction != null) dialog.Buttons.Add((args.Destruction, () => args.SetResult(args.Destruction)));
            if (args.Cancel != null) dialog.Buttons.Add((args.Cancel, () => args.SetResult(args.Cancel)));
            Open(dialog);
        }

        internal static void ShowPicker(Picker picker)
        {
            lock (Gate)
                if (Dialogs.Any(d => d.Picker == picker)) return;
            var dialog = new Dialog { Title = picker.Title, Picker = picker, Cancel = () => SetFocused(picker, false) };
            for (int i = 0; i < picker.Items.Count; i++)
            {
                int index = i;
                dialog.Buttons.Add((picker.Items[i], () => PickerChoice(picker, index)));
            }
            SetFocused(picker, true);
            Open(dialog);
        }

        internal static void ClosePicker(Picker picker)
        {
            Dialog dialog;
            lock (Gate) dialog = Dialogs.FirstOrDefault(d => d.Picker == picker);
            if (dialog != null) Choose(dialog, dialog.Cancel);
        }

        /// <summary>What the picker's list does on a choice: sets the index, then the picker loses focus.</summary>
        internal static void PickerChoice(Picker picker, int index)
        {
            SetFocused(picker, true);
            ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
            SetFocused(picker, false);
        }

        static void SetFocused(VisualElement view, bool focused)
        {
            if (view.IsFocused != focused) ((IElementController)view).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
        }

        static void Open(Dialog dialog)
        {
            lock (Gate) Dialogs.Add(dialog);
        }

        internal static void Choose(Dialog dialog, Action choice)
        {
            lock (Gate) Dialogs.Remove(dialog);
            choice?.Invoke();
        }

        // ---- helpers ----

        static T Main<T>(Func<T> func)
        {
            T result = default;
            MainThread.Invoke(() => result = func());
            return result;
        }

        /// <summary>Runs an input on the main thread (the lines already drawn are then gone), then waits for idle.</summary>
        static void Input(Action action)
        {
            MainThread.Invoke(() =>
            {
                lock (Gate)
                {
                    Messages.RemoveRange(0, Math.Min(_messagesDrawn, Messages.Count));
                    _messagesDrawn = 0;
                }
                action();
            });
            WaitIdle();
        }

        /// <summary>Draws the screen (on the main thread); its numbers and its lines become the current ones.</summary>
        static ScreenText Draw()
        {
            Dialog dialog;
            List<string> messages;
            lock (Gate)
            {
                dialog = Dialogs.LastOrDefault();
                messages = Messages.ToList();
            }
            var screen = ScreenText.Draw(dialog, messages);
            lock (Gate) _messagesDrawn = messages.Count;
            _targets = screen.Targets;
            return screen;
        }

        static Target Numbered(int n)
        {
            if (n < 1 || n > _targets.Count) throw new ArgumentException("no element [" + n + "] on the screen");
            return _targets[n - 1];
        }

        static void TapTarget(Target target)
        {
            if (target.Tap == null) throw new InvalidOperationException("\"" + target.Text + "\" cannot be tapped");
            if (!target.InDialog && Dialogs.Count > 0) throw new InvalidOperationException("a dialog is open: answer it first (yes, no, back or its buttons)");
            target.Tap();
        }

        static void TypeInto(Target target, string value)
        {
            if (target.Type == null) throw new InvalidOperationException("\"" + target.Text + "\" takes no text");
            if (Dialogs.Count > 0) throw new InvalidOperationException("a dialog is open: answer it first");
            target.Type(value);
        }
    }
}
