/*
 * Shows the current language's name and flag, and moves to the next language value on click.
 */
using UnityEngine;

public class Button_Options_Language : MonoBehaviour 
{
    public UILabel Label;
    public UISprite Flag;

    void OnEnable()
    {
        UpdateLabel();
    }

    void OnClick()
    {
        Vallarix.Instance.CurrentLanguage++;
        // Turning the options window off and on reruns OnDisable and OnEnable. That saves the
        // settings and lets child controls relabel in the new language.
        Vallarix.Instance.OptionsController.gameObject.SetActive(false);
        Vallarix.Instance.OptionsController.gameObject.SetActive(true);
    }

    void UpdateLabel()
    { 
        Label.text = Loc.Get(string.Format("Language_{0}", Vallarix.Instance.CurrentLanguage));
        Flag.spriteName = string.Format("flag_{0}", Vallarix.Instance.CurrentLanguage);
        Flag.SetDirty();
    }
}
