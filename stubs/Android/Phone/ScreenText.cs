// Stand-in for the phone's display: the visible pages drawn as plain text, each element that has
// text or can be touched numbered [N] (DESIGN.md section 3). Runs on the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    /// <summary>One numbered element of the screen.</summary>
    class Target
    {
        public string Text = "";
        public Action Tap;
        public Action<string> Type;
        public Action<int> Pick;
        public Action Hold;
        public bool InDialog;
    }

    class ScreenText
    {
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> ItemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        static readonly ConditionalWeakTable<View, StrongBox<int>> SliderPages = new ConditionalWeakTable<View, StrongBox<int>>();
        static readonly FieldInfo TappedField = typeof(TapGestureRecognizer).GetField("Tapped", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo GetContext = typeof(BindableObject).GetMethod("GetContext", BindingFlags.Instance | BindingFlags.NonPublic);

        readonly List<string> _lines = new List<string>();
        public readonly List<Target> Targets = new List<Target>();

        public override string ToString() => string.Concat(_lines.Where(l => l != null).Select(l => l + "\n"));

        public static ScreenText Draw(Dialog dialog, IEnumerable<string> messages)
        {
            var s = new ScreenText();
            s.Add(0, "──────────────────────────────");
            if (FormsPlatform.App == null) s.Add(0, "(no app on the screen)");
            else if (Phone.CurrentActivity == null) s.Add(0, "(the app is closed)");
            else s.Pages();
            if (dialog != null) s.Dialog(dialog);
            var lines = messages.ToList();
            if (lines.Count > 0)
            {
                s.Add(0, "--- messages ---");
                foreach (var line in lines) s.Add(0, Clean(line));
            }
            return s;
        }

        void Pages()
        {
            var chain = FormsPlatform.VisibleChain();
            if (chain.Count == 0) { Add(0, "(blank)"); return; }
            var leaf = chain[chain.Count - 1];
            Add(0, "(" + leaf.GetType().Name + ")");
            foreach (var page in chain)
            {
                if (page is NavigationPage nav && nav.CurrentPage != null && NavigationPage.GetHasNavigationBar(nav.CurrentPage))
                    Add(0, "== " + (Clean(nav.CurrentPage.Title) ?? "") + " ==" + (((INavigationPageController)nav).StackDepth > 1 ? "  (back arrow)" : ""));
                if (page is TabbedPage tabs)
                    foreach (var tab in tabs.Children)
                    {
                        var child = tab;
                        Add(0, "tab " + Clean(tab.Title) + (tab == tabs.CurrentPage ? " (current)" : ""),
                            new Target { Text = Clean(tab.Title), Tap = () => tabs.CurrentPage = child });
                    }
            }
            var items = chain.SelectMany(p => p.ToolbarItems).OrderBy(i => i.Order == ToolbarItemOrder.Secondary).ThenBy(i => i.Priority).ToList();
            foreach (var item in items)
            {
                var text = Clean(item.Text) ?? FileName(item.IconImageSource) ?? "(toolbar item)";
                var menu = item;
                Add(0, (item.Order == ToolbarItemOrder.Secondary ? "menu " : "toolbar ") + text + (item.IsEnabled ? "" : " (disabled)"),
                    new Target { Text = text, Tap = () => { if (menu.IsEnabled) ((IMenuItemController)menu).Activate(); } });
            }
            if (!(leaf is IPageContainer<Page>)) Children(leaf, 0, null);

            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                popup.IsPlatformEnabled = true;
                Add(0, "--- popup ---");
                Children(popup, 0, null);
                if (popup.CloseWhenBackgroundIsClicked)
                    Add(0, "(outside the popup)", new Target { Text = "outside the popup", Tap = popup.SendBackgroundClick });
            }
        }

        void Dialog(Dialog dialog)
        {
            Add(0, "--- dialog ---");
            if (!string.IsNullOrEmpty(dialog.Title)) Add(0, Clean(dialog.Title));
            if (!string.IsNullOrEmpty(dialog.Message)) Add(0, Clean(dialog.Message));
            foreach (var button in dialog.Buttons)
            {
                var b = button;
                Add(0, "button \"" + Clean(b.Text) + "\"", new Target { Text = Clean(b.Text), InDialog = true, Tap = () => Screen.Choose(dialog, b.Choose) });
            }
        }

        void Children(Element e, int indent, List<string> texts)
        {
            foreach (var child in ((IElementController)e).LogicalChildren.ToList())
                if (child is VisualElement) Walk(child, indent, texts);
        }

        /// <summary>Draws an element. Inside a row or a tappable container, plain texts go to texts
        /// (they are part of that target's line) and only the controls get their own lines.</summary>
        void Walk(Element e, int indent, List<string> texts)
        {
            var ve = (VisualElement)e;
            if (!ve.IsVisible) { HookPickers(e); return; }
            switch (e)
            {
                case ListView list: ListRows(list, indent); return;
                case TableView table: TableRows(table, indent); return;
                case ItemsView items: ItemRows(items, indent); return;
                case Button b when Clean(b.Text) == null && FileName(b.ImageSource) is string picture:
                    Control(indent, "button <" + picture + ">", b, new Target { Text = picture, Tap = b.SendClicked });
                    return;
                case Button b:
                    Control(indent, "button \"" + Clean(b.Text) + "\"", b, new Target { Text = Clean(b.Text) ?? "", Tap = b.SendClicked });
                    return;
                case SearchBar sb:
                    Control(indent, "search \"" + sb.Text + "\" (" + sb.Placeholder + ")", sb, Input(sb, sb.Placeholder));
                    return;
                case Entry en:
                    Control(indent, "entry \"" + en.Text + "\" (" + en.Placeholder + ")", en, Input(en, en.Placeholder));
                    return;
                case Editor ed:
                    Control(indent, "editor \"" + ed.Text + "\" (" + ed.Placeholder + ")", ed, Input(ed, ed.Placeholder));
                    return;
                case Switch sw:
                    Control(indent, "switch " + (sw.IsToggled ? "on" : "off"), sw, new Target { Text = "switch", Tap = () => sw.IsToggled = !sw.IsToggled });
                    return;
                case Picker p:
                    HookPickers(p);
                    Control(indent, "picker \"" + p.SelectedItem + "\" (" + string.Join(", ", p.Items) + ")", p,
                        new Target { Text = p.SelectedItem + " " + p.Title, Tap = () => p.Focus(), Pick = i => Screen.PickerChoice(p, i) });
                    return;
                case ActivityIndicator ai:
                    if (ai.IsRunning) Add(indent, "(busy)");
                    return;
                case ProgressBar pb:
                    Add(indent, "progress " + Math.Round(pb.Progress * 100) + "%");
                    return;
                case View slider when slider.GetType().GetProperty("ImagePaths")?.GetValue(slider) is IList<string> paths:
                    Slider(slider, paths, indent);
                    return;
                case Label l when l.FormattedText?.Spans.Any(s => s.GestureRecognizers.Count > 0) == true:
                    // The text, then each span that takes a tap as its own line.
                    if (texts != null) texts.Add(TextOf(l));
                    else Add(indent, TextOf(l));
                    foreach (var span in l.FormattedText.Spans)
                        if (span.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
                            Add(indent + 1, "link \"" + Clean(span.Text) + "\"", new Target { Text = Clean(span.Text) ?? "", Tap = () => tap.SendTapped(l) });
                    return;
            }

            var gesture = ve.InputTransparent ? null
                : (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().OrderBy(g => g.NumberOfTapsRequired).FirstOrDefault();
            var text = TextOf(e);
            if (gesture != null)
            {
                var target = new Target { Tap = () => { if (ve.IsEnabled) gesture.SendTapped((View)e); } };
                int line = Reserve(target);
                var inner = new List<string>();
                if (text != null && !(e is Image)) inner.Add(text);
                Children(e, indent + 1, inner);
                var name = FileName((e as Image)?.Source);
                var handler = HandlerName(gesture);
                target.Text = inner.Count > 0 ? string.Join(" | ", inner) : handler == null ? "tap" : "tap: " + handler;
                if (name != null) target.Text = "image " + name + (inner.Count > 0 ? " " + target.Text : " (" + target.Text + ")");
                Fill(line, indent, target.Text + (ve.IsEnabled ? "" : " (disabled)"));
                return;
            }
            if (text != null)
            {
                if (texts != null) texts.Add(text);
                else Add(indent, text);
            }
            Children(e, indent, texts);
        }

        /// <summary>A view whose native renderer pages through pictures (ImagePaths), as the app's photo zoom
        /// slider: one line per picture, the shown one marked. Tap = swipe to it (the renderer then runs
        /// CurrentIndexChangedCommand with its index); hold = long press on it (IsOverlayVisible on).</summary>
        void Slider(View slider, IList<string> paths, int indent)
        {
            var type = slider.GetType();
            var page = SliderPages.GetValue(slider, v => new StrongBox<int>((int)(type.GetProperty("StartingIndex")?.GetValue(v) ?? 0)));
            for (int i = 0; i < paths.Count; i++)
            {
                int index = i;
                Action swipe = () =>
                {
                    if (page.Value == index) return;
                    page.Value = index;
                    (type.GetProperty("CurrentIndexChangedCommand")?.GetValue(slider) as System.Windows.Input.ICommand)?.Execute(index);
                };
                Add(indent, "photo <" + Clean(paths[i]) + ">" + (i == page.Value ? " (current)" : ""), new Target
                {
                    Text = Clean(paths[i]) ?? "",
                    Tap = swipe,
                    Hold = () =>
                    {
                        swipe();
                        type.GetProperty("ShouldShowInterface")?.SetValue(slider, true);
                        type.GetProperty("IsOverlayVisible")?.SetValue(slider, true);
                    },
                });
            }
        }

        static string TextOf(Element e)
        {
            if (e is Label label)
                return Clean(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
            // A picture shows as its file name, e.g. <lock_image.png>.
            if (e is Image image && FileName(image.Source) is string name)
                return "<" + name + ">";
            return null;
        }

        /// <summary>A control: its own numbered line (in a row, one level deeper).</summary>
        void Control(int indent, string text, VisualElement view, Target target)
        {
            if (!view.IsEnabled)
            {
                text += " (disabled)";
                target.Tap = null; target.Type = null; target.Pick = null;
            }
            Add(indent, text, target);
        }

        /// <summary>
        /// Tapping an entry here does nothing, so it gets no focus and raises no Focused or
        /// Unfocused events, whereas a tap on a device focuses it. Typing sets the whole Text
        /// through SetValueFromRenderer in one step, so TextChanged fires once for the full value
        /// rather than once per key as a device keyboard would cause.
        /// </summary>
        static Target Input(InputView view, string placeholder) => new Target
        {
            Text = view.Text + " " + placeholder,
            Tap = () => { },
            Type = value => ((IElementController)view).SetValueFromRenderer(InputView.TextProperty, value),
        };

        void ListRows(ListView list, int indent)
        {
            if (list.HeaderElement is View header) Walk(header, indent, null);
            var items = list.TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < items.Count; g++)
                {
                    var group = ((ITemplatedItemsList<Cell>)items).GetGroup(g);
                    Row(group.HeaderContent, indent, null, "group: ");
                    for (int i = 0; i < group.Count; i++)
                    {
                        int gi = g, ii = i;
                        var cell = group[i];
                        Row(cell, indent + 1, () => list.NotifyRowTapped(gi, ii, cell));
                    }
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    int ii = i;
                    var cell = items[i];
                    Row(cell, indent, () => list.NotifyRowTapped(ii, cell));
                }
            }
            if (list.FooterElement is View footer) Walk(footer, indent, null);
        }

        void TableRows(TableView table, int indent)
        {
            var model = ((ITableViewController)table).Model;
            for (int s = 0; s < model.GetSectionCount(); s++)
            {
                var title = Clean(model.GetSectionTitle(s));
                if (title != null) Add(indent, "-- " + title + " --");
                for (int r = 0; r < model.GetRowCount(s); r++)
                {
                    int ss = s, rr = r;
                    Row(model.GetCell(s, r), indent, () => model.RowSelected(ss, rr));
                }
            }
        }

        void ItemRows(ItemsView items, int indent)
        {
            if (items.ItemsSource == null) return;
            // Every item of ItemsSource gets its template view created and drawn, and that view is
            // kept until the item leaves the source. A CollectionView on Android only creates
            // views for items near the visible area and recycles them as the list scrolls.
            var cache = ItemViews.GetOrCreateValue(items);
            var seen = new HashSet<object>();
            foreach (var item in items.ItemsSource)
            {
                Action tap = null;
                if (items is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
                    tap = () => selectable.SelectedItem = item;
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                if (template == null || item == null)
                {
                    Add(indent, Clean(item?.ToString()) ?? "(item)", tap == null ? null : new Target { Text = item?.ToString() ?? "", Tap = tap });
                    continue;
                }
                seen.Add(item);
                if (!cache.TryGetValue(item, out var view))
                {
                    view = (View)template.CreateContent();
                    view.BindingContext = item;
                    items.AddLogicalChild(view);
                    cache[item] = view;
                }
                var target = tap == null ? null : new Target { Tap = tap };
                int line = Reserve(target);
                var texts = new List<string>();
                int first = Targets.Count;
                Walk(view, indent + 1, texts);
                // A carousel shows one item at a time: touching another one first scrolls to it.
                if (items is CarouselView carousel)
                    foreach (var inner in Targets.Skip(first).Where(t => t.Tap != null))
                    {
                        var touch = inner.Tap;
                        var position = carousel.ItemsSource.Cast<object>().ToList().IndexOf(item);
                        inner.Tap = () => { ((IElementController)carousel).SetValueFromRenderer(CarouselView.PositionProperty, position); touch(); };
                    }
                var text = texts.Count > 0 ? string.Join(" | ", texts) : null;
                if (target != null) target.Text = text ?? "";
                Fill(line, indent, text == null && target == null ? null : "item: " + (text ?? ""));
            }
            foreach (var gone in cache.Keys.Where(k => !seen.Contains(k)).ToList())
            {
                items.RemoveLogicalChild(cache[gone]);
                cache.Remove(gone);
            }
        }

        /// <summary>A list or table row: one line with the row's texts, then its controls.</summary>
        void Row(Cell cell, int indent, Action tap, string prefix = "")
        {
            if (cell == null) return;
            var target = tap != null && cell.IsEnabled ? new Target { Tap = tap } : null;
            int line = Reserve(target);
            var texts = new List<string>();
            switch (cell)
            {
                case TextCell text:
                    if (Clean(text.Text) != null) texts.Add(Clean(text.Text));
                    if (Clean(text.Detail) != null) texts.Add(Clean(text.Detail));
                    break;
                case SwitchCell sw:
                    if (Clean(sw.Text) != null) texts.Add(Clean(sw.Text));
                    Add(indent + 1, "switch " + (sw.On ? "on" : "off"), new Target { Text = sw.Text ?? "switch", Tap = () => sw.On = !sw.On });
                    break;
                case EntryCell en:
                    if (Clean(en.Label) != null) texts.Add(Clean(en.Label));
                    Add(indent + 1, "entry \"" + en.Text + "\" (" + en.Placeholder + ")",
                        new Target { Text = en.Text + " " + en.Placeholder + " " + en.Label, Tap = () => { }, Type = value => en.Text = value });
                    break;
                case ViewCell vc:
                    if (vc.View != null) Walk(vc.View, indent + 1, texts);
                    break;
            }
            var joined = texts.Count > 0 ? string.Join(" | ", texts) : null;
            if (target != null) target.Text = joined ?? "";
            Fill(line, indent, joined == null && target == null ? null : prefix + (joined ?? "(row)"));
        }

        static readonly ConditionalWeakTable<Picker, object> Hooked = new ConditionalWeakTable<Picker, object>();

        /// <summary>A picker opens its list when focused, as the Android renderer does (also hidden ones).</summary>
        static void HookPickers(Element e)
        {
            var all = ((IElementController)e).Descendants().OfType<Picker>().ToList();
            if (e is Picker self) all.Add(self);
            foreach (var picker in all)
            {
                if (Hooked.TryGetValue(picker, out _)) continue;
                Hooked.Add(picker, null);
                var p = picker;
                p.FocusChangeRequested += (s, args) =>
                {
                    if (args.Focus) Screen.ShowPicker(p);
                    else Screen.ClosePicker(p);
                    args.Result = true;
                };
            }
        }

        static string HandlerName(TapGestureRecognizer gesture)
        {
            if (TappedField?.GetValue(gesture) is Delegate tapped) return tapped.GetInvocationList()[0].Method.Name;
            var context = GetContext.Invoke(gesture, new object[] { TapGestureRecognizer.CommandProperty });
            if (context?.GetType().GetField("Binding")?.GetValue(context) is Binding binding && !string.IsNullOrEmpty(binding.Path))
                return binding.Path;
            return null;
        }

        static string FileName(ImageSource source) => source is FileImageSource file ? Clean(file.File) : null;

        static string Clean(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return string.Join(" ", text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim())).Trim();
        }

        int Reserve(Target target)
        {
            if (target != null) Targets.Add(target);
            _lines.Add(target == null ? null : "[" + Targets.Count + "]");
            return _lines.Count - 1;
        }

        void Fill(int line, int indent, string text)
        {
            if (text == null && _lines[line] == null) return;
            _lines[line] = new string(' ', 2 * indent) + (_lines[line] == null ? "" : _lines[line] + " ") + text;
        }

        void Add(int indent, string text, Target target = null) => Fill(Reserve(target), indent, text);
    }
}
