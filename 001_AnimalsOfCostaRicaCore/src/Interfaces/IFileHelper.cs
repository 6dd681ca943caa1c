/*
 * Declares file operations: checking whether a path exists, and extracting an archive then
 * deleting it.
 */
namespace AnimalsOfCostaRica.Core.Interfaces
{
    public interface IFileHelper
    {
        bool Exists(string filePath);
        void ExtractAndDeleteArchive(string fileName);
    }
}
