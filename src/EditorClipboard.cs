/*
 * Reads and writes text through Unity's GUIUtility.systemCopyBuffer in the editor.
 */
using UnityEngine;

class EditorClipboard : IClipboard
{
    public void SetText(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }

    public string GetText()
    {
        return GUIUtility.systemCopyBuffer;
    }
}
