/*
 * Publishes the last instance to wake through a static field, along with its editable list of
 * dummy objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gamemanager : MonoBehaviour {
    public static Gamemanager Instance;
    public List<GameObject> DummyList = new List<GameObject> ();

    private void Awake () {
        Instance = this;
    }
}
