/*
 * An observable property holding a Sprite, passing its starting value, name and global flag to the
 * base.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteObservableProperty : ObservableProperty<Sprite>
{
    public SpriteObservableProperty()
    {
    }

    public SpriteObservableProperty(Sprite value, string name = "", bool global = true) : base(value, name, global)
    {
    }
}
