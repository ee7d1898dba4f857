namespace TaldaTor.Shared.Interfaces
{
    /// <summary>
    /// Computes the hashes of media files.
    /// </summary>
    public interface IMediaHashService
    {
    }
}
