using System;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Label whose text holds addresses. Each web address or e-mail address found in the text
    /// (without the brackets or punctuation around it) is a span of its own that a tap opens; the
    /// rest of the text is plain, and text without an address is a plain label.
    /// </summary>
    public class HyperlinkLabel : Label
    {
        static readonly Regex LinkRegex = new Regex(@"(https?://|www\.)[^\s()]*[^\s().,;]|[\w.+-]+@[\w-]+(\.[\w-]+)+");

        // Hides Label.Text: the label shows the text as spans, and Label clears its own Text (and a
        // binding on it) when FormattedText is set, so the text and its binding are kept here.
        public static new readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(HyperlinkLabel), null, propertyChanged: OnTextChanged);

        public new string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (HyperlinkLabel)bindable;
            var text = (string)newValue;
            var matches = LinkRegex.Matches(text ?? string.Empty);
            if (matches.Count == 0)
            {
                label.FormattedText = null;
                label.SetValue(Label.TextProperty, text);
                return;
            }

            var formatted = new FormattedString();
            int at = 0;
            foreach (Match match in matches)
            {
                formatted.Spans.Add(new Span { Text = text.Substring(at, match.Index - at) });
                var link = new Span { Text = match.Value, TextDecorations = TextDecorations.Underline };
                link.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => OpenLink(match.Value)) });
                formatted.Spans.Add(link);
                at = match.Index + match.Length;
            }
            formatted.Spans.Add(new Span { Text = text.Substring(at) });
            label.FormattedText = formatted;
        }

        static async void OpenLink(string link)
        {
            // "www.example.org" gets a scheme, "name@example.org" becomes a mailto link.
            if (link.Contains("@") && !link.Contains("://"))
            {
                link = "mailto:" + link;
            }
            else if (link.StartsWith("www."))
            {
                link = "http://" + link;
            }

            await Launcher.OpenAsync(new Uri(link));
        }
    }
}
