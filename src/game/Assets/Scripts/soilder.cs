/*
 * Shoot aims the child particle system at a random entry of Gamemanager.Instance.DummyList and
 * plays it, skipping the aim and burst when the list is empty; the audio plays either way.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class soilder : MonoBehaviour {
    public ParticleSystem bulletParticle;
    public AudioSource audio;

    private void Start () {
        audio = GetComponent<AudioSource> ();
        bulletParticle = GetComponentInChildren<ParticleSystem>();
    }

    public void Shoot () {
        if (Gamemanager.Instance.DummyList.Count != 0) {
            bulletParticle.transform.LookAt(Gamemanager.Instance.DummyList[Random.Range(0, Gamemanager.Instance.DummyList.Count)].transform);
            bulletParticle.Play();
            
        }

        audio.Play ();
    }

    public void Stop () { }
}
