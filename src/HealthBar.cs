/*
 * Shows a health value on two stacked ProgressImage bars plus an optional FloatText, and raises
 * onDead and onFull when hp reaches zero or its maximum. Hurt sets the primary bar's target first,
 * and the secondary bar, tinted with hurtColor, follows it through the primary bar's
 * onValueChanged. Heal runs the same chain the other way round with healColor. The state field
 * records which chain is running, and the following bar's listener sets it back to Idle when that
 * bar's value changes. SetHP and SetMaxHP skip the chain and push one value to both bars through
 * UpdateUI.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class HealthBar : MonoBehaviour
{
    public enum HPDisplayType
    {
        HPOnly,
        HPwithMaxHP,
        HPPercent
    }

    enum State
    {
        Idle,
        Hurt,
        Heal
    }

    public ProgressImage primaryBar;
    public ProgressImage secondaryBar;
    public FloatText healthText;

    public HPDisplayType hpDisplayType;
    public string hpTextFormat = "{0:F0}";
    public Color hurtColor = Color.red;
    public Color healColor = Color.green;

    public Sprite hurtSprite;
    public Sprite healSprite;

    private State state = State.Idle;

    public float hp { get; private set; }
    public float maxHP { get; private set; }
    /// <summary>
    /// The fraction used by both bars and by the percent text, e.g. 25 of 200 gives 0.125.
    /// </summary>
    public float hpProgress {
        get {
            return hp / maxHP;
        }
    }

    public bool dead {
        get {
            return hp <= 0;
        }
    }

    public bool full {
        get {
            return hp >= maxHP;
        }
    }

    [SerializeField]
    public UnityEvent onDead = new UnityEvent();

    [SerializeField]
    public UnityEvent onFull = new UnityEvent();

    void Awake()
    {
        // Starts at 100 of 100, so the bars and text show a value before any SetHP call.
        hp = maxHP = 100;
        UpdateUI(hpProgress);
    }

    void UpdatePrimaryBar(float value) {
        primaryBar.targetValue = value;
    }

    void UpdateSecondaryBar(float value)
    {
        secondaryBar.targetValue = value;
    }

    /// <summary>
    /// Writes the value to both bars with SetValue rather than targetValue and clears state, so any
    /// Hurt or Heal chain is replaced by the current value. The formatter is reassigned on every
    /// call, so healthText always formats through FormatHealthText.
    /// </summary>
    void UpdateUI(float value) {
        primaryBar.SetValue(value);
        secondaryBar.SetValue(value);
        if (healthText != null) {
            healthText.formatter = FormatHealthText;
            if (hpDisplayType == HPDisplayType.HPPercent)
            {
                // In percent mode the text gets the fraction, such as 0.5, so hpTextFormat decides
                // how it reads.
                healthText.SetValue(hpProgress);
            }
            else
            {
                healthText.SetValue(hp);
            }
        }
        state = State.Idle;
    }

    /// <summary>
    /// Only sets the text's target, unlike UpdateUI, which sets its value.
    /// </summary>
    void UpdateHealthText()
    {
        if (healthText != null)
        {
            if (hpDisplayType == HPDisplayType.HPPercent)
            {
                healthText.targetValue = hpProgress;
            }
            else
            {
                healthText.targetValue = hp;
            }
        }
    }

    string FormatHealthText(float value)
    {
        // maxHP is passed as argument {1}, so a format like "{0:F0}/{1:F0}" shows 40 of 100 as
        // "40/100". The default format uses only {0}.
        if (hpDisplayType == HPDisplayType.HPwithMaxHP)
        {
            return String.Format(hpTextFormat, value, maxHP);
        }
        else
        {
            return String.Format(hpTextFormat, value);
        }
    }

    /// <summary>
    /// The float parameter matches onValueChanged and is not used.
    /// </summary>
    void OnIdle(float value) {
        state = State.Idle;
    }

    public void SetHP(float hp, float maxHP) {
        this.hp = hp;
        this.maxHP = maxHP;
        UpdateUI(hpProgress);
    }

    public void SetMaxHP(float maxHP) {
        this.maxHP = maxHP;
        UpdateUI(hpProgress);
    }

    public void Hurt(float damage) {
        // Once hp is 0, further damage is ignored; SetHP is the call here that brings hp back
        // above 0.
        if (dead) {
            return;
        }
        // Negative damage also hurts: Hurt(-20) removes 20.
        damage = Mathf.Abs(damage);
        // hp outlasts the hurt, else it drops to 0 and dies
        if (hp > damage) {
            hp -= damage;
        } else {
            // Damage equal to hp lands here too: hp 50 and damage 50 give 0, and onDead fires.
            hp = 0;
            onDead.Invoke();
        }
        
        // Coming from a heal chain, both bars are first set to the new value, so the hurt chain
        // starts from matching bars.
        if (state == State.Heal) {
            UpdateUI(hpProgress);
        }

        state = State.Hurt;
        secondaryBar.color = hurtColor;
        if (hurtSprite != null) {
            secondaryBar.sprite = hurtSprite;
        }
        UpdateHealthText();
        
        primaryBar.targetValue = hpProgress;
        // Clearing before adding leaves exactly one chaining listener per bar, replacing whatever
        // Heal or an earlier Hurt added.
        primaryBar.onValueChanged.RemoveAllListeners();
        primaryBar.onValueChanged.AddListener(UpdateSecondaryBar);
        
        secondaryBar.onValueChanged.RemoveAllListeners();
        secondaryBar.onValueChanged.AddListener(OnIdle);
    }

    public void Heal(float recover) {
        if (dead || full) {
            return;
        }
        recover = Mathf.Abs(recover);
        // hp stays under max hp, else it fills up to max hp and is full
        if (hp + recover < maxHP) {
            hp += recover;
        } else {
            // hp 90 of 100 healed by 10 gives 100, which is not below 100, so hp is set to maxHP
            // and onFull fires.
            hp = maxHP;
            onFull.Invoke();
        }
        
        if (state == State.Hurt) {
            UpdateUI(hpProgress);
        }

        state = State.Heal;
        secondaryBar.color = healColor;        
        if (healSprite != null)
        {
            secondaryBar.sprite = healSprite;
        }
        UpdateHealthText();

        // In the reverse order from Hurt, the secondary bar leads and the primary bar follows.
        secondaryBar.targetValue = hpProgress;
        secondaryBar.onValueChanged.RemoveAllListeners();
        secondaryBar.onValueChanged.AddListener(UpdatePrimaryBar);
        
        primaryBar.onValueChanged.RemoveAllListeners();
        primaryBar.onValueChanged.AddListener(OnIdle);
    }
}
