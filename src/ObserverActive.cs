/// <summary>
/// Shows its game object while the observed bool is true and hides it while false. It keeps
/// observing while hidden, so it shows again when the value turns true.
/// </summary>
public class ObserverActive : Observer<bool>
{
    public override void UpdateValue(bool value)
    {
        gameObject.SetActive(value);
    }
}
