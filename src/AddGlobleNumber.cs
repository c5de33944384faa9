/*
 * A button that, on each click, adds a fixed amount to a global observable number looked up by
 * name. Awake fetches either the int or the double property according to numberType. OnClick then
 * updates whichever property matches the same numberType, so it depends on Awake having run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class AddGlobleNumber : SimpleButton
{
    public string globalNumberName;

    public NumberType numberType;

    public double count;

    ObservableProperty<int> integerValue;

    ObservableProperty<double> bigNumberValue;

    protected override void Awake()
    {
        base.Awake();

        // Only the property matching numberType is fetched; the other field stays null.
        switch (numberType)
        {
            case NumberType.Integer:
                integerValue = ObservableProperty<int>.GetGlobal(globalNumberName);
                break;

            case NumberType.BigNumber:
                bigNumberValue = ObservableProperty<double>.GetGlobal(globalNumberName);
                break;
        }
    }

    public override void OnClick()
    {
        switch (numberType)
        {
            case NumberType.Integer:
                // Convert.ToInt32 rounds count to the nearest integer, with ties going to the even
                // number, so 2.5 adds 2 and 3.5 adds 4; a value outside the int range throws.
                integerValue.Value += Convert.ToInt32(count);
                break;

            case NumberType.BigNumber:
                bigNumberValue.Value += count;
                break;
        }
    }
}
