// Stand-in for FFImageLoading's Android part (loading into an ImageView): nothing is drawn, the load completes at once.
using System.Threading.Tasks;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public static class TaskParameterPlatformExtensions
    {
        public static Task IntoAsync(this TaskParameter parameters, Android.Widget.ImageView imageView) => Task.CompletedTask;
    }
}
