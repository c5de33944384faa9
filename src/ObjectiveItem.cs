/*
 * Binds one objective to its description, progress text and fill bar, each optional, and keeps the
 * text and bar updated through an observer on the objective's progress until Unload.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveItem : MonoBehaviour
{
    public Text descText;
    public Text progressText;
    public Image progressBar;

    private ObjectiveDatum objective;

    public virtual void Load(ObjectiveDatum objective)
    {
        this.objective = objective;

        if (descText != null)
            descText.text = objective.desc;
        if (progressText != null)
            progressText.text = objective.progress;
        if (progressBar != null)
            progressBar.fillAmount = objective.objective.progress;

        objective.objective.progress.AddObserver(UpdateProgress);
    }

    public virtual void Unload()
    {
        objective.objective.progress.RemoveObserver(UpdateProgress);
    }

    private void UpdateProgress(float progress)
    {
        // The text is re-read from the datum, while the bar uses the pushed value.
        if (progressText != null)
            progressText.text = objective.progress;
        if (progressBar != null)
            progressBar.fillAmount = progress;
    }
}
