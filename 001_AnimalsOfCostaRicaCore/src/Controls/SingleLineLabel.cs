using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Label kept to one line; longer text ends in an ellipsis.
    /// </summary>
    public class SingleLineLabel : Label
    {
        public SingleLineLabel()
        {
            MaxLines = 1;
            LineBreakMode = LineBreakMode.TailTruncation;
        }
    }
}
