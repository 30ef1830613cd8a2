/*
 * On Awake it clears the edit flag, activates every mobile object and then deactivates its own
 * GameObject. The standalone objects are left untouched.
 */
using UnityEngine;

public class LevelEditor : MonoBehaviour
{
    [SerializeField]
    bool edit;

    [SerializeField]
    GameObject[] mobileObjects;

    [SerializeField]
    GameObject[] standaloneObjects;

    public bool editing
    {
        get { return edit; }
    }

    void Awake()
    {
        edit = false;
        ActiveObjects(true);
        gameObject.SetActive(false);   
    }

    void ActiveObjects(bool active)
    {
        if (null == mobileObjects)
            return;

        for (int i = 0; i < mobileObjects.Length; i++)
            mobileObjects[i].SetActive(active);
    }
}
