namespace TaldaTor.Shared.Interfaces
{
    /// <summary>
    /// Resolves the paths of media files.
    /// </summary>
    public interface IMediaPathService
    {
    }
}
