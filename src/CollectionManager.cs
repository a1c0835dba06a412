using UnityEngine;

/// <summary>
/// The shop window; UIManager only shows and hides it.
/// </summary>
public class CollectionManager : MonoBehaviour {
}
