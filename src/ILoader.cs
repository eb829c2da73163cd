/// <summary>
/// The asset loader as GameManager hands it out; its members are those of IAssetLoader.
/// </summary>
public interface ILoader : IAssetLoader
{
}
