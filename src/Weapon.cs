using UnityEngine;

/// <summary>
/// Common base type for weapon components, with no shared behaviour of its own.
/// </summary>
public class Weapon : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
