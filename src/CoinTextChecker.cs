/*
 * Shows an observed double on the sibling BigNumberText: observed changes set its target value,
 * and every checkInterval seconds of real time Awake re-runs to rebind and push the property
 * again.
 */
using UnityEngine;

[RequireComponent(typeof(BigNumberText))]
public class CoinTextChecker : Observer<double>
{
    BigNumberText bnText;
    [SerializeField] float checkInterval = 10f;
    float lastCheck = 0f;

    protected override void Awake()
    {
        bnText = GetComponent<BigNumberText>();
        base.Awake();
        if (observableProperty != null)
        {
            bnText.SetValue(observableProperty);
        }
    }

    public override void UpdateValue(double value)
    {
        bnText.targetValue = value;
    }

    private void Update()
    {
        if (Time.realtimeSinceStartup >= lastCheck + checkInterval)
        {
            lastCheck = Time.realtimeSinceStartup;
            Awake();
        }
    }
}
