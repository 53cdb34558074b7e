/*
 * Removes its object two seconds after its Start runs.
 */
using UnityEngine;

public class DropItemCtrl : MonoBehaviour
{
    void Awake()
    {

    }

    void OnDestroy()
    {

    }

    void Start()
    {
        Destroy(gameObject, 2);
    }

    void Update()
    {

    }
}
