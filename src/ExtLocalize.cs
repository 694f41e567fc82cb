/*
 * UILocalize variant that, when no key is set, uses the attached UILabel's current text as the
 * key, then fetches the value through Localization.Get.
 */
using UnityEngine;

public class ExtLocalize : UILocalize
{
    public void OnLocalize()
    {
        // Set the label value when localization is used
        if (string.IsNullOrEmpty(key))
        {
            UILabel lbl = GetComponent<UILabel>();
            if (lbl != null)
            {
                key = lbl.text;
            }
        }
        
        if (!string.IsNullOrEmpty(key))
        {
            value = Localization.Get(key, true);
        }
    }
}
