/*
 * Builds, for every distinct skill name in skillFormulas, a persisted level plus observable effect
 * and cost values that are recomputed whenever the level changes. Each effect or cost comes either
 * from a text table loaded from Resources and indexed by level, or from a piecewise power formula.
 * Public getters read those observables by name, logging an error and returning 0 for unknown
 * names. Initialize must finish before any getter is called, since the dictionaries are created
 * there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FarmFactorySkillManager : BaseManager<FarmFactorySkillManager>
{
    /// <summary>
    /// FarmFactoryDataManager sizes its per-map arrays from this count.
    /// </summary>
    [SerializeField] int totalMapCount;
    public SkillFormula[] skillFormulas;
    Dictionary<string, IntPersistentProperty> skillLevelDict;
    Dictionary<string, DoubleObservableProperty> skillEffectDict;
    Dictionary<string, DoubleObservableProperty> skillCostDict;
    Dictionary<string, SkillFormula> skillFormulaDict;

    [Serializable]
    public class SkillFormula
    {
        public string skillName;
        public SkillFormualPart[] skillEffectFormualParts;
        public string skillEffectTableName;
        public double[] skillEffectTable;
        public SkillFormualPart[] skillCostFormulaParts;
        public string skillCostTableName;
        public double[] skillCostTable;
    }

    /// <summary>
    /// One segment of a piecewise formula, used from startLevel upward until a later segment's
    /// startLevel; mul and pow are paired by index, so pow must be at least as long as mul.
    /// </summary>
    [Serializable]
    public class SkillFormualPart
    {
        public int startLevel;
        public double mulPow;
        public double powBase;
        public double[] mul;
        public double[] pow;
    }

    public int GetTotalMapCount()
    {
        return totalMapCount;
    }

    protected override void Initialize()
    {
        base.Initialize();
        //初始化技能等級紀錄和效果紀錄
        skillFormulaDict = new Dictionary<string, SkillFormula>();
        skillLevelDict = new Dictionary<string, IntPersistentProperty>();
        skillEffectDict = new Dictionary<string, DoubleObservableProperty>();
        skillCostDict = new Dictionary<string, DoubleObservableProperty>();
        for (int i = 0; i < skillFormulas.Length; i++)
        {
            //產生技能等級表
            if (!skillLevelDict.ContainsKey(skillFormulas[i].skillName))
            {
                skillLevelDict.Add(skillFormulas[i].skillName, new IntPersistentProperty(skillFormulas[i].skillName + "Level", 0));
            }
            else
            {
                Debug.LogWarning("Multi Key On Generate skillLevelDict, Key:" + skillFormulas[i].skillName);
            }

            //產生技能公式表
            if (!skillFormulaDict.ContainsKey(skillFormulas[i].skillName))
            {
                skillFormulaDict.Add(skillFormulas[i].skillName, skillFormulas[i]);
                //載入效果表檔案
                if (!string.IsNullOrEmpty(skillFormulas[i].skillEffectTableName))
                {
                    // A table replaces the formula: the parts are cleared on the stored
                    // SkillFormula, which is the same object as skillFormulas[i].
                    skillFormulaDict[skillFormulas[i].skillName].skillEffectFormualParts = null;
                    TextAsset textAsset = Resources.Load<TextAsset>(skillFormulas[i].skillEffectTableName);
                    // One value per line, with carriage returns stripped so CRLF files split
                    // cleanly; a trailing newline yields a final empty line.
                    string[] lines = textAsset.ToString().Replace("\r", string.Empty).Split('\n');
                    Resources.UnloadAsset(textAsset);
                    skillFormulaDict[skillFormulas[i].skillName].skillEffectTable = new double[lines.Length];
                    for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                    {
                        double value = 0;
                        // Parsed with the invariant culture so a dot is the decimal separator; a
                        // line that fails to parse, such as an empty one, stores 0.
                        double.TryParse(lines[lineIndex], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
                        skillFormulaDict[skillFormulas[i].skillName].skillEffectTable[lineIndex] = value;
                    }
                }
                //載入消耗表檔案
                if (!string.IsNullOrEmpty(skillFormulas[i].skillCostTableName))
                {
                    skillFormulaDict[skillFormulas[i].skillName].skillCostFormulaParts = null;
                    TextAsset textAsset = Resources.Load<TextAsset>(skillFormulas[i].skillCostTableName);
                    string[] lines = textAsset.ToString().Replace("\r", string.Empty).Split('\n');
                    Resources.UnloadAsset(textAsset);
                    skillFormulaDict[skillFormulas[i].skillName].skillCostTable = new double[lines.Length];
                    for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                    {
                        double value = 0;
                        double.TryParse(lines[lineIndex], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
                        skillFormulaDict[skillFormulas[i].skillName].skillCostTable[lineIndex] = value;
                    }
                }
            }
            else
            {
                Debug.LogWarning("Multi Key On Generate skillFormulaDict, Key:" + skillFormulas[i].skillName);
            }

            //產生技能效果表
            if (!skillEffectDict.ContainsKey(skillFormulas[i].skillName))
            {
                // Seeded from the persisted level now; the observer below keeps it in step with
                // later level changes.
                skillEffectDict.Add(skillFormulas[i].skillName, new DoubleObservableProperty(GetSkillEffect(skillLevelDict[skillFormulas[i].skillName].Value, skillFormulaDict[skillFormulas[i].skillName]), skillFormulas[i].skillName + "Effect"));
                // Copies the loop index because a for loop shares one variable across iterations,
                // and the lambda would otherwise see its final value.
                int ind = i;
                skillLevelDict[skillFormulas[ind].skillName].AddObserver((lv) =>
                {
                    skillEffectDict[skillFormulas[ind].skillName].Value =
                    GetSkillEffect(lv, skillFormulaDict[skillFormulas[ind].skillName]);
                });
            }
            else
            {
                Debug.LogWarning("Multi Key On Generate skillEffectDict, Key:" + skillFormulas[i].skillName);
            }

            //產生技能消耗表
            if (!skillCostDict.ContainsKey(skillFormulas[i].skillName))
            {
                // Same pattern as the effect block: initial value from the stored level, then an
                // observer on level changes.
                skillCostDict.Add(skillFormulas[i].skillName, new DoubleObservableProperty(GetSkillCost(skillLevelDict[skillFormulas[i].skillName].Value, skillFormulaDict[skillFormulas[i].skillName]), skillFormulas[i].skillName + "Cost"));
                int ind = i;
                skillLevelDict[skillFormulas[ind].skillName].AddObserver((lv) =>
                {
                    skillCostDict[skillFormulas[ind].skillName].Value =
                    GetSkillCost(lv, skillFormulaDict[skillFormulas[ind].skillName]);
                });
            }
            else
            {
                Debug.LogWarning("Multi Key On Generate skillEffectDict, Key:" + skillFormulas[i].skillName);
            }
        }
    }

    //取得技能等級
    public int GetSkillLevel(string skillName)
    {
        if (skillLevelDict.ContainsKey(skillName))
        {
            return skillLevelDict[skillName];
        }
        else
        {
            Debug.LogError("Not Found In Skill Level Dict, skillName:" + skillName);
            return 0;
        }
    }

    //取得技能效果
    public double GetSkillEffect(string skillName)
    {
        if (skillEffectDict.ContainsKey(skillName))
        {
            return skillEffectDict[skillName].Value;
        }
        else
        {
            Debug.LogError("Not Found In Skill Effect Dict, skillName:" + skillName);
            return 0d;
        }
    }

    //取得技能花費
    public double GetSkillCost(string skillName)
    {
        if (skillCostDict.ContainsKey(skillName))
        {
            return skillCostDict[skillName].Value;
        }
        else
        {
            Debug.LogError("Not Found In Skill Cost Dict, skillName:" + skillName);
            return 0d;
        }
    }

    //取得技能效果公式
    double GetSkillEffect(int level, SkillFormula skillFormula)
    {
        // With no table name the formula parts are used; otherwise the table is indexed by level,
        // so level 2 reads the third line, and a level outside the table logs a warning and
        // returns -1.
        if (string.IsNullOrEmpty(skillFormula.skillEffectTableName))
        {
            return GetFormulaResult(level, skillFormula.skillEffectFormualParts);
        }
        else
        {
            if (skillFormula.skillEffectTable.Length > level && level >= 0)
            {
                return skillFormula.skillEffectTable[level];
            }
            else
            {
                Debug.LogWarning("Level: " + level + " Is Out Of Range.");
                return -1;
            }
        }
    }

    //取得技能花費公式
    double GetSkillCost(int level, SkillFormula skillFormula)
    {
        // Mirrors the effect lookup, using the cost table or the cost formula parts.
        if (string.IsNullOrEmpty(skillFormula.skillCostTableName))
        {
            return GetFormulaResult(level, skillFormula.skillCostFormulaParts);
        }
        else
        {
            if (skillFormula.skillCostTable.Length > level && level >= 0)
            {
                return skillFormula.skillCostTable[level];
            }
            else
            {
                Debug.LogWarning("Level: " + level + " Is Out Of Range.");
                return -1;
            }
        }
    }

    //計算公式
    double GetFormulaResult(int level, SkillFormualPart[] skillFormualParts)
    {
        // Scans from the last segment back and takes the first whose startLevel is at or below the
        // level, so segments must be in ascending startLevel order; with starts 0 and 10, level 12
        // uses the second.
        for (int i = skillFormualParts.Length - 1; i >= 0; i--)
        {
            if (level >= skillFormualParts[i].startLevel)
            {
                SkillFormualPart skillFormualPart = skillFormualParts[i];
                double result = 0;
                // Result is mulPow times powBase^level plus each mul[j] times level^pow[j]; mulPow
                // 2, powBase 1.1, mul {10}, pow {1} at level 3 gives 2.662 + 30 = 32.662.
                result += skillFormualPart.mulPow * Math.Pow(skillFormualPart.powBase, level);
                for (int j = 0; j < skillFormualPart.mul.Length; j++)
                {
                    result += skillFormualPart.mul[j] * Math.Pow(level, skillFormualPart.pow[j]);
                }
                return result;
            }
        }
        // Reached when the array is empty or every segment starts above the level.
        Debug.LogError("Skill at level:" + level + " Error, not suitable formula part");
        return 0;
    }
}
