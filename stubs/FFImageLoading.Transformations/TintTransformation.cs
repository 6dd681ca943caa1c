// Stand-in for FFImageLoading.Transformations: TintTransformation holds its settings; nothing is drawn.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class TintTransformation : ITransformation
    {
        public bool EnableSolidColor { get; set; }
        public string HexColor { get; set; }
    }
}
