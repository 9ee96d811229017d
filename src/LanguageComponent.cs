using UnityEngine;

/// <summary>
/// Holds the Language table key of the text shown on its label.
/// </summary>
public class LanguageComponent : MonoBehaviour
{
    public string key;
}
