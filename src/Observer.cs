using UnityEngine;

/// <summary>
/// A behaviour that follows an ObservableProperty: Awake finds the property, by default the
/// global one named observableName, shows its current value and then every change through
/// UpdateValue. Awake may run again to bind to a property registered since.
/// </summary>
public abstract class Observer<T> : MonoBehaviour
{
    public string observableName;

    protected ObservableProperty<T> observableProperty;

    protected virtual ObservableProperty<T> FindObservableProperty()
    {
        return ObservableProperty<T>.GetGlobal(observableName);
    }

    protected virtual void Awake()
    {
        if (observableProperty != null) observableProperty.RemoveObserver(UpdateValue);
        observableProperty = FindObservableProperty();
        if (observableProperty != null)
        {
            observableProperty.AddObserver(UpdateValue);
            UpdateValue(observableProperty.Value);
        }
    }

    protected virtual void OnDestroy()
    {
        if (observableProperty != null) observableProperty.RemoveObserver(UpdateValue);
    }

    public abstract void UpdateValue(T value);
}
