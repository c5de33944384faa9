/*
 * A guide step that counts as complete while the panel named TestGuidePanel is open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestGuideStep1 : GuideStep
{
    public override bool IsCompleted()
    {
        return Panel.IsOpened("TestGuidePanel");
    }
}
