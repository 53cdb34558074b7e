using UnityEngine;

/// <summary>
/// UI of the pill game; CommonProgress1 calls SetChest (every frame) once its bar is full.
/// </summary>
public class PillUI : MonoBehaviour
{
    [SerializeField] private GameObject _chest;

    /// <summary>
    /// Shows the chest.
    /// </summary>
    public void SetChest()
    {
        if (!_chest.activeSelf)
        {
            _chest.SetActive(true);
        }
    }
}
