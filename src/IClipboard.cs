/// <summary>
/// The platform's clipboard, as EzClipboard uses it.
/// </summary>
public interface IClipboard
{
    void SetText(string text);
    string GetText();
}
