/*
 * A guide that may run only while the current scene is TestGuide and the base Guide conditions
 * also hold; the scene is checked first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestGuide : Guide
{
    public override bool Check()
    {
        return SceneManager.instance.currentScene == "TestGuide" && base.Check();
    }
}
