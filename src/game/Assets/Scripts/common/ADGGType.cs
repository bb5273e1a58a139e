/*
 * Hides its game object when ADManager's ggtype is 0; the check runs 0.01 seconds after each
 * enable through Invoke rather than inside OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class ADGGType : MonoBehaviour {


    private void Awake()
    {
        
    }

    private void Start()
    {
        
    }
    private void Update() {
    
    }

    private void OnEnable()
    {
        Invoke("iv",0.01f);
    }
    void iv()
    {
        if (ADManager._instance.ggtype == 0)
        {
            this.gameObject.SetActive(false);
        }
        
        
    }
}
