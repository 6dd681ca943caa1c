using System;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Label whose text holds addresses. A tap opens the first web address or e-mail address
    /// found in the text (without the brackets or punctuation around it); text without one does nothing.
    /// </summary>
    public class HyperlinkLabel : Label
    {
        static readonly Regex LinkRegex = new Regex(@"(https?://|www\.)[^\s()]*[^\s().,;]|[\w.+-]+@[\w-]+(\.[\w-]+)+");

        public HyperlinkLabel()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OpenLink) });
        }

        async void OpenLink()
        {
            var match = LinkRegex.Match(Text ?? string.Empty);
            if (!match.Success)
            {
                return;
            }

            // "www.example.org" gets a scheme, "name@example.org" becomes a mailto link.
            var link = match.Value;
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
