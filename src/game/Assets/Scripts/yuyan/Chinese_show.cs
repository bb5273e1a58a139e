/*
 * Shows or hides its object by language: chinese_show objects are active only when
 * LanguageManager.getLanguageType() returns 1, and english_show objects only when it returns
 * anything else. The check runs in Start and on every enable.
 */
using UnityEngine;

public class Chinese_show : MonoBehaviour {

   public enum showType
    {
        chinese_show,
        english_show
    }


    public showType chinaShow;

    // Use this for initialization
    void Start () {
        showorhide();
    }

    private void OnEnable()
    {
        showorhide();
    }
    /// <summary>
    /// Deactivating here means the object stays hidden until other code reactivates it and the
    /// check runs again.
    /// </summary>
    public void showorhide()
    {
        if (chinaShow == showType.chinese_show)
        {
            if (LanguageManager.getLanguageType() == 1)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        if (chinaShow == showType.english_show)
        {
            if (LanguageManager.getLanguageType() == 1)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }

        }

    }

}
