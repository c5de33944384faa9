/// <summary>
/// The panel SceneManager shows while a scene loads; its prefab holds the ProgressBar, and the
/// loaded scene replaces it.
/// </summary>
public class LoadingScreen : Panel
{
}
