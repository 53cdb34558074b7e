/*
 * Starts each star particle system in array order, the first at once and each next one half a
 * second after the previous.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarPsCtrl : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] _psStars;

    void Awake()
    {

    }

    void OnDestroy()
    {

    }

    void Start()
    {
        StartCoroutine(PlayStarPs());
    }

    private IEnumerator PlayStarPs()
    {
        for (int i = 0; i < _psStars.Length; i++)
        {
            _psStars[i].Play();
            yield return new WaitForSeconds(0.5f);
        }
    }
}
