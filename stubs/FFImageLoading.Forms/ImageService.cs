// Stand-in for FFImageLoading's ImageService, TaskParameter and ITransformation: a load keeps nothing; preloading completes at once.
using System.Threading.Tasks;
using FFImageLoading.Work;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }

    /// <summary>What to load: a file path, or the name of an image compiled into the app.</summary>
    public class TaskParameter
    {
        public TaskParameter(string path, bool isCompiledResource)
        {
        }
    }
}

namespace FFImageLoading
{
    public interface IImageService
    {
        TaskParameter LoadCompiledResource(string resourceName);
        TaskParameter LoadFile(string filepath);
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public TaskParameter LoadCompiledResource(string resourceName) => new TaskParameter(resourceName, true);

        public TaskParameter LoadFile(string filepath) => new TaskParameter(filepath, false);
    }

    public static class TaskParameterExtensions
    {
        public static Task PreloadAsync(this TaskParameter parameters) => Task.CompletedTask;
    }
}
